/*
 * Shows one in-game toast banner. StartToast copies the colour, icon and text from the toast's
 * preset into the UI, marks the toast in use and plays a slide-in state chosen by whose toast it
 * is. EndToast fires the animator's exit trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayToast : MonoBehaviour
{

   
    // PUBLIC
    public ToastInfo toastInfo;
    public Animator toastAnimator;

    // PRIVATE
    int _endToast;
    int _playerToastInHash;
    int _opponentToastInHash;

    //COSMETIC
    public Image backgroundImage;
    public Image toastIconHolder;
    public Text toastTextHolder;
    

    /*
     * STARTUP
     */
    void Awake ()
    {
        // The state and trigger names are hashed once here, so later Play and SetTrigger calls do
        // not hash strings on every toast.
        _endToast = Animator.StringToHash("EndToast");
        _playerToastInHash = Animator.StringToHash("PlayerToastSlideIn");
        _opponentToastInHash = Animator.StringToHash("OpponentToastSlideIn");
    }

    /*
     * START
     */
    public void StartToast(ToastInfo incomingToastInfo)
    {

        // A toast without a preset is ignored entirely: nothing is saved, shown or flagged.
        if (incomingToastInfo.toastPreset != null)
        {
            //SAVE
            toastInfo = incomingToastInfo;

            // COSMETIC
            backgroundImage.color = toastInfo.toastPreset.toastColor;
            toastIconHolder.sprite = toastInfo.toastPreset.toastSprite;          
            toastTextHolder.text = toastInfo.toastPreset.toastText;

            // GAMEPLAY
            toastInfo.inUse = true;

            //ANIMATE
            if (toastInfo.playerToast)
            {
                toastAnimator.Play(_playerToastInHash);
            }
            else
            {
                toastAnimator.Play(_opponentToastInHash);
            }
        }
    }




    /*
     * END
     */
    public void EndToast()
    {
        // A trigger is used rather than Play, so the transitions in the animator controller decide
        // how the current state is left.
        toastAnimator.SetTrigger(_endToast);      
    }
}
