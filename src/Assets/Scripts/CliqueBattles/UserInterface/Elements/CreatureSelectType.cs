/// <summary>
/// Two creature selection modes: Default and SpliceOmatic.
/// </summary>
public enum CreatureSelectType
{
	Default, SpliceOmatic
}
