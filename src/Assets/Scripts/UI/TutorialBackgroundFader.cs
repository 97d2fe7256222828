/*
 * Fades the attached Image from startColour to endColour over half a second each time the object
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBackgroundFader : MonoBehaviour
{
    private Image _backgroundImage;
    public Color startColour;
    public Color endColour;
    private float _lerpAmount = 0.0f;
    private float _fadeTime = 0.5f;


    void Awake()
    {
        _backgroundImage = GetComponent<Image>();
    }


    public void OnEnable()
    {
        _lerpAmount = 0.0f;
    }


    void Update()
    {
        if (_lerpAmount < 1.0f)
        {
            _backgroundImage.color = Color.Lerp(startColour, endColour, _lerpAmount);
            // Advances by elapsed time over _fadeTime, so at 60 fps each frame adds about 0.033
            // and the fade takes about 30 frames.
            _lerpAmount += Time.deltaTime / _fadeTime;
        }
    }

}
