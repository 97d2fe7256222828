/// <summary>
/// Ways a skill can be activated, with Auto at 0 as the default.
/// </summary>
public enum SkillActivationMethod
{
	Auto, Directional, Pinpoint, Freeform
}
