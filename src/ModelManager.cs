using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The template data from GET_ALLTEMPLATE and the look-ups over it.
/// </summary>
public class ModelManager
{
    private static ModelManager m_instance;

    public static ModelManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ModelManager();
            }
            return m_instance;
        }
    }

    // The magic tree's NPC, the one MagicTreeClick talks to.
    public int MAGIC_TREE_ID = 5;
    public int PARENT_NPC_ID = 1;
    public int STRORAGE_ID;

    public Model_AllTemplate AllItemTemplate { get; set; } = new Model_AllTemplate();

    public Template GetTemplateById(int id)
    {
        return AllItemTemplate.Templates.FirstOrDefault(t => t.TemplateID == id);
    }

    public Templates_Options GetOptionById(int id)
    {
        return AllItemTemplate.Options.FirstOrDefault(o => o.ID == id);
    }

    public NPC GetNPCById(int id)
    {
        return AllItemTemplate.NPCs.FirstOrDefault(n => n.ID == id);
    }

    public MonsterTemplate GetMonsterById(int id)
    {
        return AllItemTemplate.Monsters.FirstOrDefault(m => m.ID == id);
    }

    public SkillDetail GetSkilDetail(int skillId, int point)
    {
        SkillTemplateFull skill = AllItemTemplate.Skills.FirstOrDefault(s => s.Template.id == skillId);
        return skill == null ? null : skill.SkillDetails.FirstOrDefault(d => d.point == point);
    }

    public Skill_Special GetSkillSpecialTemplate(int id)
    {
        return AllItemTemplate.SkillSpecials.FirstOrDefault(s => s.ID == id);
    }

    public List<SkillTemplateFull> GetListSkillByClass(int classId)
    {
        return AllItemTemplate.Skills.Where(s => s.Template.Class == classId).ToList();
    }

    /// <summary>
    /// The templates of the skills the disciple has.
    /// </summary>
    public List<SkillTemplateFull> GetListSkillByDisciple()
    {
        return AllItemTemplate.Skills.Where(s => Character.Instance.DiscipleSKill.Any(d => d.SkillId == s.Template.id)).ToList();
    }

    /// <summary>
    /// Types 0 to 9 are the equipment places of the main bag.
    /// </summary>
    public bool IsEquip(byte templateType)
    {
        return templateType <= 9;
    }
}
