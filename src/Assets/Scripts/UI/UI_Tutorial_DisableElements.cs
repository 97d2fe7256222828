using UnityEngine;

//while the customisation tutorial runs, greys out the elements of a scroll view that the tutorial doesn't let the player pick
//(enabled by the attachment panel once it has built its elements); gives them back when the tutorial is over
public class UI_Tutorial_DisableElements : MonoBehaviour
{
    public MainLabController_v2 mainLabController;
    public UI_ScrollView scrollView;
    public int firstTutorialElement;
    public int lastTutorialElement;

    void OnEnable()
    {
        for (int i = 0; i < scrollView.elements.Count; i++)
        {
            if ((i < firstTutorialElement || i > lastTutorialElement) && !scrollView.elements[i].disabled)
            {
                scrollView.elements[i].DisableElement();
            }
        }
    }

    void Update()
    {
        if (!mainLabController.customisationTutorial.tutorialInProgress)
        {
            enabled = false;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < scrollView.elements.Count; i++)
        {
            if (scrollView.elements[i].disabled)
            {
                scrollView.elements[i].EnableElement();
            }
        }
    }
}
