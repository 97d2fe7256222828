/*
 * Drives the lab scene camera. In attract mode it spins slowly every frame. RotateToCustomiser
 * stops the spin, tweens the camera to the customiser angle and then hands control to the
 * main-menu animation. It also triggers loading-screen and injector animations, and can pass its
 * pose to the separate customisation rotation camera.
 */
using UnityEngine;

public class LabCameraController : MonoBehaviour
{
    public Animator labCameraAnimator;
    public Animator loadingScreenAnimator;
    public Animator spliceOmaticAnimator;

    private Camera _camera;
    public AudioListener audioListener;
    public CustomisationRotationCamera customisationRotationCamera;

    private int _loadingScreenDownHash;
    private int _injectStartHash;
    private int _injectEndHash;
    private int _mainMenuHash;
    
    public float attractModeSpeed;

    public enum LabCameraMode
    {
        None,
        AttractMode,
        FreeRotateMode
    }

    public LabCameraMode labCameraMode;

    public Vector3 customiserRotation;
    public float freeRotateTarget;

    private int _tweenID;

    /// <summary>
    /// Animator parameter and state hashes are computed once here and reused by every Play and
    /// SetBool call. The camera starts in attract mode.
    /// </summary>
    private void Awake()
    {
        _camera = GetComponent<Camera>();

        _loadingScreenDownHash = Animator.StringToHash("LoadingScreenDown");
        _injectStartHash = Animator.StringToHash("InjectStart");
        _injectEndHash = Animator.StringToHash("InjectEnd");
        _mainMenuHash = Animator.StringToHash("MainMenu");

        labCameraMode = LabCameraMode.AttractMode;
    }

    public void PlayLoadingScreenDown()
    {
        loadingScreenAnimator.Play(_loadingScreenDownHash);
    }

    /// <summary>
    /// The opposite flag is cleared first, so InjectStart and InjectEnd are never both true.
    /// </summary>
    public void InjectStart()
    {
        spliceOmaticAnimator.SetBool(_injectEndHash, false);
        spliceOmaticAnimator.SetBool(_injectStartHash, true);
    }

    public void InjectEnd()
    {
        spliceOmaticAnimator.SetBool(_injectStartHash, false);
        spliceOmaticAnimator.SetBool(_injectEndHash, true);
    }

    /// <summary>
    /// Only attract mode moves the camera here: it rotates about its own up axis at
    /// attractModeSpeed degrees per second. The other modes leave it to tweens or the animator.
    /// </summary>
    void LateUpdate()
    {
        switch (labCameraMode)
        {
            case LabCameraMode.None:
                break;
            case LabCameraMode.AttractMode:
                transform.RotateAround(transform.position, transform.up, Time.deltaTime * attractModeSpeed);
                break;
            case LabCameraMode.FreeRotateMode:
                break;
        }
    }

    /// <summary>
    /// Setting the mode to None stops the attract spin so it does not fight the 0.5 second tween.
    /// Free-rotate mode and the animator take over when the tween completes.
    /// </summary>
    public void RotateToCustomiser()
    {
        labCameraMode = LabCameraMode.None;
        freeRotateTarget = customiserRotation.y;
        LeanTween.value(gameObject, TweenLabCamera, transform.eulerAngles, customiserRotation, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(EnableFreeRotateMode);
    }

    public void EnableFreeRotateMode()
    {
        labCameraMode = LabCameraMode.FreeRotateMode;
        labCameraAnimator.enabled = true;
        labCameraAnimator.Play(_mainMenuHash);
    }

    /// <summary>
    /// Scrubs the main-menu state on layer 0 to a normalised time, where 0 is the start and 1 is
    /// the end.
    /// </summary>
    public void RotateMainMenuAnimation(float targetTime)
    {
        labCameraAnimator.Play(_mainMenuHash, 0, targetTime);
    }

    void TweenLabCamera(Vector3 val)
    {
        transform.eulerAngles = val;
    }

    public void EnableCamera()
    {
        _camera.enabled = true;
        audioListener.transform.parent = _camera.transform;
        audioListener.transform.position = _camera.transform.position;
    }

    public void DisableCamera()
    {
        _camera.enabled = false;
    }

    /// <summary>
    /// The rotation camera copies this camera's pose before this camera turns off, so the view does
    /// not jump.
    /// </summary>
    public void EnableRotationCamera()
    {
        customisationRotationCamera.EnableCamera(_camera.gameObject);
        DisableCamera();
    }

    /// <summary>
    /// The rotation camera eases back and then disables itself. This camera is not re-enabled here.
    /// </summary>
    public void DisableRotationCamera()
    {
        customisationRotationCamera.RotateBackIntoPosition(true);
    }
}
