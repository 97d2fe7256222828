using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_EditCreature : UI_Panel
{
    public UI_Panel notEnoughSkillsPanel;
    public UI_Panel readyToNameCreaturePanel;
    public UI_Panel nameCreaturePanel;
    public GameObject shareButton;

    /// <summary>
    /// Updated logic that triggers only when a new panel is enabled.
    /// </summary>
    public override bool IsEnabled { get { return base.IsEnabled; }
        set
        {
            base.IsEnabled = value;

            // Tests the field set by the base setter just above rather than value. Each enable
            // tracks the menu visit and shows the share button.
            if (_isEnabled == true)
            {
                TrackActivity.Track("Menu_Entered", "menu", "editCreature");
                this.AlignRotationCamera = true;

                shareButton.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Upon back button press, trigger Name Creature panel if no name is set.
    /// </summary>
    public void OnClickBackEditCreature()
    {
        // Trigger ReadyToName instead of main lab menu!
        if (mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].creatureName == string.Empty)
        {
            // Only a name equal to string.Empty leads to naming. A null name takes the overview
            // branch.
            mainLabController.ReceiveNextPanel(readyToNameCreaturePanel);
        }
        else
        {
            // Trigger main lab menu!
            mainLabController.ReceiveNextCamera("Customiser");
            mainLabController.ReceiveNextPanel(mainLabController.creatureOverviewPanel);
        }
    }

    /// <summary>
    /// If the player is ready to name their creature, trigger the name creature panel.
    /// </summary>
    /// <param name="ready">Bool.</param>
    public void OnClickReadyToNameButton(bool ready)
    {
        // If the player is "Yes!", go to the namecreature panel.
        if (ready == true)
        {
            mainLabController.ReceiveNextPanel(nameCreaturePanel);
        }
        // Else, go back to the editcreature panel.
        else
        {
            // Declining naming leaves the same way as a named creature, with the Customiser
            // camera.
            mainLabController.ReceiveNextCamera("Customiser");
            mainLabController.ReceiveNextPanel(mainLabController.creatureOverviewPanel);
        }
    }
}
