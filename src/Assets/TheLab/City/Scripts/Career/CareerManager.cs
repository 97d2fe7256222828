/*
 * Runs a single-player career season by season: it builds a 20-week calendar of league, cup and
 * super cup days, creates one manager object for each competition from prefabs, and moves the
 * player one day at a time through NextDay. Match results come in through UpdateMatchResults,
 * which updates the standings and then advances the day. Every day change saves the player info
 * and the whole career state (a CareerInfo gathered from this class and the three managers) to an
 * encrypted XML file, and Awake restores it. At the Friday of the last week, EndOFSeason applies
 * promotion, relegation and super cup qualification from the final table, then starts the next
 * season.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Text;

public class CareerManager : MonoBehaviour {

	/// <summary>
	/// Weeks are indexed 0 to 19, and four weeks make a month, so currentMonth runs 0 to 4 (see
	/// NextDay).
	/// </summary>
	const int SEASONWEEKS = 20;

	public CBLManager cblManager;
	public MainLabController_v2 labController;
	public BattleController battleController;

	/// <summary>
	/// Both grids are indexed [week][(int)DayOfWeek], with seven slots per week. careerCalendar
	/// holds every scheduled event and decides what is simulated each day. playerCalendar is the
	/// player's copy, where events are turned into RestDay once the player is out of that
	/// competition.
	/// </summary>
	private EventVariety[][] careerCalendar;
	private EventVariety[][] playerCalendar;
	private bool qualifiedSuperCup;
	private bool inCup;
	private bool firstSeason;

	private DayOfWeek currentDay;
	private int currentWeek;
	private int currentMonth;
	private int currentSeason;
	/// <summary>
	/// Runs from 3 (Beginner opponents) up to 1 (Pro). Promotion decrements it and relegation
	/// increments it.
	/// </summary>
	private int currentDivision;
	/// <summary>
	/// True while today's match result is being applied, so NextDay does not also simulate today's
	/// event as if the player were absent. It is saved, and Awake uses it to apply a pending
	/// result.
	/// </summary>
	public bool inBattle;

	private LeagueInfo currentLeagueInfo;
	private LeagueManager currentLeague;

	private CupInfo currentCupInfo;
	private CupManager currentCup;
	public List <ArenaElementType> alreadyPlayedCupTypes;

	private SuperCupInfo currentSuperCupInfo;
	private SuperCupManager currentSuperCup;

	/// <summary>
	/// Division numbers whose league was won, each stored at most once. The list stays null until
	/// the first win.
	/// </summary>
	private List <int> leaguesWon;
	/// <summary>
	/// Element types of the cups won, each stored at most once. The list stays null until the first
	/// cup final is won.
	/// </summary>
	private List <ArenaElementType> cupsWon;
	private List <int> superCupWon;

	public GameObject LeagueManagerPrefab;
	public GameObject CupManagerPrefab;
	public GameObject SuperCupPrefab;

	public CalendarManager calendarManager;
	public CareerOverviewManager overviewManager;
	public UI_ScrollView_Career careerScrollView;
	public MessagesManager messageManager;

	public GameObject panelTeamName;
	private string playerTeam;

	/// <summary>
	/// Awake runs before OnEnable, so cblManager is found before OnEnable checks it. When the load
	/// fails, the method stops before the career menu and calendar are shown.
	/// </summary>
	void Awake()
	{
		cblManager = UnityEngine.Object.FindObjectOfType<CBLManager> ();
		if (UnifiedIO.File.Exists ("Player/Career.cblsave")) {
			if (!LoadCareer ()) {
				return;
			}
			// A saved inBattle means the career was stored while a match was under way, so the
			// outcome now held in cblManager.matchInfo is applied, which also advances the day.
			if (inBattle) {
				UpdateMatchResults ();
			}
			transform.Find("Holder CareerMenu").gameObject.SetActive (true);
			calendarManager.monthToShow = currentMonth;
			calendarManager.ShowCalendar ();
			calendarManager.ShowNextWeek ();
		}
	}

	/// <summary>
	/// playerTeam should be set through SetPlayerTeamName before this call, because SetLeague,
	/// SetupCup and SetupSuperCup copy it into their player team records. firstSeason makes
	/// StartNewSeason reset the season counter and build the empty calendar.
	/// </summary>
	public void StartFirstSeason()
	{
		messageManager.SetEmptyMessages ();
		firstSeason = true;
		currentDivision = 3;
		qualifiedSuperCup = false;
		alreadyPlayedCupTypes = new List <ArenaElementType>();
		StartNewSeason ();
		panelTeamName.SetActive (false);
		transform.Find("Holder CareerMenu").gameObject.SetActive (true);
	}

	/// <summary>
	/// The event in careerCalendar for the current day chooses which competition is updated. Every
	/// branch ends in NextDay, so a result always moves the career forward exactly one day.
	/// </summary>
	private void UpdateMatchResults()
	{
		switch (careerCalendar [currentWeek] [(int)currentDay]) {
		case EventVariety.League:
			// A win gives the player 2 points and the opponent a loss. A loss gives the opponent 2
			// points. The changed opponent is written back through UpdateOpponent.
			if (cblManager.matchInfo.matchOutcome == MatchOutcome.PlayerWin) {
				MatchOverview tempMatchO = currentLeague.GetTodayMatch ();
				currentLeagueInfo.opponents [tempMatchO.opponent].lostMatches++;
				currentLeagueInfo.playerTeam.wonMatches++;
				currentLeagueInfo.playerTeam.points+=2;
				currentLeague.UpdateOpponent (tempMatchO.opponent, currentLeagueInfo.opponents [tempMatchO.opponent]);
			} else {
				MatchOverview tempMatchO = currentLeague.GetTodayMatch ();
				currentLeagueInfo.opponents [tempMatchO.opponent].wonMatches++;
				currentLeagueInfo.opponents [tempMatchO.opponent].points+=2;
				currentLeagueInfo.playerTeam.lostMatches++;
				currentLeague.UpdateOpponent (tempMatchO.opponent, currentLeagueInfo.opponents [tempMatchO.opponent]);
			}
			// The other teams' fixtures for this week are randomised, and the updated info is then
			// pushed back into the league manager.
			currentLeague.RandomiseOtherLeagueFixtures (currentWeek);
			currentLeague.SetLeagueInfo (currentLeagueInfo);

			// Only the first player creature pays the 100 energy cost, clamped at 0. For example,
			// 60 energy becomes 0, not -40.
			cblManager.matchInfo.playerCreatures [0].stats.careerEnergy -= 100;
			if (cblManager.matchInfo.playerCreatures [0].stats.careerEnergy < 0) {
				cblManager.matchInfo.playerCreatures [0].stats.careerEnergy = 0;
			}
			break;
		case EventVariety.Cup:

			if (cblManager.matchInfo.matchOutcome == MatchOutcome.PlayerWin) {
				// Winning the final records the cup type once, then pops up the win message. In
				// every round, a win knocks today's opponent out.
				if (currentCup.GetCupInfo().currentStage == CupStage.Final) {
					if (cupsWon == null) {
						cupsWon = new List<ArenaElementType>();
						cupsWon.Add(currentCup.GetCupInfo().cupType);
					} else {
						bool hasWon = false;
						foreach (ArenaElementType j in cupsWon) {
							if (j == currentCup.GetCupInfo().cupType) {
								hasWon = true;
							}
						}
						if (!hasWon) {
							cupsWon.Add(currentCup.GetCupInfo().cupType);
						}
					}
					messageManager.WonCup (currentCup.GetCupInfo().cupType);
					messageManager.PopUpLatestMessage ();
				}
				currentCup.GetCupInfo().opponents[currentCup.GetTodayOpponent()].stillInCup = false;
			} else {
				// On a loss, the cup days still ahead in playerCalendar are cleared (from next
				// week on), and the calendar view is redrawn.
				currentCupInfo.playerTeam.stillInCup = false;
				CancelEvents (EventVariety.Cup);
				calendarManager.ShowCalendar ();
			}
			currentCup.RandomiseCupResults ();
			// After the final, there is no next stage to build.
			if (currentCup.GetCupInfo().currentStage != CupStage.Final) {
				currentCup.UpdateCupStages ();
			}
			break;
		case EventVariety.SuperCup:
			// In the group stage, points are handled as in the league. After the sixth group turn,
			// SetLast16 builds the knockout round, and if the player did not go through, their
			// later super cup days are cleared.
			if (currentSuperCup.GetSuperCupInfo().currentStage == CupStage.Group) {
				if (cblManager.matchInfo.matchOutcome == MatchOutcome.PlayerWin) {
					MatchOverview tempMatchO = currentSuperCup.GetTodayMatch ();
					currentSuperCupInfo.opponents [tempMatchO.opponent].lostMatches++;
					currentSuperCupInfo.playerTeam.wonMatches++;
					currentSuperCupInfo.playerTeam.points+=2;
					currentSuperCup.UpdateOpponent (tempMatchO.opponent, currentSuperCupInfo.opponents [tempMatchO.opponent]);
				} else {
					MatchOverview tempMatchO = currentSuperCup.GetTodayMatch ();
					currentSuperCupInfo.opponents [tempMatchO.opponent].wonMatches++;
					currentSuperCupInfo.opponents [tempMatchO.opponent].points+=2;
					currentSuperCupInfo.playerTeam.lostMatches++;
					currentSuperCup.UpdateOpponent (tempMatchO.opponent, currentSuperCupInfo.opponents [tempMatchO.opponent]);
				}
				currentSuperCup.RandomiseGroupsResults ();
				currentSuperCup.UpdateTables ();
				currentSuperCup.GetSuperCupInfo().nGroupTurn++;
				if (currentSuperCup.GetSuperCupInfo().nGroupTurn == 6) {
					currentSuperCup.SetLast16 ();
					if (!currentSuperCup.GetSuperCupInfo().playerTeam.stillInCup) {
						CancelEvents(EventVariety.SuperCup);
					}
				}
			} else {
				
				// In the knockout rounds, winning the final records the current division once in
				// superCupWon. A loss knocks the player out and clears their remaining super cup
				// days.
				if (cblManager.matchInfo.matchOutcome == MatchOutcome.PlayerWin) {
					if (currentSuperCup.GetSuperCupInfo().currentStage == CupStage.Final) {
						if (superCupWon == null) {
							superCupWon = new List<int> ();
							superCupWon.Add (currentDivision);
						} else {
							bool hasWon = false;
							foreach (int j in superCupWon) {
								if (j == currentDivision) {
									hasWon = true;
								}
							}
							if (!hasWon) {
								superCupWon.Add (currentDivision);
							}
						}
						messageManager.WonSuperCup (currentDivision);
						messageManager.PopUpLatestMessage ();
					}
					currentSuperCup.GetSuperCupInfo().opponents[currentSuperCup.GetTodayOpponent()].stillInCup = false;
				} else {
					currentSuperCup.GetSuperCupInfo().playerTeam.stillInCup = false;
					CancelEvents(EventVariety.SuperCup);
				}
				currentSuperCup.RandomiseDirectEliminations ();
				if (currentSuperCup.GetSuperCupInfo().currentStage != CupStage.Final) {
					currentSuperCup.UpdateEliminationStages ();
				}
				currentSuperCup.GetSuperCupInfo().nGroupTurn++;
			}
			break;
		}
		NextDay ();
	}

	/// <summary>
	/// Without a save file, the team name panel is shown so a new career can begin. Otherwise the
	/// overview is shown once cblManager has been found.
	/// </summary>
	void OnEnable()
	{
		if (!UnifiedIO.File.Exists ("Player/Career.cblsave")) {
			panelTeamName.SetActive (true);
		} else if (cblManager != null) {
			overviewManager.ShowOverview ();
		}
	}

	/// <summary>
	/// This needs currentLeague, currentCup and currentSuperCup to exist, which StartNewSeason or
	/// LoadCareer provides. The competition info is read from the managers, so it includes any
	/// changes they have made since setup.
	/// </summary>
	public CareerInfo CreateCareerInfo()
	{
		return new CareerInfo {
			careerCalendar = careerCalendar,
			playerCalendar = playerCalendar,
			qualifiedSuperCup = qualifiedSuperCup,
			inCup = inCup,
			firstSeason = firstSeason,
			currentDay = currentDay,
			currentWeek = currentWeek,
			currentMonth = currentMonth,
			currentSeason = currentSeason,
			currentDivision = currentDivision,
			inBattle = inBattle,
			currentLeagueInfo = currentLeague.GetLeagueInfo(),
			currentCupInfo = currentCup.GetCupInfo(),
			alreadyPlayedCupTypes = alreadyPlayedCupTypes,
			currentSuperCupInfo = currentSuperCup.GetSuperCupInfo(),
			leaguesWon = leaguesWon,
			cupsWon = cupsWon,
			superCupWon = superCupWon,
			messages = messageManager.GetMessages()
		};
	}

	/// <summary>
	/// This is the reverse of CreateCareerInfo. playerTeam has no field of its own in the save, so
	/// it is restored from the league's player team name.
	/// </summary>
	private void DataFromSave(CareerInfo ci)
	{
		careerCalendar = ci.careerCalendar;
		playerCalendar = ci.playerCalendar;
		qualifiedSuperCup = ci.qualifiedSuperCup;
		inCup = ci.inCup;
		firstSeason = ci.firstSeason;
		currentDay = ci.currentDay;
		currentWeek = ci.currentWeek;
		currentMonth = ci.currentMonth;
		currentSeason = ci.currentSeason;
		currentDivision = ci.currentDivision;
		inBattle = ci.inBattle;
		currentLeagueInfo = ci.currentLeagueInfo;
		playerTeam = ci.currentLeagueInfo.playerTeam.name;
		currentCupInfo = ci.currentCupInfo;
		alreadyPlayedCupTypes = ci.alreadyPlayedCupTypes;
		currentSuperCupInfo = ci.currentSuperCupInfo;
		leaguesWon = ci.leaguesWon;
		cupsWon = ci.cupsWon;
		superCupWon = ci.superCupWon;
		messageManager.SetMessages (ci.messages);
	}

	/// <summary>
	/// The career is serialized to unindented ASCII XML in memory, encrypted with
	/// Encrypt.KeyEncrypt, and written with BinaryWriter.Write(string), which adds a length prefix.
	/// LoadCareer reads this back with ReadString and the matching key, so both methods must keep
	/// the same format and key. Any exception is passed to the caller, and the method returns true
	/// otherwise.
	/// </summary>
	public bool SaveCareer()
	{
		XmlSerializer serialized = new XmlSerializer(typeof(CareerInfo));
		MemoryStream stream = new MemoryStream();
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = false;
		settings.Encoding = Encoding.ASCII;
		XmlWriter xmlWriter = XmlWriter.Create(stream, settings);
		serialized.Serialize(xmlWriter, CreateCareerInfo());
		string output = Encoding.ASCII.GetString(stream.ToArray());
		if (!UnifiedIO.Directory.Exists ("Player")) {
			UnifiedIO.Directory.Create ("Player");
		}
		if (!UnifiedIO.File.Exists("Player/Career.cblsave"))
		{
			UnifiedIO.File.CreateEmpty("Player/Career.cblsave");
		}

		Stream fileStream = UnifiedIO.File.GetWriteStream ("Player/Career.cblsave");
		using (BinaryWriter writer = new BinaryWriter(fileStream))
		{
			writer.Write(Encrypt.KeyEncrypt(output, "SAVE_ENCRYPTION_KEY"));
			writer.Flush();
		}
		fileStream.Dispose ();

		if (Debug.isDebugBuild) {
			Debug.Log ("Career Saved");
		}

		return true;
	}

	/// <summary>
	/// The save file is decrypted and deserialized, its fields are copied in through DataFromSave,
	/// and then the manager objects are rebuilt from the loaded info. Any exception along the way
	/// makes the method return false, so Awake leaves the career menu hidden. The super cup manager
	/// is rebuilt only when super cup info was saved.
	/// </summary>
	private bool LoadCareer()
	{
		try{
			if (!UnifiedIO.Directory.Exists ("Player")) {
				return false;
			}
			CareerInfo ci = new CareerInfo();
			Stream fileStream = UnifiedIO.File.GetReadStream ("Player/Career.cblsave");
			using (BinaryReader reader = new BinaryReader(fileStream))
			{
				string data = reader.ReadString();
				data = Encrypt.KeyDecrypt(data, "SAVE_ENCRYPTION_KEY");
				MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(data));
				XmlSerializer serialized = new XmlSerializer(typeof(CareerInfo));
				ci = (CareerInfo)serialized.Deserialize(stream);
				DataFromSave(ci);
				fileStream.Dispose ();
				stream.Dispose ();
			}
			LoadLeague();
			LoadCup();
			if (currentSuperCupInfo != null) {
				LoadSuperCup ();
			}
		}catch{
			return false;
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("Career loaded");
		}
		return true;
	}

	/// <summary>
	/// This resets battle state and refills career energy for all creatures to energyLevel*10+100
	/// (for example, energyLevel 5 gives 150). It then builds the league and walks each week to
	/// place the competitions, copies the result into playerCalendar, and saves.
	/// </summary>
	private void StartNewSeason()
	{
		inBattle = false;

		foreach (CreatureInfo tempCI in cblManager.playerInfo.playerCreatures) {
			tempCI.stats.careerEnergyMax = tempCI.stats.energyLevel * 10 + 100;
			tempCI.stats.careerEnergy = tempCI.stats.careerEnergyMax;
		}
		// Only the first season sets the counter to 0, so the increment below makes it season 1.
		// The all-RestDay calendar is created once, and later seasons reuse the same grid.
		if (firstSeason) {
			currentSeason = 0;
			firstSeason = false;
			if(careerCalendar == null)
			{
				careerCalendar = new EventVariety[SEASONWEEKS] [];
				for(int i = 0; i < SEASONWEEKS; i++)
				{
					careerCalendar[i] = new EventVariety[Enum.GetNames(typeof(DayOfWeek)).Length];
					for (int j = 0; j < Enum.GetNames(typeof(DayOfWeek)).Length; j++) {
						careerCalendar[i][j] = EventVariety.RestDay;
					}
				}
			}
		} 
		currentSeason++;
		currentDay = DayOfWeek.Monday;
		// The old manager references are dropped before new ones are made, so every season gets
		// new league, cup and super cup managers.
		if (currentLeague != null) {
			currentLeague = null;
			currentCup = null;
			currentSuperCup = null;
			GC.Collect ();
		} 
		// careerCalendar is passed to the league, cup and super cup setup calls, so all three work
		// on the same grid.
		SetLeague ();
		// For each week, the days are walked from Monday, and the walk stops after Friday. The
		// only setups are the super cup on Thursday of week 1 and the first cup on Tuesday of week
		// 2. This loop uses the currentWeek field as its counter, which is why currentWeek is
		// reset to 0 afterwards.
		for (currentWeek = 0; currentWeek < SEASONWEEKS; currentWeek++) {
			bool haventFoundFirstGame = false;
			DayOfWeek tempDayOfWeek = DayOfWeek.Monday;
			while (!haventFoundFirstGame) {
				switch (tempDayOfWeek) {
				case DayOfWeek.Tuesday:
					if (currentWeek == 2) {
						SetupCup (currentWeek);
					}
					break;
				case DayOfWeek.Thursday:
					if (currentWeek == 1) {
						SetupSuperCup ();
					}
					break;
				case DayOfWeek.Friday:
					haventFoundFirstGame = true;
					break;
				}
				tempDayOfWeek = (DayOfWeek)((int)(tempDayOfWeek) + 1);
			}
		}
		playerCalendar = new EventVariety[SEASONWEEKS] [];
		for (int i = 0; i < SEASONWEEKS; i++) {
			playerCalendar [i] = new EventVariety[Enum.GetNames (typeof(DayOfWeek)).Length];
			for (int j = 0; j < Enum.GetNames (typeof(DayOfWeek)).Length; j++) {
				playerCalendar [i][j] = careerCalendar [i][j];
			}
		}
		currentMonth = 0;
		currentWeek = 0;
		currentDay = DayOfWeek.Monday;
		// A team that did not qualify still has a super cup manager so it can be simulated, but
		// the player is marked out and those days are cleared from playerCalendar.
		if (!qualifiedSuperCup) {
			currentSuperCup.GetSuperCupInfo().playerTeam.stillInCup = false;
			CancelEvents (EventVariety.SuperCup);
		}
		calendarManager.monthToShow = 0;
		calendarManager.ShowCalendar ();
		calendarManager.ShowNextWeek ();
		cblManager.playerInfo.EncryptedXmlSave ();
		SaveCareer ();
	}

	public void SetPlayerTeamName(string _name)
	{
		playerTeam = _name;
	}

	public bool IsPlayerQualifiedSuperCup()
	{
		return qualifiedSuperCup;
	}

	public EventVariety[][] GetPlayerCalendar()
	{
		return playerCalendar;
	}

	public int GetSeason()
	{
		return currentSeason;
	}

	public int GetWeek()
	{
		return currentWeek;
	}

	public DayOfWeek GetDay()
	{
		return currentDay;
	}

	public int GetMonth()
	{
		return currentMonth;
	}

	public int GetDivision()
	{
		return currentDivision;
	}

	public LeagueManager GetCurrentLeague()
	{
		return currentLeague;
	}

	public CupManager GetCurrentCup()
	{
		return currentCup;
	}

	public SuperCupManager GetCurrentSuperCup()
	{
		return currentSuperCup;
	}

	public List <int> GetLeaguesWon()
	{
		return leaguesWon;
	}

	public List <ArenaElementType> GetCupsWon()
	{
		return cupsWon;
	}

	public List <int> GetSuperCupsWon()
	{
		return superCupWon;
	}

	/// <summary>
	/// The division chooses the opponents' difficulty: 3 gives Beginner, 2 gives SemiPro and 1
	/// gives Pro. currentLeagueInfo is then taken from the manager so the player's team name can be
	/// set on it.
	/// </summary>
	private void SetLeague()
	{
		currentLeague = Instantiate (LeagueManagerPrefab).GetComponent <LeagueManager>();
		currentLeague.gameObject.SetActive (true);
		currentLeague.SetupLeague (careerCalendar, SEASONWEEKS);
		
		switch (currentDivision) {
		case 3:
			currentLeague.SetOpponents (MatchDifficulty.Beginner);
			break;
		case 2:
			currentLeague.SetOpponents (MatchDifficulty.SemiPro);
			break;
		case 1: 
			currentLeague.SetOpponents (MatchDifficulty.Pro);
			break;
		}

		currentLeagueInfo = currentLeague.GetLeagueInfo ();
		currentLeagueInfo.playerTeam.name = playerTeam;
	}

	/// <summary>
	/// _week is the week the cup starts, which is 2 for the first cup and 11 for the second (see
	/// NextDay). Opponent difficulty follows the division, as in SetLeague.
	/// </summary>
	private void SetupCup(int _week)
	{
		currentCup = Instantiate (CupManagerPrefab).GetComponent <CupManager>();
		currentCup.gameObject.SetActive (true);
		currentCup.SetupCupManager (_week, careerCalendar);
		switch (currentDivision) {
		case 3:
			currentCup.SetOpponents (MatchDifficulty.Beginner);
			break;
		case 2:
			currentCup.SetOpponents (MatchDifficulty.SemiPro);
			break;
		case 1: 
			currentCup.SetOpponents (MatchDifficulty.Pro);
			break;
		}

		currentCup.gameObject.name = currentCup.GetCupInfo ().name;
		currentCupInfo = currentCup.GetCupInfo ();
		currentCupInfo.playerTeam.name = playerTeam;
	}

	private void SetupSuperCup()
	{
		currentSuperCup = Instantiate (SuperCupPrefab).GetComponent <SuperCupManager>();
		currentSuperCup.gameObject.SetActive (true);
		currentSuperCup.SetupSuperCup (careerCalendar);
		switch (currentDivision) {
		case 3:
			currentSuperCup.SetOpponents (MatchDifficulty.Beginner);
			break;
		case 2:
			currentSuperCup.SetOpponents (MatchDifficulty.SemiPro);
			break;
		case 1: 
			currentSuperCup.SetOpponents (MatchDifficulty.Pro);
			break;
		}

		currentSuperCupInfo = currentSuperCup.GetSuperCupInfo();
		currentSuperCupInfo.playerTeam.name = playerTeam;
	}

	/// <summary>
	/// Load methods rebuild a manager from saved info instead of generating a new competition. Each
	/// one depends on DataFromSave having filled the matching info field.
	/// </summary>
	private void LoadLeague()
	{
		currentLeague = Instantiate (LeagueManagerPrefab).GetComponent <LeagueManager>();
		currentLeague.gameObject.SetActive (true);
		currentLeague.gameObject.name = currentLeagueInfo.name;
		currentLeague.SetLeagueInfo (currentLeagueInfo);
	}

	private void LoadCup()
	{
		currentCup = Instantiate (CupManagerPrefab).GetComponent <CupManager>();
		currentCup.gameObject.SetActive (true);
		currentCup.gameObject.name = currentCupInfo.name;
		currentCup.SetCupInfo (currentCupInfo);
	}

	private void LoadSuperCup()
	{
		currentSuperCup = Instantiate (SuperCupPrefab).GetComponent <SuperCupManager>();
		currentSuperCup.gameObject.SetActive (true);
		currentSuperCup.gameObject.name = currentSuperCupInfo.name;
		currentSuperCup.SetSuperCupInfo (currentSuperCupInfo);
	}


	/// <summary>
	/// When the player is not in a match and today's cup or super cup is one they have left, the
	/// day's results are simulated without them. During the super cup group stage, the group turn
	/// counter is also advanced, and the sixth turn triggers SetLast16.
	/// </summary>
	public void NextDay()
	{
		if (careerCalendar [currentWeek] [(int)currentDay] != EventVariety.RestDay && !inBattle) {
			if (careerCalendar [currentWeek] [(int)currentDay] == EventVariety.Cup && !currentCup.GetCupInfo().playerTeam.stillInCup) {
				currentCup.RandomiseCupResultsWhenOut ();
				if (currentCup.GetCupInfo().currentStage != CupStage.Final) {
					currentCup.UpdateCupStages ();
				}
			} else if (careerCalendar [currentWeek] [(int)currentDay] == EventVariety.SuperCup && !currentSuperCup.GetSuperCupInfo().playerTeam.stillInCup) {
				currentSuperCup.RandomiseEliminationsResultsWhenOut ();
				if (currentSuperCup.GetSuperCupInfo().currentStage == CupStage.Group) {
					currentSuperCup.GetSuperCupInfo().nGroupTurn++;
					if (currentSuperCup.GetSuperCupInfo().nGroupTurn == 6) {
						currentSuperCup.SetLast16 ();
					}
				} else if (currentSuperCup.GetSuperCupInfo().currentStage != CupStage.Final) {
					currentSuperCup.UpdateEliminationStages ();
				}
			}
		}
		
		inBattle = false;
		bool monthToShowChange = false;
		// On Friday of week 19, the season ends instead of the day advancing, and no save is made
		// here because StartNewSeason saves. On Friday of week 8, the second cup is created to
		// start in week 11, and the player calendar is refreshed.
		if (currentDay == DayOfWeek.Friday) {
			if (currentWeek == 19) {
				EndOFSeason ();
				return;
			}
			if (currentWeek == 8) {
				Destroy (currentCup);
				SetupCup (11);
				UpdatePlayerCalendar(11);
				calendarManager.ShowCalendar ();
			}
			// The month advances after the Fridays of weeks 3, 7, 11 and 15, so months 0 to 4 each
			// cover four weeks.
			if (currentWeek == 3 || currentWeek == 7 || currentWeek == 11 || currentWeek == 15) {
				currentMonth++;
				monthToShowChange = true;
			}
			currentWeek++;
			calendarManager.ShowNextWeek ();
			// Setting -1 here means the shared +1 below moves the new week to the enum's value 0.
			currentDay = (DayOfWeek)(-1);
		}
		currentDay = (DayOfWeek)((int)(currentDay)+1);
		// Energy recovers by 10 a day, and the state is saved after every day change.
		UpdateCreaturesEnergy ();
		cblManager.playerInfo.EncryptedXmlSave ();
		SaveCareer ();
		if (!monthToShowChange) {
			calendarManager.ShowToday ();
		} else {
			calendarManager.ShowNextMonth ();
		}

	}

	/// <summary>
	/// The maximum is recomputed each day from energyLevel, so a raised energy level takes effect
	/// at once. For example, energyLevel 5 with 145 energy gives 155, which is clamped to 150.
	/// </summary>
	private void UpdateCreaturesEnergy()
	{
		for (int i = 0; i < cblManager.playerInfo.playerCreatures.Count; i++) {
			cblManager.playerInfo.playerCreatures[i].stats.careerEnergyMax = cblManager.playerInfo.playerCreatures[i].stats.energyLevel * 10 + 100;
			cblManager.playerInfo.playerCreatures[i].stats.careerEnergy += 10;
			if (cblManager.playerInfo.playerCreatures[i].stats.careerEnergy > cblManager.playerInfo.playerCreatures[i].stats.careerEnergyMax) {
				cblManager.playerInfo.playerCreatures[i].stats.careerEnergy = cblManager.playerInfo.playerCreatures[i].stats.careerEnergyMax;
			}
		}
	}

	/// <summary>
	/// The player's final position is found by comparing each row of the updated table with the
	/// league's player team. Positions are counted from 0. The number of messages queued is passed
	/// to PopUpMessages.
	/// </summary>
	private void EndOFSeason()
	{
		currentLeague.UpdateTable ();
		LeagueTeam[] tempTable = currentLeague.GetTable ();


		qualifiedSuperCup = false;
		int nMessages = 0;
		// In division 3, positions 0 to 2 are promoted and qualify for the super cup (position 0
		// also records a league win), and position 3 only qualifies. This division has no
		// relegation.
		switch (currentDivision) {
		case 3:
			for (int i = 0; i < tempTable.Length; i++) {
				if (tempTable[i] == currentLeague.GetLeagueInfo().playerTeam) {
					switch (i) {
					case 0:
						if (leaguesWon == null) {
							leaguesWon = new List<int> ();
							leaguesWon.Add (currentDivision);
						} else {
							bool hasWon = false;
							foreach (int j in leaguesWon) {
								if (j == currentDivision) {
									hasWon = true;
								}
							}
							if (!hasWon) {
								leaguesWon.Add (currentDivision);
							}
						}
						messageManager.GotPromoted (currentDivision);
						nMessages++;
						messageManager.QualifiedSupercup ();
						nMessages++;
						messageManager.WonLeague (currentDivision);
						nMessages++;
						messageManager.PopUpMessages (nMessages);
						currentDivision--;
						qualifiedSuperCup = true;
						break;
					case 1:
					case 2:
						messageManager.GotPromoted (currentDivision);
						nMessages++;
						messageManager.QualifiedSupercup ();
						nMessages++;
						messageManager.PopUpMessages (nMessages);
						currentDivision--;
						qualifiedSuperCup = true;
						break;
					case 3:
						messageManager.QualifiedSupercup ();
						messageManager.PopUpLatestMessage ();
						qualifiedSuperCup = true;
						break;
					}
				}
			}
			break;
		// In division 2, positions 0 and 1 are promoted and qualify (position 0 records a league
		// win), positions 2 and 3 only qualify, and positions 7 to 9 are relegated.
		case 2:
			for (int i = 0; i < tempTable.Length; i++) {
				if (tempTable[i] == currentLeague.GetLeagueInfo().playerTeam) {
					switch (i) {
					case 0:
						if (leaguesWon == null) {
							leaguesWon = new List<int> ();
							leaguesWon.Add (currentDivision);
						} else {
							bool hasWon = false;
							foreach (int j in leaguesWon) {
								if (j == currentDivision) {
									hasWon = true;
								}
							}
							if (!hasWon) {
								leaguesWon.Add (currentDivision);
							}
						}
						messageManager.GotPromoted (currentDivision);
						nMessages++;
						messageManager.QualifiedSupercup ();
						nMessages++;
						messageManager.WonLeague (currentDivision);
						nMessages++;
						messageManager.PopUpMessages (nMessages);
						currentDivision--;
						qualifiedSuperCup = true;
						break;
					case 1:
						messageManager.GotPromoted (currentDivision);
						nMessages++;
						messageManager.QualifiedSupercup ();
						nMessages++;
						messageManager.PopUpMessages (nMessages);
						currentDivision--;
						qualifiedSuperCup = true;
						break;
					case 2:
					case 3:
						messageManager.QualifiedSupercup ();
						messageManager.PopUpLatestMessage ();
						qualifiedSuperCup = true;
						break;
					case 7:
					case 8:
					case 9:
						messageManager.GotRelegated (currentDivision);
						messageManager.PopUpLatestMessage ();
						currentDivision++;
						break;
					}
				}
			}
			break;
		// In division 1 there is no promotion. Position 0 records a league win and qualifies,
		// positions 1 to 3 qualify, and positions 8 and 9 are relegated.
		case 1:
			for (int i = 0; i < tempTable.Length; i++) {
			if (tempTable[i] == currentLeague.GetLeagueInfo().playerTeam) {
					switch (i) {
					case 0:
						if (leaguesWon == null) {
							leaguesWon = new List<int> ();
							leaguesWon.Add (currentDivision);
						} else {
							bool hasWon = false;
							foreach (int j in leaguesWon) {
								if (j == currentDivision) {
									hasWon = true;
								}
							}
							if (!hasWon) {
								leaguesWon.Add (currentDivision);
							}
						}
						messageManager.QualifiedSupercup ();
						nMessages++;
						messageManager.WonLeague (currentDivision);
						nMessages++;
						messageManager.PopUpMessages (nMessages);
						qualifiedSuperCup = true;
						break;
					case 1:
					case 2:
					case 3:
						messageManager.QualifiedSupercup ();
						messageManager.PopUpLatestMessage ();
						qualifiedSuperCup = true;
						break;
					case 8:
					case 9:
						messageManager.GotRelegated (currentDivision);
						messageManager.PopUpLatestMessage ();
						currentDivision++;
						break;
					}
				}
			}
			break;
		}
		StartNewSeason ();

	}

	/// <summary>
	/// This picks the winner of a match between two computer teams in today's competition. Each
	/// intelligence is scaled by 100 and truncated, and each team draws a random number from 0 up
	/// to that value. The higher draw wins, and a tie goes to team 1. For example, intelligence 0.6
	/// against 0.4 draws from 0–59 against 0–39. The return value is 1 or 2.
	/// </summary>
	public int RandomiseOtherMatchWinner(int _iTeam1, int _iTeam2)
	{
		float t1Int = 0;
		float t2Int = 0;
		switch (careerCalendar[currentWeek][(int)currentDay]) {
		case EventVariety.League:
			t1Int = currentLeague.GetLeagueInfo().opponents [_iTeam1].intelligence*100;
			t2Int = currentLeague.GetLeagueInfo().opponents [_iTeam2].intelligence*100;
			break;
		case EventVariety.Cup:
			t1Int = currentCup.GetCupInfo().opponents [_iTeam1].intelligence*100;
			t2Int = currentCup.GetCupInfo().opponents [_iTeam2].intelligence*100;
			break;
		case EventVariety.SuperCup:
			t1Int = currentSuperCup.GetSuperCupInfo().opponents [_iTeam1].intelligence*100;
			t2Int = currentSuperCup.GetSuperCupInfo().opponents [_iTeam2].intelligence*100;
			break;
		}
			
		System.Random rnd = new System.Random ();
		int randomI1 = rnd.Next ((int)t1Int);
		int randomI2 = rnd.Next ((int)t2Int);
		if (randomI1 >= randomI2) {
			return 1;
		}
		return 2;

	}

	/// <summary>
	/// Only playerCalendar is changed, and only from next week on, so the days already shown for
	/// the current week stay as they are. careerCalendar keeps the events so they are still
	/// simulated. Any event other than Cup or SuperCup changes nothing.
	/// </summary>
	private void CancelEvents (EventVariety _event) {
		for (int i = currentWeek + 1; i < SEASONWEEKS; i++) {
			switch (_event) {
			case EventVariety.Cup:
				for (int j = 0; j < Enum.GetNames(typeof(DayOfWeek)).Length; j++) {
					if (playerCalendar [i] [j] == EventVariety.Cup) {
						playerCalendar [i][j] = EventVariety.RestDay;
					}
				}
				break;
			case EventVariety.SuperCup:
				for (int j = 0; j < Enum.GetNames(typeof(DayOfWeek)).Length; j++) {
					if (playerCalendar [i] [j] == EventVariety.SuperCup) {
						playerCalendar [i][j] = EventVariety.RestDay;
					}
				}
				break;

			default:
				break;
			}

		}
	}

	/// <summary>
	/// This recopies every week after the current one from careerCalendar, which brings back cup
	/// days for the new cup. It then clears the super cup days again if the player did not qualify
	/// or is already out.
	/// </summary>
	private void UpdatePlayerCalendar(int _week)
	{
		for (int i = currentWeek + 1; i < SEASONWEEKS; i++) {
			for (int j = 0; j < Enum.GetNames(typeof(DayOfWeek)).Length; j++) {
				playerCalendar [i] [j] = careerCalendar [i] [j];
			}
		}
		if (!qualifiedSuperCup) {
			CancelEvents (EventVariety.SuperCup);
		} else {
			if (!currentSuperCup.GetSuperCupInfo().playerTeam.stillInCup) {
				CancelEvents (EventVariety.SuperCup);
			}
		}
	}

	/// <summary>
	/// inBattle is set first so that NextDay, called at the end of UpdateMatchResults, does not
	/// also run the absent-player simulation for today's event.
	/// </summary>
	public void WonButton()
	{
		inBattle = true;
		cblManager.matchInfo.matchOutcome = MatchOutcome.PlayerWin;
		UpdateMatchResults ();
	}

	/// <summary>
	/// This does the same as WonButton but records an opponent win.
	/// </summary>
	public void LostButton()
	{
		inBattle = true;
		cblManager.matchInfo.matchOutcome = MatchOutcome.OpponentWin;
		UpdateMatchResults ();
	}
}
