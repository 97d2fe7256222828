using UnityEngine;
using UnityEngine.UI;

//the parts of a career day's window: who plays whom, where, or a rest day
[System.Serializable]
public class DayOverviewWindow
{
    /// <summary>
    /// Serializable so Unity lets these references be set in the Inspector.
    /// </summary>
    public GameObject window;
    public Image arenaImage;
    public Text arenaName;
    public Text homeAway;
    public Text playerTeam;
    public Text vsText;
    public Text opponentName;
    public GameObject restImage;
}
