/// <summary>
/// Eight debuff effects, numbered 0 to 7 in alphabetical order.
/// </summary>
public enum DebuffEffect
{
	Blackout, Drainage, Freeze, Growl, HeatStroke, RockyGround, TreeHugger, WingClip
}
