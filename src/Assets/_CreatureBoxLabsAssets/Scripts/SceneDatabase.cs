using UnityEngine;
using UnityEngine.SceneManagement;

// The scenes the game loads by name, and its battle arenas
public class SceneDatabase : MonoBehaviour
{
    public string gameIntro = "GameIntro";
    public string lab = "Lab New UI V7 - Career Mode";
    public string tutorial = "Lab_Tutorial";
    public string feedback = "FeedbackScene";
    public string beta = "BetaScene";

    // arena IDs index these (ArenaData.arenaID, MatchInfo.arenaToLoad), in ArenaController.ArenaType order
    public string[] battleArenas = { "Arena_Lab", "Arena_Animal", "Arena_Avian", "Arena_Botanical", "Arena_Electro", "Arena_Hydro", "Arena_Ice", "Arena_Magma", "Arena_Rock" };
    public string[] battleArenasNames = { "Lab", "Animal", "Avian", "Botanical", "Electro", "Hydro", "Ice", "Magma", "Rock" };
    public string[] battleArenasImagesPath = { "ArenaImages/Arena_Lab", "ArenaImages/Arena_Animal", "ArenaImages/Arena_Avian", "ArenaImages/Arena_Botanical", "ArenaImages/Arena_Electro", "ArenaImages/Arena_Hydro", "ArenaImages/Arena_Ice", "ArenaImages/Arena_Magma", "ArenaImages/Arena_Rock" };

    // each element's arenas, for its cup's last 16, quarter-finals and semis (the final replays the first)
    public int[] labArenas = { 0, 0, 0 };
    public int[] animalArenas = { 1, 1, 1 };
    public int[] avianArenas = { 2, 2, 2 };
    public int[] botanicalArenas = { 3, 3, 3 };
    public int[] electroArenas = { 4, 4, 4 };
    public int[] hydroArenas = { 5, 5, 5 };
    public int[] iceArenas = { 6, 6, 6 };
    public int[] magmaArenas = { 7, 7, 7 };
    public int[] rockArenas = { 8, 8, 8 };

    // the intro's UI (kept across the load into the tutorial) goes once the tutorial starts
    public void DestroyIntroUI()
    {
        GameIntro gameIntro = FindObjectOfType<GameIntro>();
        if (gameIntro != null)
        {
            Destroy(gameIntro.gameObject);
        }
    }

    public void LoadBetaScene()
    {
        SceneManager.LoadScene(beta);
    }

    public void LoadFeedbackScene()
    {
        SceneManager.LoadScene(feedback);
    }
}
