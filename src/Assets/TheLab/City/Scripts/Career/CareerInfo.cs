/*
 * Holds the career's whole state as plain serializable fields: two calendars of event kinds, the
 * current date position and division, the running league, cup and super cup, the trophies won and
 * the messages.
 */
using System;
using System.Collections.Generic;

// The career save: what CareerManager writes to Player/Career.cblsave and reads back
[Serializable]
public class CareerInfo {

	public EventVariety[][] careerCalendar;
	public EventVariety[][] playerCalendar;
	public bool qualifiedSuperCup;
	public bool inCup;
	public bool firstSeason;

	/// <summary>
	/// This is the game's own five-day DayOfWeek enum, not System.DayOfWeek, because a global type
	/// wins over one brought in by using.
	/// </summary>
	public DayOfWeek currentDay;
	public int currentWeek;
	public int currentMonth;
	public int currentSeason;
	public int currentDivision;
	public bool inBattle;

	public LeagueInfo currentLeagueInfo;
	public CupInfo currentCupInfo;
	public List <ArenaElementType> alreadyPlayedCupTypes;
	public SuperCupInfo currentSuperCupInfo;

	public List <int> leaguesWon;
	public List <ArenaElementType> cupsWon;
	public List <int> superCupWon;

	public List <Message> messages;
}
