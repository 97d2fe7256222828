using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Xml;
using UnifiedIO;

/// <summary>
/// Holds the player's progress and writes it to, or reads it from, an encrypted XML save. Current
/// DNA amounts are kept XOR-masked in memory with a key chosen per session.
/// </summary>
[System.Serializable]
public class PlayerInfo : MonoBehaviour
{
	// Declarations
	private CBLManager		_cblManager;
	public	Language		language;
	public	string			playerName;					// player's name
	// Secure DNA Declarations
	private int				_securityKey;				// XorKey for DNA values
	private int				_xDNA;
	private int				_yDNA;
	private int				_zDNA;

	public int				elementalMinerals;			// not actually DNA but will be easier to save here
	public	PlayerInfoStats	stats;						// structure of stats saved
	public	int				currentCreatureID;			// last selected creature - defaults to zero for a new game
	public	CreatureInfo[]	creatures;
	public	List<CreatureInfo> playerCreatures = new List<CreatureInfo>();
	public	OptionsData		optionsData;
	public	UnlockedItemsData unlockedItemData;
	public 	List<ArenaData>	arenaData = new List<ArenaData>();

	// Tutorial flags
	public	bool		 completedTutorial;
	public	bool		 completedCustomisingTutorial;
	public	bool		 completedRandomCreatureTutorial;
	public	bool		 completedAfterTutorialTalk;
	public	bool		 inClub;

	// Creature unlock flags
	public	bool		 secondCreatureUnlocked;
	public	bool		 thirdCreatureUnlocked;

	// Total DNA earned
	public	int			 totalXDNA;
	public	int			 totalYDNA;
	public	int			 totalZDNA;

	// DNA accessors
	public					int xDNA
	{
		// XOR undoes itself. With key 5, a value of 3 is stored as 6, and 6 ^ 5 gives back 3.
		get { return (_securityKey ^ _xDNA ); } // Use Xor to return our value
		set { _xDNA = (value ^ _securityKey ); } // Xor our value and store it
	}
	
	public 					int yDNA
	{
		get { return (_securityKey ^ _yDNA ); } // Use Xor to return our value
		set { _yDNA = (value ^ _securityKey ); } // Xor our value and store it
	}
	
	public 					int zDNA
	{
		get { return (_securityKey ^ _zDNA ); } // Use Xor to return our value
		set { _zDNA = (value ^ _securityKey ); } // Xor our value and store it
	}

	// Events
	public 	static event DnaHandler 		onUpdateDna;
	public delegate void	DnaHandler();

	public static event LanguageHandler onLanguageChange;
	public delegate void LanguageHandler();

	// DECLARE FUNCTIONS ---------------------------------------------------------------------------
	// Awake - This method is executed once during game object initialisation
	void                    Awake ()
	{
		CBLManager cblManager = transform.parent.GetComponent<CBLManager>();

		// First, generate a random key for this session
		_securityKey = UnityEngine.Random.Range( 0, Int32.MaxValue );

		// Now, set our member vars, passing them through the accessors for encryption
		xDNA = 0;
		yDNA = 0;
		zDNA = 0;
		totalXDNA = 0;
		totalYDNA = 0;
		totalZDNA = 0;
		

		// Destroy takes effect at the end of the frame, so the rest of Awake still runs on a
		// duplicate.
		PlayerInfo[] previousPlayer = GameObject.FindObjectsOfType<PlayerInfo>();

		if(previousPlayer.Length > 1){
			Destroy(gameObject);
		}

		cblManager.customEveryplay.ConfigureEveryplay();

		// A missing or unreadable save is treated as a new game: defaults are applied and a save
		// is written at once, which replaces any file that failed to load.
		if (!Load())
		{
			if(Debug.isDebugBuild)
				Debug.Log("NEW GAME DETECTED!!!!! OMFG!!!");

			GraphicsQuality.InitialiseGraphicsSettings();
			optionsData.graphicsQualitySetting = GraphicsQuailtySetting.Ultra;
			ConfigureArenaRatingsData();
			EncryptedXmlSave();

		}
		// Set after loading, so any saved value is overridden on every launch.
		optionsData.autoRecordEveryplayBattles = true;
		GraphicsQuality.DetectResolution();
	}

