/*
 * Fills the league table view whenever it is enabled. It has the current league re-sort its
 * standings, then writes each team's name, points, played, won and lost counts into the row texts
 * and colours the rows. Rows alternate between two default colours, and then some top and bottom
 * rows are recoloured according to the career division.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeagueTable : MonoBehaviour
{
    public CareerManager careerManager;

    /// <summary>
    /// Each row array needs at least as many entries as the table has teams: ten, with the league's
    /// nine opponents.
    /// </summary>
    public Text[] teamNames;
    public Text[] teamPoints;
    public Text[] playedBattles;
    public Text[] wonBattles;
    public Text[] lostBattles;
    public Text tournamentName;
    public Text division;

    public List<Image> backgroundImages;

    public Color leagueWinner;
    public Color superCupQualification;
    public Color relegation;
    public Color defaultColor1;
    public Color defaultColor2;

    void OnEnable()
    {
        LeagueManager manager = careerManager.GetCurrentLeague();

        tournamentName.text = "League Table";
        division.text = "Division: " + careerManager.GetDivision();

        // Must run before GetTable, which returns null until the first update.
        manager.UpdateTable();

        LeagueTeam[] table = manager.GetTable();

        //Set the colours of the league table and fill the text boxes

        for (int i = 0; i < table.Length; i++)
        {
            teamNames[i].text = table[i].name;
            teamPoints[i].text = table[i].points.ToString();
            // The played count is derived as wins plus losses.
            playedBattles[i].text = (table[i].wonMatches + table[i].lostMatches).ToString();
            wonBattles[i].text = table[i].wonMatches.ToString();
            lostBattles[i].text = table[i].lostMatches.ToString();

            if (i % 2 == 0)
            {
                backgroundImages[i].color = defaultColor1;
            }
            else
            {
                backgroundImages[i].color = defaultColor2;
            }
        }

        // Rows are in rank order, so index 0 is first place. The highlighted bands depend on the
        // division, and any division other than 1 to 3 keeps only the alternating colours. Indexes
        // up to 9 require ten background images.
        switch (careerManager.GetDivision())
        {
            case 3:
                backgroundImages[0].color = leagueWinner;
                backgroundImages[1].color = leagueWinner;
                backgroundImages[2].color = leagueWinner;
                backgroundImages[3].color = superCupQualification;
                break;
            case 2:
                backgroundImages[0].color = leagueWinner;
                backgroundImages[1].color = leagueWinner;
                backgroundImages[2].color = superCupQualification;
                backgroundImages[3].color = superCupQualification;
                backgroundImages[7].color = relegation;
                backgroundImages[8].color = relegation;
                backgroundImages[9].color = relegation;
                break;
            case 1:
                backgroundImages[0].color = leagueWinner;
                backgroundImages[1].color = superCupQualification;
                backgroundImages[2].color = superCupQualification;
                backgroundImages[3].color = superCupQualification;
                backgroundImages[8].color = relegation;
                backgroundImages[9].color = relegation;
                break;
        }
    }
}
