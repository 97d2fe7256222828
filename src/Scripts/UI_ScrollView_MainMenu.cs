/*
 * Main menu scroll view. Each frame it keeps a helper scroll view at the same position, updates
 * the highlight, and drives the lab camera's main-menu rotation from the clamped scroll position.
 * The loop pauses while the helper reports that it is handling a drag. A shop click plays a camera
 * transition chosen by the highlighted element and moves to the shop panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView_MainMenu: UI_ScrollView, IBeginDragHandler, IEndDragHandler 
{
	public MainLabController_v2 mainLabController;

	public UI_ScrollView_MainMenuHelper mainMenuHelper;

	public bool beingHelped;

	protected override void Awake () 
	{
		_scrollRect = GetComponent<ScrollRect>();
		// Unlike the base, the manager comes from the assigned lab controller instead of a scene
		// search, so mainLabController must be set before Awake.
		cblManager = mainLabController.cblManager;

		if (dragDelayOverride == 0f)
		{
			_dragDelay = 0.25f;
		}
		else 
		{
			_dragDelay = dragDelayOverride;
		}
	}


	protected override IEnumerator HandleInput() 
	{

		yield return new WaitForSeconds(0.2f);
		float animationTarget = 0f;
		while(true)
		{  
			if (!beingHelped)
			{ 
				mainMenuHelper.SetHorizontalPosition(_scrollRect.horizontalNormalizedPosition);

				highlightedElement = Mathf.RoundToInt(_scrollRect.horizontalNormalizedPosition * (elements.Count - 1));
				highlightedElement = Mathf.Clamp(highlightedElement, 0, elements.Count - 1);

				CheckElementHasChanged(highlightedElement);

				// Overscroll outside 0 to 1 is clamped before it reaches the camera animation.
				animationTarget = Mathf.Clamp(_scrollRect.horizontalNormalizedPosition, 0f, 1f);
				mainLabController.labCamController.RotateMainMenuAnimation(animationTarget);		
			}

			yield return null;
		}
	}	

	public void OnClickShopButtonMainMenu(UI_Panel shopPanel)
	{
		// Elements 0 to 6 pick the camera; any other index plays none but still moves to the shop
		// panel.
		switch (highlightedElement)
		{
			case 0:
				mainLabController.PlayNextCamera("QM_Main_RealQuickBattle_Shop");

				break;

		    case 1:
		        mainLabController.PlayNextCamera("QM_Main_QuickBattle_Shop");

		        break;
		    
		    case 2:   
		        mainLabController.PlayNextCamera("QM_Main_Customiser_Shop");

		        break;

		    case 3:
		        mainLabController.PlayNextCamera("QM_Main_Shop_Shop");

		        break;

		    case 4:
		        mainLabController.PlayNextCamera("QM_Main_Career_Shop");

		        break;

		    case 5:
		        mainLabController.PlayNextCamera("QM_Main_Community_Shop");

		        break;

		    case 6:
		        mainLabController.PlayNextCamera("QM_Main_Options_Shop");

		        break;

		    default:
		        break;
		}
		mainLabController.ReceiveNextPanel(shopPanel);
	}




}
