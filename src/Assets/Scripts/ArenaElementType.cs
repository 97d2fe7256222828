// None first: cups are drawn from the element types after it, in the trophies' order
public enum ArenaElementType
{
	None, Animal, Avian, Botanical, Electro, Hydro, Ice, Lab, Magma, Rock
}