	/// <summary>
	/// DNA is read through the getters, so the file holds unmasked amounts that do not depend on
	/// the session key.
	/// </summary>
	PlayerInfoSave CreateSaveStruct()
	{
		PlayerInfoSave s = new PlayerInfoSave();

		// Copy data into save structure
		s.language = language;
		s.playerName = playerName;
		s.xDNA = xDNA;
		s.yDNA = yDNA;
		s.zDNA = zDNA;
		s.totalXDNA = totalXDNA;
		s.totalYDNA = totalYDNA;
		s.totalZDNA = totalZDNA;
		s.inClub = inClub;
		s.elementalMinerals = elementalMinerals;
		s.stats = stats;
		s.currentCreatureID = currentCreatureID;
		s.creatures = creatures;
		s.playerCreatures = playerCreatures;
		s.optionsData = optionsData;
		s.unlockedItemData = unlockedItemData;
		s.arenaRatings = arenaData;

		s.completedTutorial = completedTutorial;
		s.completedCustomisingTutorial = completedCustomisingTutorial;
		s.completedRandomCreatureTutorial = completedRandomCreatureTutorial;
		s.completedAfterTutorialTalk = completedAfterTutorialTalk;
		s.secondCreatureUnlocked = secondCreatureUnlocked;
		s.thirdCreatureUnlocked = thirdCreatureUnlocked;
		// return save structure
		return s;
	}

	/// <summary>
	/// DNA goes through the setters, so loaded amounts are masked with this session's key.
	/// </summary>
	void DataFromSave(PlayerInfoSave s)
	{
		// Copy data from save
		language = s.language;
		playerName = s.playerName;
		xDNA = s.xDNA;
		yDNA = s.yDNA;
		zDNA = s.zDNA;
		totalXDNA = s.totalXDNA;
		totalYDNA = s.totalYDNA;
		totalZDNA = s.totalZDNA;
		inClub = s.inClub;
		elementalMinerals = s.elementalMinerals;
		stats = s.stats;
		currentCreatureID = s.currentCreatureID;
		creatures = s.creatures;
		playerCreatures = s.playerCreatures;
		optionsData = s.optionsData;
		unlockedItemData = s.unlockedItemData;
		arenaData = s.arenaRatings;
		completedTutorial = s.completedTutorial;
		completedCustomisingTutorial = s.completedCustomisingTutorial;
		completedRandomCreatureTutorial = s.completedRandomCreatureTutorial;
		completedAfterTutorialTalk = s.completedAfterTutorialTalk;
		secondCreatureUnlocked = s.secondCreatureUnlocked;
		thirdCreatureUnlocked = s.thirdCreatureUnlocked;
	}

	/// <summary>
	/// The XML is built as ASCII, so non-ASCII characters, for example in playerName, are written
	/// as '?'.
	/// </summary>
	public bool EncryptedXmlSave() 
	{
		//create serializer with PlayerInfoSave type
		XmlSerializer serializer = new XmlSerializer(typeof(PlayerInfoSave));
		//create stream in memory to save serialized output
		MemoryStream writer = new MemoryStream();
		//create xmlWriter with memory stream
		XmlWriterSettings xws = new XmlWriterSettings();
		xws.Indent = false;
		xws.Encoding = Encoding.ASCII;
		XmlWriter xw = XmlWriter.Create(writer, xws);
		//serialize save structure into xml writer
		serializer.Serialize(xw, CreateSaveStruct());
		//read serialized output as a string
		string save = Encoding.ASCII.GetString(writer.ToArray());


		UnifiedIO.Directory.Create( "Player" );

		UnifiedIO.File.CreateEmpty( "Player/Player.cblsave" );

		Stream stream = UnifiedIO.File.GetWriteStream( "Player/Player.cblsave" );
		BinaryWriter bw = new BinaryWriter( stream );

		// BinaryWriter.Write(string) writes a length-prefixed string, which Load reads back with
		// ReadString. The two must stay paired.
		bw.Write (Encrypt.KeyEncrypt(save, "SAVE_ENCRYPTION_KEY"));
		//close writer and flush
		bw.Flush();
		bw.Close();

		if (Debug.isDebugBuild)
			Debug.Log ("Game Saved");


		stream.Dispose();


		return true;
	}
	
