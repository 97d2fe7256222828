/*
 * Base panel whose IsEnabled property shows or hides its GameObject. Enabling also switches the
 * lab camera to rotation mode when AlignRotationCamera was set, then clears that flag so it
 * applies once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel : MonoBehaviour {

    public Canvas canvas;
    public MainLabController_v2 mainLabController;

    public Text panelTitleText;

    public bool introAnimation;
    public bool exitAnimation;

    protected bool _alignRotationCamera;

	public UI_ScrollView[] scrollViews;

	public bool AlignRotationCamera
	{
		get { return _alignRotationCamera; }
		set { _alignRotationCamera = value; }
	}

    protected bool _isEnabled;

    public virtual bool IsEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;

            if (_isEnabled)
            {
                gameObject.SetActive(true);

                if (_alignRotationCamera)
                {
                    mainLabController.labCamController.EnableRotationCamera();
                    // One-shot: cleared so later enables leave the camera alone until the flag is
                    // set again.
                    _alignRotationCamera = false;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
