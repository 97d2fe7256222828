/*
 * Two-step naming dialog for the current creature. Finishing input with non-empty text swaps the
 * entry window for a confirmation window with a dim overlay, and EditName swaps back with the text
 * cleared. ConfirmName writes the name, resets the dialog for its next use and flags the creature
 * scroll view for a rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_NameCreature : UI_Panel
{
    public InputField inputField;
    public UI_Window nameCreatureWindow;
    public UI_Window confirmNameWindow;
    public Text confirmNameText;
    public Image dim;

    public void InputFinished()
    {
        // Empty input is ignored, leaving the entry window open.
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
        // Moves the entry window to y 475 when editing starts; ConfirmName parks it back at y
        // -475.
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
        mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].creatureName = inputField.text;
        dim.enabled = false;
        inputField.text = string.Empty;
        confirmNameWindow.IsEnabled = false;
        nameCreatureWindow.IsEnabled = true;
        nameCreatureWindow.GetComponent<RectTransform>().localPosition = new Vector2(0f, -475f);
        mainLabController.scrollViewCustomiser.rebuildCreatureElements = true;

    }

}
