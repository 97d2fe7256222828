/*
 * Shows the bracket of the current career cup whenever the object is enabled. It writes the cup
 * name and the career division into the header texts, fills the name texts of every round reached
 * so far, hides the texts of later rounds and opens the panel of the current round. Entries become
 * names by the cup data's convention: 20 is the player team, and any other value indexes the
 * opponents list. The four OnClick methods only switch between round panels and leave the texts as
 * they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupTable : MonoBehaviour {

    public CareerManager careerManager;
    /// <summary>
    /// Read again on every enable, so the view shows the cup as it stands at that moment.
    /// </summary>
    CupInfo _cupInfo;

    public UI_ScrollView scrollView;

    public Text cupName;
    public Text division;

    /// <summary>
    /// Each list needs at least as many Text entries as the matching round list, so last16Texts
    /// needs 16.
    /// </summary>
    public List<Text> last16Texts;
    public List<Text> quarterfinalsTexts;
    public List<Text> semisTexts;
    public List<Text> finalTexts;

    public GameObject last16;
    public GameObject quartefinals;
    public GameObject semifinals;
    public GameObject final;


    /// <summary>
    /// careerManager must already have a current cup. The OnClick call opens the panel for the
    /// current stage, and the Show and Hide calls make only rounds that have started display names.
    /// </summary>
    private void OnEnable()
    {
        _cupInfo = careerManager.GetCurrentCup().GetCupInfo();

        cupName.text = _cupInfo.name;
        division.text = "Division: " + careerManager.GetDivision().ToString();

        switch(_cupInfo.currentStage)
        {
            case CupStage.Last16:
                OnClickLast16();
                ShowLast16();
                HideQuartefinals();
                HideSemifinals();
                HideFinals();
                break;
            case CupStage.QuarterFinals:
                OnClickQuartefinals();
                ShowLast16();
                ShowQuartefinals();
                HideSemifinals();
                HideFinals();
                break;
            case CupStage.Semis:
                OnClickSemiFinals();
                ShowLast16();
                ShowQuartefinals();
                ShowSemifinals();
                HideFinals();
                break;
            case CupStage.Final:
                OnClickFinal();
                ShowLast16();
                ShowQuartefinals();
                ShowSemifinals();
                ShowFinal();

                break;
        }
    }

    void ShowLast16()
    {
        for (int i = 0; i < _cupInfo.last16.Count; i++)
        {
            // Every position is checked for the player marker here, though the first round places
            // it at index 0.
            if(_cupInfo.last16[i] == 20)
            {
                last16Texts[i].text = _cupInfo.playerTeam.name;
            }
            else
            {
                last16Texts[i].text = _cupInfo.opponents[_cupInfo.last16[i]].name;
            }
        }
    }

    void ShowQuartefinals()
    {
        for (int i = 0; i < _cupInfo.quarterfinals.Count; i++)
        {
            // Only as many texts are switched on as there are entries; any extra texts keep their
            // earlier active state.
            quarterfinalsTexts[i].gameObject.SetActive(true);

            // Only index 0 is checked, because later round lists put the player first while still
            // in. Once the player is out, index 0 holds an opponent index and goes to the else
            // branch.
            if (i == 0 && _cupInfo.quarterfinals[i] == 20)
            {
                quarterfinalsTexts[i].text = _cupInfo.playerTeam.name;
            }
            else
            {
               quarterfinalsTexts[i].text = _cupInfo.opponents[_cupInfo.quarterfinals[i]].name;
            }
        }
    }

    void HideQuartefinals()
    {
        for (int i = 0; i < quarterfinalsTexts.Count; i++)
        {
            quarterfinalsTexts[i].gameObject.SetActive(false);
        }
    }

    void ShowSemifinals()
    {
        for (int i = 0; i < _cupInfo.semifinals.Count; i++)
        {
            semisTexts[i].gameObject.SetActive(true);

            if (i == 0 && _cupInfo.semifinals[i] == 20)
            {
                semisTexts[i].text = _cupInfo.playerTeam.name;
            }
            else
            {
                semisTexts[i].text = _cupInfo.opponents[_cupInfo.semifinals[i]].name;
            }
        }
    }

    void HideSemifinals()
    {
        for (int i = 0; i < semisTexts.Count; i++)
        {
            semisTexts[i].gameObject.SetActive(false);
        }
    }

    void ShowFinal()
    {
        for (int i = 0; i < _cupInfo.finals.Count; i++)
        {
            finalTexts[i].gameObject.SetActive(true);

            if (i == 0 && _cupInfo.finals[i] == 20)
            {
                finalTexts[i].text = _cupInfo.playerTeam.name;
            }
            else
            {
                finalTexts[i].text = _cupInfo.opponents[_cupInfo.finals[i]].name;
            }
        }
    }

    void HideFinals()
    {
        for (int i = 0; i < finalTexts.Count; i++)
        {
            finalTexts[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After each of these four calls, exactly one round panel is active.
    /// </summary>
    public void OnClickLast16()
    {
        last16.SetActive(true);
        quartefinals.SetActive(false);
        semifinals.SetActive(false);
        final.SetActive(false);
    }

    public void OnClickQuartefinals()
    {
        last16.SetActive(false);
        quartefinals.SetActive(true);
        semifinals.SetActive(false);
        final.SetActive(false);
    }

    public void OnClickSemiFinals()
    {
        last16.SetActive(false);
        quartefinals.SetActive(false);
        semifinals.SetActive(true);
        final.SetActive(false);
    }

    public void OnClickFinal()
    {
        last16.SetActive(false);
        quartefinals.SetActive(false);
        semifinals.SetActive(false);
        final.SetActive(true);
    }
}
