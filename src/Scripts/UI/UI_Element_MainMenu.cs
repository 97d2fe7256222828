/// <summary>
/// A main menu entry whose selection moves the lab to its camera state and to a follow-up panel.
/// The route depends on the entry's position in the scroll view. Locked or disabled entries do
/// nothing. Each position has its own tutorial rule: some advance or skip a tutorial, others are
/// blocked while the customisation tutorial runs. A separate button handler goes straight to the
/// quick battle customiser camera and the creature overview panel.
/// </summary>
public class UI_Element_MainMenu : UI_Element
{
    public string cameraState;
    public UI_Panel onSelectedPanel;
    public UI_Panel creatureOverviewPanel;
    public UI_Panel creatureSkillsNotEquippedPanel;
    public MainLabController_v2 mainLabController;
    public UI_ScrollView_Customiser scrollViewCustomiser;
    protected override void Selected()
    {
        if (!this.locked && !this.disabled)
        {
            base.Selected();
            // scrollViewNumber picks the behaviour: positions 0 and 1 always move on, 2 opens the
            // overview for the current creature, and 3 and above wait until the customisation
            // tutorial is over.
            switch (this.scrollViewNumber)
            {
                case 0:
                    // Selecting position 0 during the customisation tutorial jumps the tutorial to
                    // its quick battle section before moving on.
                    if (this.mainLabController.customisationTutorial.tutorialInProgress)
                    {
                        this.mainLabController.customisationTutorial.SkipToQuickBattleSection();
                    }
                    this.mainLabController.PlayNextCamera(this.cameraState);
                    this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
                    break;
                case 1:
                    if (this.mainLabController.randomisationTutorial.tutorialInProgress)
                    {
                        this.mainLabController.randomisationTutorial.NextPanel(0.5f);
                    }
                    this.mainLabController.PlayNextCamera(this.cameraState);
                    this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
                    break;
                case 2:
                    if (!this.mainLabController.customisationTutorial.tutorialInProgress)
                    {
                        // The customiser is pointed at the player's current creature before the
                        // overview panel appears.
                        this.scrollViewCustomiser.ChangeElement(this.mainLabController.cblManager.playerInfo.currentCreatureID);
                        this.mainLabController.PlayNextCamera(this.cameraState);
                        this.mainLabController.ReceiveNextPanel(this.creatureOverviewPanel);
                    }
                    break;
                case 3:
                    if (!this.mainLabController.customisationTutorial.tutorialInProgress)
                    {
                        this.mainLabController.PlayNextCamera(this.cameraState);
                        this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
                    }
                    // The randomisation tutorial gets its own move-on step here, followed by
                    // NextPanel(0.5f).
                    if (this.mainLabController.randomisationTutorial.tutorialInProgress)
                    {
                        this.mainLabController.PlayNextCamera(this.cameraState);
                        this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
                        this.mainLabController.randomisationTutorial.NextPanel(0.5f);
                    }
                    break;
                default:
                    if (!this.mainLabController.customisationTutorial.tutorialInProgress)
                    {
                        this.mainLabController.PlayNextCamera(this.cameraState);
                        this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Unlike Selected, this handler ignores locked, disabled and tutorial state.
    /// </summary>
    public void OnClickCreatureSkillsNotEquippedButton()
    {
        this.mainLabController.PlayNextCamera("QM_Main_QuickBattle_Customiser");
        this.mainLabController.ReceiveNextPanel(this.creatureOverviewPanel);
    }
}
