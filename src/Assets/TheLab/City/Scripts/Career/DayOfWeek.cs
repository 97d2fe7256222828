/// <summary>
/// The game's weekdays, Monday to Friday only; there is no weekend value.
/// </summary>
public enum DayOfWeek
{
	Monday, Tuesday, Wednesday, Thursday, Friday
}
