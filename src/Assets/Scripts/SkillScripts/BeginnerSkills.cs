// named as their SkillMedium (SkillDatabase matches them by name); Dash first, then the ones drawn at random
public enum BeginnerSkills
{
	Dash, Melee, Projectile, Evade, Wall, AreaOfEffect
}
