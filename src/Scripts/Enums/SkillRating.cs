/// <summary>
/// Skill rating ranks, running from Noob at 0 through Super at 4.
/// </summary>
public enum SkillRating
{
    Noob,
    Scrub,
    Intermediate,
    Pro,
    Super
}