	public bool Load()
	{
		// Any failure here, including a missing file or a decrypt or XML error, returns false
		// without applying graphics settings or sending play-session statistics.
		try
		{
			if (!UnifiedIO.Directory.Exists("Player") )
				return false;

			Stream stream = UnifiedIO.File.GetReadStream( "Player/Player.cblsave" );
			BinaryReader br = new BinaryReader( stream );

			using (br)
			{
				// read the entire file as an encrypted text file
				string entireFileText = br.ReadString();
				// decrypt the text
				entireFileText = Encrypt.KeyDecrypt(entireFileText, "SAVE_ENCRYPTION_KEY");

				// The save was written as ASCII, which decodes the same way under UTF8.
				var stm = new MemoryStream( Encoding.UTF8.GetBytes( entireFileText ) ); //create memory stream to act as buffer
				//create serializer and be very explicit about expected data type
				XmlSerializer serializer = new XmlSerializer(typeof(PlayerInfoSave));
				//go
				DataFromSave((PlayerInfoSave)serializer.Deserialize( stm ));

				stream.Dispose();
				stm.Dispose();
			}

			GraphicsQuality.ChangeGraphicsQuality((int)optionsData.graphicsQualitySetting);
			GraphicsQuality.SetBatterySavingMode(optionsData.batterySavingMode); 
			GraphicsQuality.ToggleShadows(optionsData.disableShadows) ;
		}
		catch
		{
			return false;
		}

		


		// Progressive statistics
		Dictionary<string,object> returnedParameters = new Dictionary<string, object>();
		returnedParameters["progress_wins"] = stats.wins;
		returnedParameters["progress_draws"] = stats.draws;
		returnedParameters["progress_losses"] = stats.losses;
		returnedParameters["progress_totalSessions"] = stats.numberOfPlaySessions;
		returnedParameters["progress_customiseTime"] = stats.timeSpentInCustomiser;
		returnedParameters["progress_battleTime"] = stats.timeSpentInBattle;
		returnedParameters["progress_numberOfCreatures"] = playerCreatures.Count;
		// Stays 0 when the player has no creatures.
		int highestLevel = 0;
		for (int i = 0; i < playerCreatures.Count; i++)
		{	
			if( playerCreatures[i].stats.level > highestLevel)
			{
				highestLevel = playerCreatures[i].stats.level;
			}
		}
		returnedParameters["progress_highestLevelCreature"] = highestLevel;
		returnedParameters["progress_totalDNAearned"] = totalXDNA + totalYDNA + totalZDNA;

		//Traction
		TrackActivity.TrackCustomDictionary("New_PlaySession", returnedParameters);

		
		if(Debug.isDebugBuild)
			Debug.Log("SWEET GAME DATA LOADED BABY!!!");

		return true;
	}

	public void DeletePlayerInfo()
	{
		currentCreatureID = 0;
		StartCoroutine(DeletingPlayerInfo());
	}

	/// <summary>
	/// Works only when Load succeeds. Without a readable save nothing is reset or deleted.
	/// </summary>
	public IEnumerator DeletingPlayerInfo()
	{
		if(Load())
		{
			currentCreatureID = 0;
			xDNA = 0;
			yDNA = 0;
			zDNA = 0;	
			playerCreatures.Clear();
			unlockedItemData = new UnlockedItemsData();

			if(Debug.isDebugBuild)
				Debug.Log("SAVE FOUND... DELETING!");

			UnifiedIO.Directory.Delete( "Player" );

			// Waits a frame at a time until the folder is gone before loading the intro scene.
			while ( UnifiedIO.Directory.Exists( "Player" ) )
			{
				yield return null;
			}

			completedTutorial = false;
			completedCustomisingTutorial = false;
			completedRandomCreatureTutorial = false;
			completedAfterTutorialTalk = false;
			inClub = false;

			CBLManager cblManager = transform.parent.GetComponent<CBLManager>();

			SceneManager.LoadScene(cblManager.sceneDatabase.gameIntro);
		}
	}


	/// <summary>
	/// Adds one entry per battle arena with arenaID equal to its index, and unlocks the first. This
	/// expects arenaData to start empty and at least one arena to exist.
	/// </summary>
	void ConfigureArenaRatingsData()
	{
		if(_cblManager == null)
		{
			_cblManager = transform.parent.GetComponent<CBLManager>();
		}

		for(int i = 0; i<_cblManager.sceneDatabase.battleArenas.Length; i++)
		{
			ArenaData _newArena = new ArenaData();
			arenaData.Add(_newArena);
			arenaData[i].arenaID = i;
		}

		arenaData[0].unlocked = true;
	}

	public void UpdateXdna(int dnaChange)
	{
		// Totals move with the current amount, so a negative change lowers both.
		totalXDNA += dnaChange;
		xDNA = (xDNA + dnaChange);
		if(onUpdateDna != null)
		{
			onUpdateDna();
		}
	}

	public void UpdateYdna(int dnaChange)
	{
		totalYDNA += dnaChange;
		yDNA = (yDNA + dnaChange);
		if(onUpdateDna != null)
		{
			onUpdateDna();
		}
	}

	public void UpdateZdna(int dnaChange)
	{
		totalZDNA += dnaChange;
		zDNA = (zDNA + dnaChange);
		if(onUpdateDna != null)
		{
			onUpdateDna();
		}
	}

	public void UpdateLanguage(Language newLanguage)
	{
		language = newLanguage;
		if(onLanguageChange != null)
		{
			onLanguageChange();
		}
		// The new language is saved at once, after listeners have been notified.
		EncryptedXmlSave();
	}

}
