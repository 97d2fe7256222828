/// <summary>
/// Skill mutation variants, with None at 0 as the default and A or B otherwise.
/// </summary>
public enum SkillMutation
{
    None, A, B
}
