/*
 * Shows the CBLManager's build number in this object's Text at Start, reaching it through the
 * assigned lab controller or, without one, by searching the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildNumber : MonoBehaviour
{
    private Text _text;
    public MainLabController_v2 mainLabController;

    public void Start()
    {
        _text = GetComponent<Text>();
        if (mainLabController != null)
        {
            _text.text = mainLabController.cblManager.buildNumber;
        }
        else
        {
            _text.text = FindObjectOfType<CBLManager>().buildNumber;
        }
    }
}
