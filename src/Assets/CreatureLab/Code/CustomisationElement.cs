/// <summary>
/// None, ten editable categories from Shape to Tail, then Randomise.
/// </summary>
public enum CustomisationElement
{
	None, Shape, Skin, Eyes, Mouth, Nose, Ears, Arms, Legs, Back, Tail, Randomise
}
