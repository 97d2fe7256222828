/// <summary>
/// A calendar day's kind: a rest day, or a league, cup or super cup event.
/// </summary>
public enum EventVariety
{
	RestDay, League, Cup, SuperCup
}
