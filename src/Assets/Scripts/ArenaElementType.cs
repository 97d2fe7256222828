// Lab first: cups are drawn from the element types after it
public enum ArenaElementType
{
	Lab, Animal, Avian, Botanical, Electro, Hydro, Ice, Magma, Rock
}
