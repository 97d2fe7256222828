/*
 * Scroll view of the player's creatures that drives the splice-o-matic customiser, swapping the
 * shown creature when the highlighted element differs from the current creature ID.
 * RebuildCreatureElements enables one element per owned creature, trims the list and saves the
 * player data when no tutorial is running. SwapCreature sets the ID, fires the animator trigger
 * and waits for the doors-closed state. It then freezes the animator and loads the shape, then the
 * features, each time waiting for the load-complete event that clears the matching flag.
 * CloseSpliceOmatic fires the trigger once more and adds the customising time to the player stats.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fabric;

public class UI_ScrollView_Customiser : UI_ScrollView, IBeginDragHandler, IEndDragHandler 
{
	public MainLabController_v2 mainLabController;
	public Animator spliceOmaticAnimator;
	public GameObject creatureCustomiser;
	private AttachmentCustomiser _attachmentCustomiser;
	private ShapeCustomiser _shapeCustomiser;

	public int elementSize;

	private bool _creatureBeingSwapped;

	private bool _creatureShapeBeingLoaded;

	private bool _creatureFeaturesBeingLoaded;

	private UI_Element_Creature[] _elementsCreature;


	RectTransform _contentScrollRect;
	
	public UI_Panel_Appearance uiPanelAppearance;

	Job _closeSpliceOmatic;

	DateTime _customisingStartTime;
	DateTime _customisingEndTime;

	public bool rebuildCreatureElements = true;


	protected override void Awake()
	{
		base.Awake();
	
		_contentScrollRect = _scrollRect.GetComponent<ScrollRect>().content.GetComponent<RectTransform>();
		_attachmentCustomiser = creatureCustomiser.GetComponent<AttachmentCustomiser>();
		_shapeCustomiser = creatureCustomiser.GetComponent<ShapeCustomiser>();


	}

	protected override void OnEnable()
	{
		// A close job left from an earlier visit is killed before the view is used again.
		if (_closeSpliceOmatic != null) _closeSpliceOmatic.kill();

		// These handlers clear the loading flags that SwapCreature waits on.
		AttachmentCustomiser.onLoadComplete += AttachmentCustomiser_onLoadComplete;
		ShapeCustomiser.onLoadComplete += ShapeCustomiser_onLoadComplete;

		if (rebuildCreatureElements) 
		{
			RebuildCreatureElements(false);
		}
		
		base.Awake();
		base.OnEnable();

		// If the machine is already closed for a swap when enabled, a swap starts at once and the
		// customising start time is recorded.
		if (spliceOmaticAnimator.GetCurrentAnimatorStateInfo(0).IsName("Splice_O_Matic_Doors_ClosedForSwap"))
		{
			new Job(SwapCreature(), true);
			_customisingStartTime = DateTime.Now; 
		}

	}

	public void RebuildCreatureElements(bool moveToNewestCreature)
	{
		rebuildCreatureElements = false;

		int xElementSize = elementSize;
		int creaturesEnabled = 0;

		if (_elementsCreature == null)
		{
			_elementsCreature = new UI_Element_Creature[elements.Count];

		    for (int i = 0; i < elements.Count; i++) 
		    {    
		        _elementsCreature[i] = elements[i].GetComponent<UI_Element_Creature>();
		    }
		}

		// Awake runs again so the scroll rect, content rect and customiser components are fetched
		// before they are used below.
		Awake();

		// Every element is hidden first, so elements beyond the current creature count end up
		// hidden.
		for (int i = 0; i < _elementsCreature.Length; i++)
		{
			_elementsCreature[i].creatureEnabled = false;	
			_elementsCreature[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < mainLabController.cblManager.playerInfo.playerCreatures.Count; i++)
		{
			if (i < _elementsCreature.Length)
			{	
				_elementsCreature[i].creatureEnabled = true;	
				// Width example: four creatures at 200 give 600, the last enabled index times
				// elementSize.
				xElementSize = elementSize * i;
				creaturesEnabled++;
			}
		}

		_contentScrollRect.sizeDelta = new Vector2(xElementSize, 0f);	
		mainLabController.cblManager.audioController.PlayScrollTick();
	
		for (int i = 0; i < _elementsCreature.Length; i++)
		{
			if (_elementsCreature[i].creatureEnabled)
			{	
				_elementsCreature[i].LoadCreatureInfo();
			}
		}

		for (int i = 0; i < _elementsCreature.Length; i++)
		{
			if (_elementsCreature[i].creatureEnabled)
			{	
				_elementsCreature[i].gameObject.SetActive(true);
			}
		}

		elements.Clear();
		for (int i = 0; i < creaturesEnabled; i++)
		{
			elements.Add(_elementsCreature[i]);
		}

		//Move to the newest creature if a new creature has been made.
		if (moveToNewestCreature) 
		{
			// The newest creature is the last list element; ChangeElement only queues it, and the
			// jump happens on the next enable.
			ChangeElement(elements.Count - 1);
		}

		if (!mainLabController.customisationTutorial.tutorialInProgress && !mainLabController.randomisationTutorial.tutorialInProgress)
		{
			//This prevents an error in savedata when an encrypted save is done in the middle of a tutorial, as the currentSavedDataInfo is switched to the tutorial savedata.
			mainLabController.cblManager.playerInfo.EncryptedXmlSave();
		}

	}


	public void ElementChanged()
	{
		// A new swap waits for any running swap to finish before starting.
		if (!IsCorrectCreatureInCustomiser()) StartCoroutine(WaitForCustomiser());
	}

	IEnumerator WaitForCustomiser()
	{
		while (_creatureBeingSwapped)
		{
			yield return null;
		}

		new Job(SwapCreature(), true);
	}


	IEnumerator SwapCreature()
	{
		//hack fix for a rare error
		if (_shapeCustomiser == null)
		{
			_shapeCustomiser = creatureCustomiser.GetComponent<ShapeCustomiser>();
		}
		if (_attachmentCustomiser == null)
		{
			_attachmentCustomiser = creatureCustomiser.GetComponent<AttachmentCustomiser>();
		}

		AttachmentCustomiser.onLoadComplete += AttachmentCustomiser_onLoadComplete;
		ShapeCustomiser.onLoadComplete += ShapeCustomiser_onLoadComplete;

		_creatureBeingSwapped = true;
		_creatureShapeBeingLoaded = true;
		_creatureFeaturesBeingLoaded = true;

		// The ID is set before loading, so IsCorrectCreatureInCustomiser stays true during the
		// swap unless the highlight moves.
		mainLabController.cblManager.playerInfo.currentCreatureID = highlightedElement;

		spliceOmaticAnimator.SetTrigger("SwapCreature");



		while (!spliceOmaticAnimator.GetCurrentAnimatorStateInfo(0).IsName("Splice_O_Matic_Doors_ClosedForSwap"))
		{
			yield return null;
		}
		// Speed 0 holds the doors closed while the shape and features load.
		spliceOmaticAnimator.speed = 0f;

		_shapeCustomiser.LoadShape(mainLabController.cblManager.playerInfo.playerCreatures[highlightedElement]);

		while (_creatureShapeBeingLoaded)
		{
			yield  return null;
		}
		_attachmentCustomiser.LoadFeatures(mainLabController.cblManager.playerInfo.playerCreatures[highlightedElement], null);

		while (_creatureFeaturesBeingLoaded)
		{
			yield  return null;
		}
		spliceOmaticAnimator.speed = 1f;

		// && binds tighter than ||, so reaching the doors-open state ends the swap whatever is
		// highlighted; otherwise the swap trigger is fired again.
		if (IsCorrectCreatureInCustomiser() && spliceOmaticAnimator.GetCurrentAnimatorStateInfo(0).IsName("Splice_O_Matic_FloatingBeam") ||
			spliceOmaticAnimator.GetCurrentAnimatorStateInfo(0).IsName("Splice_O_Matic_Doors_Open"))
		{
			AttachmentCustomiser.onLoadComplete -= AttachmentCustomiser_onLoadComplete;
			ShapeCustomiser.onLoadComplete -= ShapeCustomiser_onLoadComplete;
		}
		else {

			spliceOmaticAnimator.SetTrigger("SwapCreature");
		}

		// Set again to whatever is highlighted now, so the appearance panel reads that creature's
		// values.
		mainLabController.cblManager.playerInfo.currentCreatureID = highlightedElement;

		uiPanelAppearance.SetCustomisationValues();
		_creatureBeingSwapped = false;
	}

	private bool IsCorrectCreatureInCustomiser()
	{
		if (highlightedElement == mainLabController.cblManager.playerInfo.currentCreatureID) return true;
		return false;
	}

	private void AttachmentCustomiser_onLoadComplete()
	{
		_creatureFeaturesBeingLoaded = false;
	}

	private void ShapeCustomiser_onLoadComplete()
	{
		_creatureShapeBeingLoaded = false;
	}


	public void CloseSpliceOmatic()
	{
		_closeSpliceOmatic = new Job(CloseSpliceOmaticTrigger(), true);

		_customisingEndTime = DateTime.Now;
		// Adds the seconds since the start time recorded in OnEnable to the stats.
		mainLabController.cblManager.playerInfo.stats.timeSpentInCustomiser += (float)_customisingEndTime.Subtract(_customisingStartTime).TotalSeconds;

	}

	private IEnumerator CloseSpliceOmaticTrigger()
	{
		// Clearing the flags lets a waiting SwapCreature loop or WaitForCustomiser go on.
		_creatureBeingSwapped = false;
		_creatureShapeBeingLoaded = false;
		_creatureFeaturesBeingLoaded = false;
		spliceOmaticAnimator.SetTrigger("SwapCreature");

		yield return new WaitForSeconds(2.5f);

	}

	public void StopSplicOMaticClosing()
	{
		if (_closeSpliceOmatic != null) _closeSpliceOmatic.kill();
	}

	public void PrepareRebuildElements()
	{
		initialSelectedElement = mainLabController.cblManager.playerInfo.currentCreatureID;
		rebuildCreatureElements = true;
	}

	public void RevertCreature()
	{
		new Job(SwapCreature(), true);
	}

	protected override void OnDisable()
	{
		// Removing the handlers stops load events from changing the flags while the view is
		// disabled.
		AttachmentCustomiser.onLoadComplete -= AttachmentCustomiser_onLoadComplete;
		ShapeCustomiser.onLoadComplete -= ShapeCustomiser_onLoadComplete;

		base.OnDisable();
	}
}
