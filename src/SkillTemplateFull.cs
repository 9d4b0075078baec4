using System.Collections.Generic;

/// <summary>
/// A skill template with all its levels.
/// </summary>
public class SkillTemplateFull
{
    public SkillTemplate Template { get; set; }
    public List<SkillDetail> SkillDetails { get; set; }
}
