/*
 * Fills the super cup standings screen each time it is enabled. It shows the group tables of the
 * current super cup, then the knockout rounds reached so far, and selects the matching stage tab
 * and scroll view. Knockout entries are team indices into the cup's opponents, except the value
 * 40, which shows the player's team name. The Show methods assume the UI lists hold at least as
 * many entries as the data they display.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SupercupTables : MonoBehaviour
{
    public GameObject scrollviewGroups;
    public GameObject scrollviewEliminatories;
    public CareerManager careerManager;

    /// <summary>
    /// Cached on each enable and read by every knockout Show method, so those methods must run
    /// after OnEnable has fetched it.
    /// </summary>
    private SuperCupInfo superCupInfo;

    public Text superCupText;
    public Text division;

    public List<GameObject> groupObjects;
    public List<GameObject> stageObjects;

    public List<SuperCupGroup> groups;
    public List<Text> last16Texts;
    public List<Text> quarterfinalsTexts;
    public List<Text> semisTexts;
    public List<Text> finalTexts;

    private void OnEnable()
    {
        superCupInfo = careerManager.GetCurrentSuperCup().GetSuperCupInfo();

        superCupText.text = "Super Cup";
        division.text = "Division: " + careerManager.GetDivision().ToString();

        ShowGroups();
        ShowEliminatories();
    }

    #region SHOW CUP INFO
    private void ShowGroups()
    {
        // Rows are groups and columns are the teams in each group, so allPoints[i][a] fills row a
        // of group i. Played is won plus lost, so 3 wins and 2 losses show 5.
        SuperCupTeam[][] allPoints = careerManager.GetCurrentSuperCup().GetGroupTables();

        for (int i = 0; i < allPoints.Length; i++)
        {
            for (int a = 0; a < allPoints[i].Length; a++)
            {
                groups[i].teams[a].text = allPoints[i][a].name;
                groups[i].points[a].text = allPoints[i][a].points.ToString();
                groups[i].played[a].text = (allPoints[i][a].wonMatches + allPoints[i][a].lostMatches).ToString();
                groups[i].won[a].text = allPoints[i][a].wonMatches.ToString();
                groups[i].lost[a].text = allPoints[i][a].lostMatches.ToString();
            }
        }
    }
    private void ShowEliminatories()
    {
        // Shows every round up to the current stage and hides every later round. At QuarterFinals,
        // for example, the last 16 and quarterfinal names appear while the semis and final stay
        // hidden. Stage tabs are numbered from 0 for groups to 4 for the final.
        switch (superCupInfo.currentStage)
        {
            // Only the group stage opens the groups scroll view, with the first group's tab
            // selected. Every knockout stage switches to the eliminatories view.
            case CupStage.Group:
                HideLast16();
                HideQuartefinals();
                HideSemifinals();
                HideFinals();

                //select group 1
                OnClickStage(0);
                OnClickGroup(0);

                scrollviewGroups.SetActive(true);
                scrollviewEliminatories.SetActive(false);

                break;
            case CupStage.Last16:
                ShowLast16();
                HideQuartefinals();
                HideSemifinals();
                HideFinals();

                //select last16
                OnClickStage(1);

                scrollviewGroups.SetActive(false);
                scrollviewEliminatories.SetActive(true);

                break;
            case CupStage.QuarterFinals:
                ShowLast16();
                ShowQuartefinals();
                HideSemifinals();
                HideFinals();

                //select quarterfinals
                OnClickStage(2);

                scrollviewGroups.SetActive(false);
                scrollviewEliminatories.SetActive(true);

                break;
            case CupStage.Semis:
                ShowLast16();
                ShowQuartefinals();
                ShowSemifinals();
                HideFinals();

                //select semifinals
                OnClickStage(3);

                scrollviewGroups.SetActive(false);
                scrollviewEliminatories.SetActive(true);

                break;
            case CupStage.Final:
                ShowLast16();
                ShowQuartefinals();
                ShowSemifinals();
                ShowFinal();

                //select final 
                OnClickStage(4);

                scrollviewGroups.SetActive(false);
                scrollviewEliminatories.SetActive(true);

                break;
        }
    }
    /// <summary>
    /// Hides every last 16 label, however many entries the data holds.
    /// </summary>
    private void HideLast16()
    {
        for (int i = 0; i < last16Texts.Count; i++)
        {
            last16Texts[i].gameObject.SetActive(false);
        }
    }
    private void ShowLast16()
    {
        // The loop length comes from the data, so only as many labels are shown as there are
        // entries. Labels beyond that keep their previous visibility.
        for (int i = 0; i < superCupInfo.last16.Count; i++)
        {
            last16Texts[i].gameObject.SetActive(true);

            // 40 marks the player's team; any other value is an index into opponents.
            if (superCupInfo.last16[i] == 40)
                last16Texts[i].text = superCupInfo.playerTeam.name;
            else
                last16Texts[i].text = superCupInfo.opponents[superCupInfo.last16[i]].name;
        }
    }

    private void ShowQuartefinals()
    {
        for (int i = 0; i < superCupInfo.quarterfinals.Count; i++)
        {
            quarterfinalsTexts[i].gameObject.SetActive(true);

            if (i == 0 && superCupInfo.quarterfinals[i] == 40)
                quarterfinalsTexts[i].text = superCupInfo.playerTeam.name;
            else
                quarterfinalsTexts[i].text = superCupInfo.opponents[superCupInfo.quarterfinals[i]].name;
        }
    }
    private void HideQuartefinals()
    {
        for (int i = 0; i < quarterfinalsTexts.Count; i++)
        {
            quarterfinalsTexts[i].gameObject.SetActive(false);
        }
    }

    private void ShowSemifinals()
    {
        for (int i = 0; i < superCupInfo.semifinals.Count; i++)
        {
            semisTexts[i].gameObject.SetActive(true);

            if (i == 0 && superCupInfo.semifinals[i] == 40)
                semisTexts[i].text = superCupInfo.playerTeam.name;
            else
                semisTexts[i].text = superCupInfo.opponents[superCupInfo.semifinals[i]].name;
        }
    }
    private void HideSemifinals()
    {
        for (int i = 0; i < semisTexts.Count; i++)
        {
            semisTexts[i].gameObject.SetActive(false);
        }
    }

    private void ShowFinal()
    {
        for (int i = 0; i < superCupInfo.finals.Count; i++)
        {
            finalTexts[i].gameObject.SetActive(true);

            if (i == 0 && superCupInfo.finals[i] == 40)
                finalTexts[i].text = superCupInfo.playerTeam.name;
            else
                finalTexts[i].text = superCupInfo.opponents[superCupInfo.finals[i]].name;
        }
    }
    private void HideFinals()
    {
        for (int i = 0; i < finalTexts.Count; i++)
        {
            finalTexts[i].gameObject.SetActive(false);
        }
    }
    #endregion

    #region CHANGE STAGE OR GROUP
    /// <summary>
    /// Activates only the group object at the given index and deactivates the rest. An index
    /// outside the list hides every group.
    /// </summary>
    public void OnClickGroup(int _group)
    {
        for (int i = 0; i < groupObjects.Count; i++)
        {
            if (i == _group)
                groupObjects[i].SetActive(true);
            else
                groupObjects[i].SetActive(false);
        }
    }
    /// <summary>
    /// Uses the same single-selection toggle as OnClickGroup over the stage objects, and
    /// ShowEliminatories also calls it to select the current stage.
    /// </summary>
    public void OnClickStage(int _stage)
    {
        for (int i = 0; i < stageObjects.Count; i++)
        {
            if (i == _stage)
                stageObjects[i].SetActive(true);
            else
                stageObjects[i].SetActive(false);
        }
    }
    #endregion
}
