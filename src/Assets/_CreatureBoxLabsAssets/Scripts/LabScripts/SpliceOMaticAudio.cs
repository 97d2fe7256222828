/*
 * Forwards Splice-O-Matic machine events, such as door, platform, arm and needle moves, to sound
 * calls on the AudioController reached through mainLabController.cblManager, so that reference
 * must be assigned before any event fires. The arm, needle and shape-full events play the same
 * platform-down sound.
 */
using UnityEngine;

public class SpliceOMaticAudio : MonoBehaviour
{
    public MainLabController_v2 mainLabController;

    public void DoorOpen()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticDoorOpen();
    }

    public void DoorClose()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticDoorClose();
    }

    public void PlatformUp()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformUp();
    }

    public void PlatformDown()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformDown();
    }

    public void ArmUp()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformDown();
    }

    public void ArmDown()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformDown();
    }

    public void NeedleIn()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformDown();
    }

    public void NeedleOut()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformDown();
    }

    public void ShapeFull()
    {
        mainLabController.cblManager.audioController.PlaySpliceOMaticPlatformDown();
    }
}
