/*
 * Same two-step naming dialog as the creature naming panel, except that the confirmed text becomes
 * the player's career team name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_Name_Career_Team : UI_Panel
{
    public InputField inputField;
    public UI_Window nameCreatureWindow;
    public UI_Window confirmNameWindow;
    public Text confirmNameText;
    public Image dim;
    public CareerManager careeerManager;

    public void InputFinished()
    {
        if (inputField.text != string.Empty)
        {
            confirmNameText.text = inputField.text;
            nameCreatureWindow.IsEnabled = false;
            confirmNameWindow.IsEnabled = true;
            dim.enabled = true;
        }
    }

    public void StartedEditing()
    {
        // Lifts the entry window to y 475 while editing; ConfirmName moves it back to y -475.
        if (nameCreatureWindow.GetComponent<RectTransform>().localPosition.y != 475f)
        {
            nameCreatureWindow.GetComponent<RectTransform>().localPosition = new Vector2(0f, 475f);
        }
    }

    public void EditName()
    {
        inputField.text = string.Empty;
        confirmNameWindow.IsEnabled = false;
        nameCreatureWindow.IsEnabled = true;
        dim.enabled = false;
    }


    public void ConfirmName()
    {
        IsEnabled = false;
        // The team name is passed to the career manager before the first season starts. In
        // between, the dialog is reset to its entry state with the text cleared.
        careeerManager.SetPlayerTeamName(inputField.text);
        dim.enabled = false;
        inputField.text = string.Empty;
        confirmNameWindow.IsEnabled = false;
        nameCreatureWindow.IsEnabled = true;
        nameCreatureWindow.GetComponent<RectTransform>().localPosition = new Vector2(0f, -475f);
        careeerManager.StartFirstSeason();

    }
}
