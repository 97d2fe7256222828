using UnityEngine;
using UnityEngine.UI;

//a window inside a panel (info box, name entry, team box...), shown and hidden like a panel
public class UI_Window : MonoBehaviour
{
    public Image image;
    public string imageFilePath;

    protected bool _isEnabled;

    public bool IsEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;
            gameObject.SetActive(_isEnabled);
        }
    }

    public RectTransform rectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }
}
