// in order: stages advance with ++, and a cup plays its arena (int)stage - 1
public enum CupStage
{
	/// <summary>
	/// Order matters: Group is 0 and Final is 4, so inserting or reordering stages shifts every
	/// later value.
	/// </summary>
	Group, Last16, QuarterFinals, Semis, Final
}
