/// <summary>
/// The visuals a creature can show: None, attack and defence up or down markers, and states such as
/// Freezing or Silenced.
/// </summary>
public enum CreatureEffectVisual
{
	None, AttackPlus, AttackMinus, DefencePlus, DefenceMinus, AvianHopping, Confused, ElectroFrying, Freezing, MagmaBurning, Silenced, Swimming
}
