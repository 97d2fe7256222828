/*
 * Drives one skill tile in a horizontally scrolling skill list. A press darkens the tile, and a
 * short drag is sorted into either a scroll of the list or a drag of the skill onto the shared
 * skill dragger. A plain click fills the purchase info window and shows the skill's description.
 * Drag state lives in _scrolling and _dragging, which a delayed check started in OnBeginDrag sets
 * and OnEndDrag clears. Unlocking buys the skill by adding its ID to the current creature's
 * unlocked list, then hands control to the next panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Element_Skill : UI_Element, IBeginDragHandler, IDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IEndDragHandler, IPurchasable
{
    public Image skillImage;
	public Image skillOutlineImage;
	public Sprite beingDraggedSprite;
	public Skill skill;
	
	public UI_Panel_Skills skillsPanel;

	public ScrollRect skillScrollRect;

	/// <summary>
	/// Screen position where the drag began; the delayed check measures movement from here.
	/// </summary>
	private Vector2 _initialPosition;
	/// <summary>
	/// Last pointer position used for scrolling, updated on every OnDrag so each scroll step uses
	/// only the newest movement.
	/// </summary>
	private Vector2 _dragPosition;

	public float sensitivity;

	public UI_SkillDragger skillDragger;

	/// <summary>
	/// World-space gap between the dragger icon and the pointer, kept so the icon does not snap its
	/// centre onto the pointer while dragged.
	/// </summary>
	private Vector3 _iconOffset = Vector3.zero;

	private bool _scrolling;
	private bool _dragging;

	private Job _detectingJob;

	private Vector3 _globalInputPos;

    /// <summary>
    /// True while this skill sits in a receiver; the tile then shows beingDraggedSprite and ignores
    /// clicks and new skill drags.
    /// </summary>
    public bool inUse;

    public UI_Window_PurchaseInfo purchaseInfo;

    /// <summary>
    /// Grey, partly transparent tint used for pressed or locked tiles.
    /// </summary>
    private Color _unavailableColour = new Color(150f / 255f, 150f / 255f, 150f / 255f, 200f / 255f);

    protected override void Awake()
    {
		
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
		_initialPosition = eventData.position;

		_scrolling = false;
		_dragging = false;

		// The drag is sorted later, in DetectingDragType, after a short wait so some pointer
		// movement has built up before scroll is told from drag.
		_detectingJob = new Job (DetectingDragType (eventData), true);

		// set drag icon position initially
		skillDragger.rectTransform.position = transform.position;
		
		// detect offset from mouse to set icon
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle (skillDragger.rectTransform, eventData.position, eventData.pressEventCamera, out _globalInputPos)) 
		{
			// Example: icon at (5,0,0) and pointer at (3,1,0) gives an offset of (2,-1,0), which
			// OnDrag adds back to each new pointer position.
			_iconOffset = skillDragger.rectTransform.position - _globalInputPos;
		}

        // tutorial 2
        skillsPanel.mainLabController.randomisationTutorial.OnDragMelee();
	}

	private IEnumerator DetectingDragType(PointerEventData eventData)
	{
		yield return new WaitForSeconds (0.02f);

		_dragPosition = eventData.position;
		
		// Vertical movement is weighted by 2.25 before the comparison below. Example: 10 px across
		// and 5 px up gives 10 against 11.25, so this is a skill drag; 12 px across would scroll
		// instead.
		float xDragAmount = Mathf.Abs (_initialPosition.x - _dragPosition.x);
		float yDragAmount = Mathf.Abs (_initialPosition.y - _dragPosition.y);

		// increase y drag amount due to main horizontal scroll screen
		yDragAmount *= 2.25f;
		
		// Ties count as a drag. A locked or in-use skill whose movement is mostly vertical gets
		// neither a scroll nor a drag.
		if (xDragAmount > yDragAmount)
		{
			// horizontal scroll
			_scrolling = true;
		}
		else if (locked == false && inUse == false)
		{
			// show dragger icon, hide skill image
			skillImage.sprite = beingDraggedSprite;
			skillImage.color = Color.white;

			// activate dragger
			skillDragger.skillElement = this;
			skillDragger.draggerActive = true;
			
			// assign sprite
			skillDragger.skillDraggerImage.sprite = skill.skillSprite;
			skillDragger.skillDraggerImage.enabled = true;
			
			// block receivers if they contain a skill from the same skill type
			skillDragger.BlockOffSkillReceiversOfSameType ();

			// activate dragging
			_dragging = true;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Only moves the icon once the delayed check has chosen dragging; before that, drag events
		// are ignored.
		if (_dragging == true)
		{
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle (skillDragger.rectTransform, eventData.position, eventData.pressEventCamera, out _globalInputPos)) 
			{
				skillDragger.rectTransform.position = _globalInputPos + _iconOffset;
			}
		}

		if (_scrolling == true) 
		{
			Vector2 dragChange = eventData.position - _dragPosition;
			// The pixel delta times sensitivity shifts the normalized position. Example: 20 px
			// with sensitivity 0.001 adds 0.02.
			skillScrollRect.horizontalNormalizedPosition += dragChange.x * sensitivity ;
			
			_dragPosition = eventData.position;

			// looping limits
			if (skillScrollRect.horizontalNormalizedPosition > 1.05f)
			{
				// The position is clamped to the range -0.05 to 1.05, so the list can overshoot
				// each end slightly but no further.
				skillScrollRect.horizontalNormalizedPosition = 1.05f;
			}
			
			if (skillScrollRect.horizontalNormalizedPosition < -0.05f)
			{
				skillScrollRect.horizontalNormalizedPosition = -0.05f;
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// drag ended

		if (_detectingJob != null && _detectingJob.running == true)
		{
			// Stops a pending check so it cannot turn on dragging after the drag has already
			// ended.
			_detectingJob.kill();
		}

		// return image sprite
		if (inUse == false)
		{
			// A tile that is in use keeps beingDraggedSprite; every other tile gets its skill
			// sprite back.
			skillImage.sprite = skill.skillSprite;
		}

		// deactivate skill dragger
		if (skillDragger.draggerActive == true)
		{
			skillDragger.DraggingStopped();
		}
		
		// Cleared here so the next click or drag starts without a leftover mode.
		_scrolling = false;
		_dragging = false;

        // tutorial 2
        skillsPanel.mainLabController.randomisationTutorial.OnEndDragSkill();
    }

	public void OnPointerDown(PointerEventData eventData)
	{
		skillImage.color = _unavailableColour;
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		// Release restores white only for unlocked tiles. An in-use tile is then forced back to
		// its in-use look whatever its lock state.
		if (locked == false)
		{
			skillImage.color = Color.white; 
		}
		else
		{
			skillImage.color = _unavailableColour;
		}

        if (inUse == true)
        {
            skillImage.sprite = beingDraggedSprite;
            skillImage.color = Color.white;
        }
    }

	// show purchase info window
	public void OnPointerClick(PointerEventData eventData)
	{
		// Acts only when no scroll or drag is under way and the skill is not already placed.
		if (_scrolling == false && _dragging == false && inUse == false)
		{
			// enable skill panel
			scrollView.GetComponent<UI_ScrollView_Skills>().skillPanelActive = true;
			
			purchaseInfo.currentElement = this;
			// A fresh Purchaseable is built on each click, with its cost and name taken from this
			// skill; UnlockElement later reads it from purchaseInfo for tracking.
			CBL_PurchaseDatabase.Purchaseable item = new CBL_PurchaseDatabase.Purchaseable(PurchaseableType.Skill, string.Empty, 0, 0);
			item.DNAcost = GetSkillCost();
			item.name = skill.name;
			purchaseInfo.purchaseableItem = item;
			
			skillsPanel.ShowSkillDescription (skill, item.DNAcost, locked);
			
			// update sound volume levels
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = purchaseInfo.mainLabController.cblManager.playerInfo.optionsData.musicVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = purchaseInfo.mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = purchaseInfo.mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.EventManager.Instance.PostEvent("TilePickUp", Fabric.EventAction.PlaySound, purchaseInfo.mainLabController.cblManager.audioManager);
			Fabric.EventManager.Instance.PostEvent("TilePickUp", Fabric.EventAction.SetVolume, purchaseInfo.mainLabController.cblManager.audioManager);

            // tutorial 2
            skillsPanel.mainLabController.randomisationTutorial.OnClickMelee();
		}
	}


	public void SetElementUnavailable()
	{
	}

	public void SetElementInUse()
	{
		inUse = true;
		skillImage.sprite = beingDraggedSprite;
		skillImage.color = Color.white;
	}

	public void SetElementAvailable()
	{
		inUse = false;
		elementText.color = Color.white;
		skillImage.color = Color.white;

		skillImage.sprite = skill.skillSprite;
	}

	public override void LockElement ()
	{
		// Greys the text and icon and shows the lock image when one is assigned.
		locked = true;

        if (lockedImage != null)
        {
            lockedImage.enabled = true;
        }

		elementText.color = _unavailableColour;
		skillImage.color = _unavailableColour;

		skillImage.sprite = skill.skillSprite;
	}
	
	public override void UnlockElement ()
	{
        // Order matters here: the skill is added to the unlocked list before the next panel is
        // received, and tracking reads the item set by the most recent click.
        base.UnlockElement ();
		
		Purchase ();

		skillsPanel.mainLabController.ReceiveNextPanel (skillsPanel);
		TrackActivity.TrackDnaSpend ("X_DNA_Spent", purchaseInfo.purchaseableItem);
	}
	
	// IPurchasable
	
	public void AttemptPurchase ()
	{
	}
	
	public int GetSkillCost()
	{
		// The cost scales with how many skills the current creature already has unlocked. Example:
		// a base of 100 with 3 unlocked gives 300, and with none unlocked it gives 0. The cast
		// truncates the float product.
		float baseCost = purchaseInfo.mainLabController.cblManager.purchaseDatabase.skills[skill.skillID].DNAcost;
		float finalCost = baseCost * purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count;
		return (int)finalCost;
	}

	public void Purchase ()
	{
        // An already unlocked skill adds no duplicate ID and causes nothing else.
        if (purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Contains(skill.skillID) == false)
		{
			// Add skill to unlocked skills list
			purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Add(skill.skillID);
			
			// Set element icon as available
			SetElementAvailable ();

            // No save is made while either tutorial is in progress.
            if (purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress == false &&
                purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress == false)
            {
                // save
                purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
            }

			// for all skill draggers, if the receiver holds a skill element of the same skill medium...
			for (int i=0;i<skillsPanel.skillDraggerReceivers.Length;i++)
			{
				// Null receivers and empty receivers are skipped; only a receiver holding a skill
				// of the same medium leads to SetElementUnavailable.
				if (skillsPanel.skillDraggerReceivers[i] != null && skillsPanel.skillDraggerReceivers[i].currentSkillElement != null
					&& skill.medium == skillsPanel.skillDraggerReceivers[i].currentSkillElement.skill.medium)
				{
					SetElementUnavailable ();
				}
			}
		}
	}
}
