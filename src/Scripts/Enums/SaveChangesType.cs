/// <summary>
/// Which customisation change set to save: appearance or skills.
/// </summary>
public enum SaveChangesType
{
    SaveAppearanceChanges,
    SaveSkillsChanges
}
