/*
 * Builds and shows a horizontal scroll list of attachment choices for one body slot, chosen by
 * attachmentType: eyes, arms, legs, ears, tail, mouth, nose or back. When the panel is enabled for
 * a slot other than None or Skin, it builds the slot's elements once from the attachment database.
 * It then gives each element its scroll position and scrolls to the element matching the
 * customiser's current selection. Each element is paired with its attachment's type-specific ID in
 * _scrollViewElementIDs, in the same order, which lets a selected ID be turned into a scroll
 * position. Disabling hides the panel and switches off its first scroll view.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_Attachment : UI_Panel
{
    public UI_Window_PurchaseInfo purchaseInfo;
    public Button tweakButton;
    public Button colourButton;
    public UI_Window statWindow;
    public Text statDescription1;
    public Text statDescription2;
    
    /// <summary>
    /// Supplies the currently selected attachment IDs (features.selectedEyes and the like) used to
    /// position the list, and is handed to every created element.
    /// </summary>
    public AttachmentCustomiser attachmentCustomiser;

    /// <summary>
    /// Holds the element most recently instantiated by CreateAttachmentElement; it only has meaning
    /// during that call.
    /// </summary>
    UI_Element_Attachment _attachmentElement;
    /// <summary>
    /// The body slot this panel lists; None and Skin make the IsEnabled setter skip building and
    /// only re-enable the scroll view.
    /// </summary>
    public CustomisationElement attachmentType;

    /// <summary>
    /// Instantiated once per listed attachment; its result from
    /// GetComponent&lt;UI_Element_Attachment&gt; is used without a null check, so the prefab must
    /// carry that component.
    /// </summary>
    public GameObject attachmentElementPrefab;
    /// <summary>
    /// Resized in SetScrollViewToCorrectElement to match the number of elements.
    /// </summary>
    public RectTransform scrollViewContent;
    /// <summary>
    /// Parent transform that every created element is attached to.
    /// </summary>
    public GameObject scrollViewGrid;
    /// <summary>
    /// Type-specific attachment ID of each element in the order the elements were added; it stays
    /// null until one of the Generate methods runs.
    /// </summary>
    private List<int> _scrollViewElementIDs;

    /// <summary>
    /// Width in pixels given to each element when the content rect is sized.
    /// </summary>
    private int _elementPrefabWidth = 300;

    /// <summary>
    /// Set once a slot's elements have been built, so later enables reuse them; nothing in this
    /// class clears these flags.
    /// </summary>
    private bool _eyesGenerated;
    private bool _armsGenerated;
    private bool _legsGenerated;
    private bool _earsGenerated;
    private bool _tailsGenerated;
    private bool _mouthsGenerated;
    private bool _nosesGenerated;
    private bool _backsGenerated;

    /// <summary>
    /// Switched on after the arm or mouth elements are built while the customisation tutorial is
    /// running.
    /// </summary>
    public UI_Tutorial_DisableElements tutorialDisableElements;

    /// <summary>
    /// When true, every database attachment is listed; when false, only those with enabledInCBL are
    /// listed.
    /// </summary>
    public bool previewNewAttachments = false;
    
    public override bool IsEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;
            if (_isEnabled)
            {
                gameObject.SetActive(true);
                // One-shot flag: the first enable after it is set switches the lab camera to
                // rotation mode and then clears the flag.
                if (_alignRotationCamera)
                {
                    mainLabController.labCamController.EnableRotationCamera();
                    _alignRotationCamera = false;
                }

                // The order matters: AssignElementData and SetScrollViewToCorrectElement both read
                // the elements and IDs that PopulateAttachmentElements fills in.
                if (attachmentType != CustomisationElement.None && attachmentType != CustomisationElement.Skin)
                {
                    PopulateAttachmentElements();
                    AssignElementData();
                    SetScrollViewToCorrectElement();
                }
                else
                {
                    // For None and Skin no elements are built; the first scroll view is only
                    // re-enabled, and only if the panel has one.
                    if (scrollViews.Length > 0)
                    {
                        scrollViews[0].enabled = true;
                    }
                }
            }
            else
            {
                // The scroll view is switched off while hidden; it comes back on in the else
                // branch above or at the end of SetScrollViewToCorrectElement.
                gameObject.SetActive(false);
                if (scrollViews.Length > 0)
                {
                    scrollViews[0].enabled = false;
                }
            }
        }
    }

    /*---- STUFF FOR ATTACHMENTS ----*/

    void PopulateAttachmentElements()
    {
        // Calls the generator for the current slot only if that slot has not been built yet; None,
        // Skin and any other value build nothing.
        switch (attachmentType)
        {
            case CustomisationElement.Eyes:
                if (!_eyesGenerated)
                {
                    GenerateEyeElements();
                }
                break;
            case CustomisationElement.Arms:
                if (!_armsGenerated)
                {
                    GenerateArmElements();
                }
                break;
            case CustomisationElement.Legs:
                if (!_legsGenerated)
                {
                    GenerateLegElements();
                }
                break;
            case CustomisationElement.Ears:
                if (!_earsGenerated)
                {
                    GenerateEarElements();
                }
                break;
            case CustomisationElement.Tail:
                if (!_tailsGenerated)
                {
                    GenerateTailElements();
                }
                break;
            case CustomisationElement.Mouth:
                if (!_mouthsGenerated)
                {
                    GenerateMouthElements();
                }
                break;
            case CustomisationElement.Nose:
                if (!_nosesGenerated)
                {
                    GenerateNoseElements();
                }
                break;
            case CustomisationElement.Back:
                if (!_backsGenerated)
                {
                    GenerateBackElements();
                }
                break;
        }
    }

    /// <summary>
    /// Gives every element a reference to the scroll view and its own index; this runs on every
    /// slot enable, so the numbers follow the current list order.
    /// </summary>
    void AssignElementData()
    {
        for (int i = 0; i < scrollViews[0].elements.Count; i++)
        {
            scrollViews[0].elements[i].scrollView = scrollViews[0];
            scrollViews[0].elements[i].scrollViewNumber = i;
        }
    }

    /// <summary>
    /// Reads the customiser's selected ID for this slot, turns it into a scroll position with
    /// FetchCorrectElement, and moves the scroll view to that position.
    /// </summary>
    void SetScrollViewToCorrectElement()
    {
        switch (attachmentType)
        {
            case CustomisationElement.Eyes:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedEyes));
                break;
            case CustomisationElement.Arms:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedArms));
                break;
            case CustomisationElement.Legs:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedLegs));
                break;
            case CustomisationElement.Ears:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedEars));
                break;
            case CustomisationElement.Tail:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedTail));
                break;
            case CustomisationElement.Mouth:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedMouth));
                break;
            case CustomisationElement.Nose:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedNose));
                break;
            case CustomisationElement.Back:
                scrollViews[0].ChangeElement(FetchCorrectElement(attachmentCustomiser.features.selectedBack));
                break;
        }
        // The content width allows one element width per gap between elements; for example, 5
        // elements at 300 give 300 * (5 - 1) = 1200, with a height delta of 0.
        scrollViewContent.sizeDelta = new Vector2((_elementPrefabWidth * (scrollViews[0].elements.Count - 1)), 0);
        // The scroll view is enabled only after its target element and content size have been set.
        scrollViews[0].enabled = true;

    }

    /// <summary>
    /// Searches the ID list from the front and returns the first position whose ID equals the
    /// selection; for example, IDs [3, 7, 9] and selection 7 give 1. A selection that is not
    /// listed, such as one filtered out by enabledInCBL, logs a warning in debug builds and falls
    /// back to position 0.
    /// </summary>
    int FetchCorrectElement(int selectedAttachment)
    {
        for (int i = 0; i < _scrollViewElementIDs.Count; i++)
        {
            if (_scrollViewElementIDs[i] == selectedAttachment)
            {
                return i;
            }
        }
        if (Debug.isDebugBuild)
        {
            Debug.LogWarning("something wrong with fetching selected attachment");
        }
        return 0;
    }

    /// <summary>
    /// Starts a new ID list and then walks the eye attachments in database order. Because disabled
    /// entries are skipped, the scroll position can differ from the database index i; for example,
    /// if index 1 is disabled, database index 2 becomes position 1.
    /// </summary>
    void GenerateEyeElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all eyeAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.eyeAttachments.Count; i++)
        {
            // previewNewAttachments is read on every pass, so it bypasses the enabledInCBL filter
            // for each entry.
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.eyeAttachments, AttachmentType.Eyes);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.eyeAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.eyeAttachments, AttachmentType.Eyes);
                }
            }
        }
        _eyesGenerated = true;
    }

    /// <summary>
    /// Same pattern as the eye list, applied to arm attachments.
    /// </summary>
    void GenerateArmElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all armAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.armAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.armAttachments, AttachmentType.Arms);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.armAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.armAttachments, AttachmentType.Arms);
                }
            }
        }
        _armsGenerated = true;
        // The tutorial component is switched on only after the arm elements exist.
        if (mainLabController.customisationTutorial.tutorialInProgress)
        {
            tutorialDisableElements.enabled = true;
        }
    }

    /// <summary>
    /// Same pattern as the eye list, applied to leg attachments.
    /// </summary>
    void GenerateLegElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all legAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.legAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.legAttachments, AttachmentType.Legs);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.legAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.legAttachments, AttachmentType.Legs);
                }
            }
        }
        _legsGenerated = true;
    }

    /// <summary>
    /// Same pattern as the eye list, applied to ear attachments.
    /// </summary>
    void GenerateEarElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all earAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.earAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.earAttachments, AttachmentType.Ears);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.earAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.earAttachments, AttachmentType.Ears);
                }
            }
        }
        _earsGenerated = true;
    }

    /// <summary>
    /// Same pattern as the eye list, applied to tail attachments, tagged AttachmentType.Tails.
    /// </summary>
    void GenerateTailElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all tailAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.tailAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.tailAttachments, AttachmentType.Tails);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.tailAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.tailAttachments, AttachmentType.Tails);
                }
            }
        }
        _tailsGenerated = true;
    }

    /// <summary>
    /// Same pattern as the eye list, applied to mouth attachments; like the arm list, it also
    /// switches on the tutorial component during the customisation tutorial.
    /// </summary>
    void GenerateMouthElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all mouthAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.mouthAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.mouthAttachments, AttachmentType.Mouths);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.mouthAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.mouthAttachments, AttachmentType.Mouths);
                }
            }
        }
        _mouthsGenerated = true;
        if (mainLabController.customisationTutorial.tutorialInProgress)
        {
            tutorialDisableElements.enabled = true;
        }
    }

    /// <summary>
    /// Same pattern as the eye list, applied to nose attachments.
    /// </summary>
    void GenerateNoseElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all noseAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.noseAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.noseAttachments, AttachmentType.Noses);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.noseAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.noseAttachments, AttachmentType.Noses);
                }
            }
        }
        _nosesGenerated = true;
    }

    /// <summary>
    /// Same pattern as the eye list, applied to back attachments.
    /// </summary>
    void GenerateBackElements()
    {
        _scrollViewElementIDs = new List<int>();
        // create all backAttachments
        for (int i = 0; i < mainLabController.cblManager.attachmentDatabase.backAttachments.Count; i++)
        {
            if (previewNewAttachments)
            {
                CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.backAttachments, AttachmentType.Backs);
            }
            else
            {
                if (mainLabController.cblManager.attachmentDatabase.backAttachments[i].enabledInCBL)
                {
                    CreateAttachmentElement(i, mainLabController.cblManager.attachmentDatabase.backAttachments, AttachmentType.Backs);
                }
            }
        }
        _backsGenerated = true;
    }

    /// <summary>
    /// Instantiates one element for attachmentList[i], fills in its attachment, type, label and
    /// references, and registers it with the first scroll view. Here i is the database index, not
    /// the scroll position.
    /// </summary>
    void CreateAttachmentElement(int i, List<Attachment> attachmentList, AttachmentType type)
    {
        _attachmentElement = Instantiate(attachmentElementPrefab).GetComponent<UI_Element_Attachment>();
        // Passing false keeps the prefab's local layout values under the grid instead of keeping
        // its instantiated world position.
        _attachmentElement.transform.SetParent(scrollViewGrid.transform, false);
        _attachmentElement.attachment = attachmentList[i];
        _attachmentElement.attachmentType = type;
        _attachmentElement.elementText.text = _attachmentElement.attachment.attachmentName;
        _attachmentElement.attachmentPanel = this;
        _attachmentElement.attachmentCustomiser = attachmentCustomiser;
        _attachmentElement.enabled = true;

        // The element and its ID are added together, which keeps the two lists in step for
        // FetchCorrectElement.
        scrollViews[0].elements.Add(_attachmentElement);

        _scrollViewElementIDs.Add(_attachmentElement.attachment.attachmentID_TypeSpecific);
    }
}
