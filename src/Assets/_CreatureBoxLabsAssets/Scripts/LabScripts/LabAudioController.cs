/*
 * Forwards UI events to the assigned AudioController's positive, negative and double-positive
 * button sounds.
 */
using UnityEngine;

public class LabAudioController : MonoBehaviour
{
    public AudioController audioController;

    public void PlayClickPositive()
    {
        audioController.PlayButtonPositive();
    }

    public void PlayClickNegative()
    {
        audioController.PlayButtonNegative();
    }

	public void PlayClickDoublePositive()
	{
		audioController.PlayButtonDoublePositive();
	}
}
