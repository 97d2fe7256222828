/*
 * Makes a scroll-view element drive Animator bools for its highlighted, locked-highlighted and
 * pressed looks, and turns pointer input into highlight and select steps. A first click asks the
 * owning UI_ScrollView to highlight this element by its index, and a click while highlighted
 * selects it and plays a sound. On button elements, pointer down and up wait 0.1 seconds before
 * setting or clearing the pressed bool, and the press is skipped while the scroll view is being
 * dragged. DisableElement swaps in an override controller after saving the current one, and
 * EnableElement puts the saved one back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class UI_Element : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Text elementText;
    protected Animator _animator;
    protected int _highlightedHash;
    protected int _highlightedLocked;
    protected int _pressedHash;

    public bool locked;
    public Image lockedImage;
    public bool Highlighted
    {
        get
        {
            if (_animator != null)
            {
                // Either bool counts as highlighted, since the locked and unlocked looks use
                // separate parameters; with no Animator the element is never highlighted.
                if (_animator.GetBool(_highlightedHash) || _animator.GetBool(_highlightedLocked))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        set
        {
            // The setter does not compare with the current state, so setting true again repeats
            // HighlightActive and its tick sound.
            if (value)
                HighlightActive();
            else
                HighlightNonActive();
        }

    }

    /// <summary>
    /// The controller in use when DisableElement last ran, kept so EnableElement can restore it.
    /// </summary>
    RuntimeAnimatorController _defaultController;
    public AnimatorOverrideController tutorialDisabledController;
    public bool focusOfTutorial;
    public bool disabled;

    public UI_ScrollView scrollView;
    public int scrollViewNumber;
    public bool isButton;

    protected virtual void Awake()
    {
        _animator = GetComponent<Animator>();
        _highlightedHash = Animator.StringToHash("Highlighted");
        _highlightedLocked = Animator.StringToHash("HighlightedLocked");
        _pressedHash = Animator.StringToHash("Pressed");
    }

    //interface functions, called when an object implements the ievent interface and one is triggered
    public void OnPointerDown(PointerEventData eventData)
    {
        // A press on an element that is not yet highlighted gives no pressed feedback.
        if (isButton && Highlighted)
        {
            StartCoroutine(CheckForDrag(true));
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isButton)
        {
            StartCoroutine(CheckForDrag(false));
        }
    }

    /// <summary>
    /// The same coroutine serves both events, with pointerDown choosing between setting the pressed
    /// bool and clearing it after the shared delay.
    /// </summary>
    IEnumerator CheckForDrag(bool pointerDown)
    {
        //wait for the scrollview to slow down
        yield return new WaitForSeconds(0.1f);

        if (pointerDown)
        {
            //if the scroll view isn't still scrolling, trigger the pressed animation for user feedback that they pressed it
            if (scrollView.beingDragged == false)
            {
                Pressed();
            }
        }
        else
        {
            _animator.SetBool(_pressedHash, false);
        }
    }


    //select element if it's already highlighted, otherwise highlight it
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (Highlighted)
        {
            Selected();
        }
        else
        {
            // The scroll view decides the highlight from scrollViewNumber, so this click does not
            // also select the element.
            scrollView.SetElementHighlighted(scrollViewNumber);
        }
    }

    protected virtual void HighlightActive()
    {
        if (_animator != null)
        {
            // Locked elements set their own bool so the animator can show a locked highlight.
            if (locked)
            {
                _animator.SetBool(_highlightedLocked, true);
            }
            else
            {
                _animator.SetBool(_highlightedHash, true);
            }
        }

        // Sound goes through the scroll view's manager; if it is not assigned yet, only debug
        // builds log it.
        if (scrollView.cblManager != null)
        {
            scrollView.cblManager.audioController.PlayScrollTick();
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("highlighted before cblmanager assigned, need to rework");
            }
        }

    }


    protected virtual void HighlightNonActive()
    {
        if (_animator != null)
        {
            // Both bools are cleared because locked may have changed since the highlight was set.
            _animator.SetBool(_highlightedLocked, false);
            _animator.SetBool(_highlightedHash, false);
        }
    }

    protected virtual void Pressed()
    {
        _animator.SetBool(_pressedHash, true);
    }

    protected virtual void Selected()
    {
        if (scrollView.cblManager != null)
        {
            scrollView.cblManager.audioController.PlayButtonPositive();
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("selected before cblmanager assigned, need to rework");
            }
        }
    }

    protected virtual void OnDisable()
    {

    }

    public virtual void LockElement()
    {
        // Only the flag and the image change here; the animator's locked look applies from the
        // next highlight.
        locked = true;
        if (lockedImage != null)
        {
            lockedImage.enabled = true;
        }

    }

    public virtual void UnlockElement()
    {
        locked = false;
        if (lockedImage != null)
        {
            lockedImage.enabled = false;
        }
    }

    //called when we make the element greyed out
    public void DisableElement()
    {
        disabled = true;

        if (_animator == null)
        {
            // Fetched here as well in case this runs before Awake.
            _animator = GetComponent<Animator>();
        }
        // Saved on each call so EnableElement can return to it.
        _defaultController = _animator.runtimeAnimatorController;
        if (tutorialDisabledController == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("override controller not set to element");
            }
        }
        else
        {
            _animator.runtimeAnimatorController = tutorialDisabledController;
        }
    }

    //called when we want a normal acitve button
    public void EnableElement()
    {
        disabled = false;
        // Restores the controller that DisableElement saved.
        _animator.runtimeAnimatorController = _defaultController;

    }
}
