/*
 * Carries the full set of template and config tables in one object, one list per kind of data.
 * Every list starts empty except GiftCheckList and GiftEncounterList, which stay null unless they
 * are assigned, so code that reads those two has to allow for null.
 */
using System.Collections.Generic;

/// <summary>
/// All template data the server sends with GET_ALLTEMPLATE.
/// </summary>
public class Model_AllTemplate
{
    public List<Template> Templates { get; set; } = new List<Template>();
    public List<Templates_Options> Options { get; set; } = new List<Templates_Options>();
    public List<NPC> NPCs { get; set; } = new List<NPC>();
    public List<MonsterTemplate> Monsters { get; set; } = new List<MonsterTemplate>();
    public List<SkillTemplateFull> Skills { get; set; } = new List<SkillTemplateFull>();
    public List<Skill_Special> SkillSpecials { get; set; } = new List<Skill_Special>();
    public List<ServerConfig> ServerConfigs { get; set; } = new List<ServerConfig>();
    public List<Map> MapList { get; set; } = new List<Map>();
    public List<Rarity> RarityList { get; set; } = new List<Rarity>();
    public List<OptionShortName> OptionShortNameList { get; set; } = new List<OptionShortName>();
    public List<GuildLevelList> GuildLevelList { get; set; } = new List<GuildLevelList>();
    public List<TitleTemplate> ListTitle { get; set; } = new List<TitleTemplate>();
    public List<GiftCodeInfo> GiftCodes { get; set; } = new List<GiftCodeInfo>();
    public List<ReceivePacketHandler.GiftCheck> GiftCheckList { get; set; }
    public List<ReceivePacketHandler.GiftEncounter> GiftEncounterList { get; set; }
}
