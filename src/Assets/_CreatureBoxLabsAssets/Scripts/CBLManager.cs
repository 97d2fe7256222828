/*
 * Holds the game's shared state and services: player data, match settings handed from the lab to
 * battle scenes, the item, skill, scene and purchase databases, and audio and other service
 * components. Awake spawns the FPS counter prefab, caches the data-table components from the
 * Google2u database object, and keeps the object alive across scene loads when it is a root
 * object. Other scripts find it with FindObjectOfType and read its fields directly.
 * StartPerformanceTest and FinishPerformanceTest form a pair: the second turns the average frame
 * rate measured since the first into a graphics quality level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using CodeStage.AdvancedFPSCounter;
using Google2u;

public class CBLManager : MonoBehaviour
{
    public PlayerInfo playerInfo;       // stores all players data that requires saving etc... 
    /// <summary>
    /// BattleController copies its MatchInfo into this object before an arena loads, and the data
    /// survives the scene change along with this object.
    /// </summary>
    public MatchInfo matchInfo;         // stores all match information in one place to be passed between scenes
    public AttachmentDatabase attachmentDatabase;
    public SkillDatabase skillDatabase;
    public SceneDatabase sceneDatabase;
    public CBL_PurchaseDatabase purchaseDatabase;

    // audio
    public GameObject audioManager;
    public AudioController audioController;
    // ads
    public VideoAds adManager;

    public CustomEveryplay customEveryplay;

    public GameObject advancedFPScounter;
    public GameObject google2uDatabase;

    public Trans_MainUI transMainUI;
    public Trans_Shapes transShapes;
    public Trans_Attachments transAttachments;
    public Trans_Skills transSkills;
    public Trans_Tutorial transTutorial;
    public Trans_BattleUI transBattleUI;
    public Trans_ToolTip transToolTip;
    public Trans_TutorialCust transTutorialCust;
    public Attachment_StatBoosts attachmentStatBoosts;
    public Name_Generation nameGeneration;

    // safe way to work out whether or not we are returning to the parent or child function. 
    public bool returningFromArena = false;
    public bool returningToSpendXdna = false;
    public bool returningToSpendYdna = false;
    public bool returningToSpendZdna = false;
    public bool returningFromFirstBattle = false;

    public bool debugMode;

    public string buildNumber;

    void Awake()
    {
        Instantiate(advancedFPScounter);

        transMainUI = google2uDatabase.GetComponent<Google2u.Trans_MainUI>();
        transShapes = google2uDatabase.GetComponent<Google2u.Trans_Shapes>();
        transAttachments = google2uDatabase.GetComponent<Google2u.Trans_Attachments>();
        transSkills = google2uDatabase.GetComponent<Google2u.Trans_Skills>();
        transTutorial = google2uDatabase.GetComponent<Google2u.Trans_Tutorial>();
        transBattleUI = google2uDatabase.GetComponent<Google2u.Trans_BattleUI>();
        transToolTip = google2uDatabase.GetComponent<Google2u.Trans_ToolTip>();
        transTutorialCust = google2uDatabase.GetComponent<Google2u.Trans_TutorialCust>();
        attachmentStatBoosts = google2uDatabase.GetComponent<Google2u.Attachment_StatBoosts>();
        nameGeneration = google2uDatabase.GetComponent<Google2u.Name_Generation>();

        // DontDestroyOnLoad only applies to root GameObjects, hence the check; as a child, this
        // object is destroyed along with its scene.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void OnClickDebug()
    {
        debugMode = true;
        AFPSCounter.Instance.OperationMode = OperationMode.Normal;
    }

    /// <summary>
    /// Call this at the start of the measured period; FinishPerformanceTest reads the average
    /// gathered since this reset.
    /// </summary>
    public void StartPerformanceTest()
    {
        AFPSCounter.Instance.fpsCounter.ResetAverage();
    }

    public void FinishPerformanceTest()
    {
        float av = AFPSCounter.Instance.fpsCounter.LastAverageValue;

        if (Debug.isDebugBuild)
        {
            Debug.Log("Average FPS " + av + " changing settings...");
        }

        // Average FPS maps to a quality tier: 45 gives quality 3, 35 turns on battery saving and
        // gives quality 2, and anything above 50 gives quality 4, with auto-recording also
        // switched on above 54 when Everyplay is available.
        if (av > 54)
        {
            GraphicsQuality.ChangeGraphicsQuality(4);

            if (customEveryplay.everyplayAvailable)
            {
                playerInfo.optionsData.autoRecordEveryplayBattles = true;
            }
        }
        else if (av > 50)
        {
            GraphicsQuality.ChangeGraphicsQuality(4);
        }
        else if (av > 40)
        {
            GraphicsQuality.ChangeGraphicsQuality(3);
        }
        else if (av > 30)
        {
            GraphicsQuality.SetBatterySavingMode(true);
            GraphicsQuality.ChangeGraphicsQuality(2);
        }
        else if (av > 20)
        {
            GraphicsQuality.SetBatterySavingMode(true);
            GraphicsQuality.ChangeGraphicsQuality(1);
        }
        else
        {
            GraphicsQuality.SetBatterySavingMode(true);
            GraphicsQuality.ChangeGraphicsQuality(0);
        }
    }

    public void UnloadUnusedAssets()
    {
        // Frees loaded assets that are no longer referenced by the scene.
        Resources.UnloadUnusedAssets();
    }
}
