/*
 * Drives one skill button's look and sound through a small state cycle: SetReady and Deselected
 * make it clickable with a full radial fill, CoolingDown locks it, Selected tints it, and
 * SetToCountdownMode switches to a horizontal fill. Clicks are forwarded to guiController only
 * while a round is in progress. Silence and Unsilence swap the visible images without touching the
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    public Color coolingDownColour;
    public Color selectedColour;
    public Color countdownModeColor;
    public Color readyColour;
    public SkillButtonState skillButtonState;

    public int skillNum;

    public GUIController guiController;
    public MatchController matchController;
    public Button skillButtonButton;
    public Image skillButtonImage;
    public Image skillButtonBackground;

    //outer rings animators
    public Image skillButtonOuterRing;
    public Animator skillButtonOuterRingAnimator;
    /// <summary>
    /// Animator state hashes, computed once in Awake so SetReady and CoolingDown can call Play
    /// without string lookups.
    /// </summary>
    private int _unavailableHash;
    private int _pulseHash;

    //for silencing
    public Image silencedImage;

    //audio
    public AudioController audioController;
    

    void Awake()
    {
        _unavailableHash = Animator.StringToHash("Unavailable");
        _pulseHash = Animator.StringToHash("Pulse");
    }

    public void OnClickSkillButton()
    {
        if (matchController.matchState == MatchState.RoundInProgress)
        {
            guiController.SkillButtonPressed(skillNum);
        }

        // The click sound plays even when the round is not in progress and nothing is forwarded.
        audioController.PlayButtonDoublePositive();
    }


    public void SetReady()
    {
        skillButtonOuterRingAnimator.Play(_pulseHash);

        skillButtonState = SkillButtonState.Ready;
        skillButtonImage.fillAmount = 1.0f;
        SetToRadialMode();
        skillButtonButton.interactable = true;
        skillButtonImage.color = readyColour;

        // Pitch rises 0.1 per skill slot, from 0.8 for skill 1 to 1.1 for skill 4; any other
        // skillNum plays no sound.
        switch (skillNum)
        {
            case 1:
                audioController.PlayCooldownComplete(0.8f);
                break;
            case 2:
                audioController.PlayCooldownComplete(0.9f);
                break;
            case 3:
                audioController.PlayCooldownComplete(1.0f);
                break;
            case 4:
                audioController.PlayCooldownComplete(1.1f);
                break;
        }
    }

    /// <summary>
    /// Leaves fillAmount untouched, unlike SetReady, which resets it to 1.
    /// </summary>
    public void CoolingDown()
    {
        skillButtonOuterRingAnimator.Play(_unavailableHash);

        skillButtonState = SkillButtonState.CoolingDown;
        SetToRadialMode();
        skillButtonButton.interactable = false;
        skillButtonImage.color = coolingDownColour;
    }

    public void Selected()
    {
        skillButtonState = SkillButtonState.Selected;
        skillButtonImage.color = selectedColour;

        audioController.PlayButtonPositive();
    }

    /// <summary>
    /// Returns to the same look as SetReady but without the pulse animation or cooldown sound,
    /// playing the negative button sound instead.
    /// </summary>
    public void Deselected()
    {
        skillButtonState = SkillButtonState.Ready;
        skillButtonImage.fillAmount = 1.0f;
        SetToRadialMode();
        skillButtonButton.interactable = true;
        skillButtonImage.color = readyColour;

        audioController.PlayButtonNegative();
    }


    public void Silence()
    {
        skillButtonOuterRing.enabled = false;
        silencedImage.enabled = true;
        skillButtonImage.enabled = false;
    }

    public void Unsilence()
    {
        skillButtonOuterRing.enabled = true;
        silencedImage.enabled = false;
        skillButtonImage.enabled = true;
    }


    /// <summary>
    /// fillOrigin 2 with Radial360 is Image.Origin360.Top, so the fill sweeps from the top.
    /// </summary>
    private void SetToRadialMode()
    {
        skillButtonImage.fillMethod = Image.FillMethod.Radial360;
        skillButtonImage.fillOrigin = 2;
    }

    public void SetToCountdownMode()
    {
        skillButtonState = SkillButtonState.CountdownMode;
        skillButtonImage.color = countdownModeColor;
        skillButtonImage.fillMethod = Image.FillMethod.Horizontal;
        skillButtonImage.fillOrigin = 0;
        skillButtonImage.fillAmount = 1.0f;
    }
}
