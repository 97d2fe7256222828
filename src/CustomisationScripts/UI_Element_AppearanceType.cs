using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Appearance category entry. Selecting it switches the lab camera and panel unless the tutorial
/// owns this element.
/// </summary>
public class UI_Element_AppearanceType : UI_Element
{
    public string cameraState;
    public UI_Panel onSelectedPanel;
    public MainLabController_v2 mainLabContoller;
    public UI_Panel_Appearance appearancePanel;
    public AttachmentType attachmentType;

    public CustomisationRotationCamera customisationRotationCamera;


    protected override void Selected()
    {
        // The base call plays the selection sound before any switching.
        base.Selected();

        // The normal path runs only for elements that are neither greyed out nor the tutorial
        // focus; otherwise only the sound plays.
        if (disabled == false && focusOfTutorial == false)
        {
            //when we switch to the rotation panel align the rotation camera with the meldies current rotation
            //so there aren't any jumps in the rotations view when the camera is in position

            //only realign if we're entering the rotation view from looking at a different panel
            //because after those other panels we don't want to realignment because it'll jerk the rotation view
            onSelectedPanel.AlignRotationCamera = true;

            appearancePanel.SetTweakValues(attachmentType);

            appearancePanel.lastAppearancePanelViewed = onSelectedPanel;

            mainLabContoller.ReceiveNextCamera(cameraState);
            mainLabContoller.ReceiveNextPanel(onSelectedPanel);

            //custom event invoke
            TrackActivity.Track("Menu_Entered", "menu", cameraState);
        }

        // Tutorial-focus elements act only at scroll positions 0, 3, 6 and 10; at other positions
        // only the sound plays.
        if (focusOfTutorial == true)
        {
            if (scrollViewNumber == 0)
            {
                //on first guide tutorial step, take us back to the start of the appearance type
                appearancePanel.SetTweakValues(attachmentType);
                appearancePanel.lastAppearancePanelViewed = onSelectedPanel;

                mainLabContoller.customisationTutorial.NextPanel(0.0f); 
            }

            if (scrollViewNumber == 3)
            {
                //skip to the mouth tweaker options
                appearancePanel.SetTweakValues(attachmentType);
                appearancePanel.lastAppearancePanelViewed = onSelectedPanel;
                mainLabContoller.customisationTutorial.SkipToMouthSection();
            }

            if (scrollViewNumber == 6)
            {
                //skip to the arms tweaker options           
                appearancePanel.SetTweakValues(attachmentType);
                appearancePanel.lastAppearancePanelViewed = onSelectedPanel;
                mainLabContoller.customisationTutorial.SkipToArmsSection();
            }

            // Repeats the normal path's camera and panel switch, then advances the randomisation
            // tutorial rather than the customisation one.
            if (scrollViewNumber == 10)
            {
                //when we switch to the rotation panel align the rotation camera with the meldies current rotation
                //so there aren't any jumps in the rotations view when the camera is in position

                //only realign if we're entering the rotation view from looking at a different panel
                //because after those other panels we don't want to realignment because it'll jerk the rotation view
                onSelectedPanel.AlignRotationCamera = true;

                appearancePanel.SetTweakValues(attachmentType);

                appearancePanel.lastAppearancePanelViewed = onSelectedPanel;

                mainLabContoller.ReceiveNextCamera(cameraState);
                mainLabContoller.ReceiveNextPanel(onSelectedPanel);

                mainLabContoller.randomisationTutorial.NextPanel(0.5f);
            }
        }
        

    }
}
