/*
 * Lists the player's creatures in a scroll view. Awake caches the UI_Element_Creature of each
 * starting element. On enable it queues the current creature as the element to jump to. If a
 * rebuild is pending, it enables one element per owned creature, up to the cached count, sizes the
 * content, loads each creature's info, activates those elements and trims the elements list to
 * them. Base Awake and OnEnable run last, so the spacing and highlight use the trimmed list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fabric;

public class UI_ScrollView_CreatureSelect : UI_ScrollView, IBeginDragHandler, IEndDragHandler 
{
	public MainLabController_v2 mainLabController;

	public int elementSize;

	private bool _creatureBeingSwapped;

	private bool _creatureBeingLoaded;

	private UI_Element_Creature[] _elementsCreature;


	RectTransform _contentScrollRect;
	
	public UI_Panel_Appearance uiPanelAppearance;

	int swapCreatureHash;

	public bool rebuildCreatureElements = true;

	protected override void Awake()
	{
		base.Awake();

		_elementsCreature = new UI_Element_Creature[elements.Count];
		_contentScrollRect = _scrollRect.GetComponent<ScrollRect>().content.GetComponent<RectTransform>();

		for (int i = 0; i < elements.Count; i++) 
		{    
			_elementsCreature[i] = elements[i].GetComponent<UI_Element_Creature>();
		}
	    
	}

	protected override void OnEnable()
	{

		ChangeElement(mainLabController.cblManager.playerInfo.currentCreatureID);

		if (rebuildCreatureElements) 
		{
			rebuildCreatureElements = false;

			int xElementSize = elementSize;
			int creaturesEnabled = 0;
			for (int i = 0; i < mainLabController.cblManager.playerInfo.playerCreatures.Count; i++)
			{
				if (i < _elementsCreature.Length)
				{	
					_elementsCreature[i].creatureEnabled = true;	
					// Width is elementSize times the last enabled index: three creatures at 200
					// give 400. With no creatures it stays elementSize.
					xElementSize = elementSize * i;
					creaturesEnabled++;
				}
			}

			_contentScrollRect.sizeDelta = new Vector2(xElementSize, 0f);    

			for (int i = 0; i < _elementsCreature.Length; i++)
			{
				if (_elementsCreature[i].creatureEnabled)
				{	
					_elementsCreature[i].LoadCreatureInfo();
				    // Channel volumes are reapplied from the saved options, and a scroll tick is
				    // posted, once for each enabled creature.
				    FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
				    FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
				    FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;

				    EventManager.Instance.PostEvent("ScrollTick", EventAction.PlaySound, mainLabController.cblManager.audioManager);
				    EventManager.Instance.PostEvent("ScrollTick", EventAction.UnpauseSound, mainLabController.cblManager.audioManager);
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
		}
		
		base.Awake();
		base.OnEnable();
	}

	public void ElementChanged()
	{
	}

	/// <summary>
	/// Marks the list for rebuilding on the next enable and records the current creature as the
	/// initial element.
	/// </summary>
	public void PrepareRebuildElements()
	{
		initialSelectedElement = mainLabController.cblManager.playerInfo.currentCreatureID;
		rebuildCreatureElements = true;

	}

}
