using System.Collections.Generic;

/// <summary>
/// A skill template with all its levels and how each looks.
/// </summary>
public class SkillTemplateFull
{
    public SkillTemplate Template { get; set; }
    public List<SkillDetail> SkillDetails { get; set; }
    public List<SkillAnimation> Animations { get; set; } = new List<SkillAnimation>();
}
