/// <summary>
/// Eight buff effects, numbered 0 to 7 in alphabetical order.
/// </summary>
public enum BuffEffect
{
	AntiFreeze, CleansingWater, FlowerPower, HeatExcrete, Recharge, RockSolid, Sprint, Swift
}
