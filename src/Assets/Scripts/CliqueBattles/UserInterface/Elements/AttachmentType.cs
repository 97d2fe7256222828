/// <summary>
/// Creature part kinds: a base shape, then eight attachment kinds.
/// </summary>
public enum AttachmentType
{
	BaseShape, Eyes, Ears, Noses, Mouths, Arms, Legs, Backs, Tails
}
