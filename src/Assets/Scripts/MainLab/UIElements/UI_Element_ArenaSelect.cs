using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_Element_ArenaSelect : UI_Element, IPurchasable {
	public UI_Panel unlockArenaPanel; 
	public UI_Panel_CreatureSelect creatureSelectPanel;
	public MainLabController_v2 mainLabController;
	public BattleController battleController;

	public string screenImagePath;
	Texture _screenTexture;

	public MeshRenderer screenRenderer;
	public MeshRenderer multiScreenRenderer;
	Color _highlightedColor = new Color(0.56078434f, 0.56078434f, 0.56078434f, 1f);
	Color _lockedColor = new Color(0.3254902f, 0.3254902f, 0.3254902f, 1f);
	Color _bronze = new Color (0.7490196f, 0.4470588f, 0.1333333f, 1f);
	Color _silver = new Color (0.6901961f, 0.7450981f, 0.772549f, 1f);
	Color _gold = new Color (1f, 0.8392157f, 0f, 1f);

	public int arenaID; //for use with cblManager.playerInfo.arenaData[...]
	public GameObject arenaTypeIcon;
	public GameObject arenaLockedIcon;
	public GameObject arenaRandomIcon;
	public bool CareerMode;
	public GameObject medalBackground;
	public GameObject[] singleMedals;
	public GameObject[] doubleMedals;
	public GameObject[] tripleMedals;

	Job _EnableScreenImageJob;

	public UI_Window_PurchaseInfo purchaseInfo;
	public UI_Panel CareerPanel;

	
	
	void Start() {
		if (scrollViewNumber != 0 && !CareerMode) {
		string goName1 = string.Empty;
		for (int i = 0; i < GameObject.Find("Panel ArenaSelect").transform.childCount; i++) {
			goName1 = GameObject.Find("Panel ArenaSelect").transform.GetChild(i).name;
			if (goName1 == "Medal Background") {
				medalBackground = GameObject.Find("Panel ArenaSelect").transform.GetChild(i).gameObject;
				break;}}

		string goName2 = string.Empty;
		for (int i = 0; i < medalBackground.transform.childCount; i++) {
			goName2 = medalBackground.transform.GetChild (i).name;
			if (goName2 == "Medal Bronze Single") {
				singleMedals [0] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Silver Single") {
				singleMedals [1] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Gold Single") {
				singleMedals [2] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Bronze Double") {
				doubleMedals [0] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Silver Double") {
				doubleMedals [1] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Gold Double") {
				doubleMedals [2] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Bronze Triple") {
				tripleMedals [0] = medalBackground.transform.GetChild (i).gameObject;

			} else if (goName2 == "Medal Silver Triple") {
				tripleMedals [1] = medalBackground.transform.GetChild (i).gameObject;
                
			} else if (goName2 == "Medal Gold Triple") {
				tripleMedals [2] = medalBackground.transform.GetChild (i).gameObject;

	            		}}}}
	void OnEnable() {
		_screenTexture = Resources.Load<Texture>(screenImagePath);

		if (scrollViewNumber == 0) {
			multiScreenRenderer.materials[0].SetColor( "_Colour", Color.black );
			multiScreenRenderer.materials[2].SetColor( "_Colour", _highlightedColor );
			multiScreenRenderer.materials[3].SetColor( "_Colour", Color.black );
		}
		
		if (scrollViewNumber != 0) {
			if (mainLabController.cblManager.playerInfo.arenaData[arenaID].unlocked == true) {
				UnlockElement(); 
			} else {
				LockElement();
			}

		}
	}

	public override void UnlockElement() {
		base.UnlockElement();
		Purchase();	
	}
	
	protected override void HighlightActive() {
		base.HighlightActive();
		
		mainLabController.cblManager.audioController.PlayMonitorStatic();
		
		if(scrollViewNumber == 0){
			screenRenderer.material.color = Color.black;
			locked = false;

		} else {
			if (locked == false) {
				arenaLockedIcon.SetActive (false);
				screenRenderer.material.color = _highlightedColor;
			} else {
				arenaLockedIcon.SetActive (true);
				screenRenderer.material.color = _lockedColor;
			}
			screenRenderer.material.mainTexture = Resources.Load<Texture>(screenImagePath);
		}

		purchaseInfo.IsEnabled = locked;
		purchaseInfo.currentElement = this;
		purchaseInfo.purchaseCostText.text = mainLabController.cblManager.purchaseDatabase.arenas[0].DNAcost.ToString();
		_EnableScreenImageJob = new Job(EnableScreenImage(), true); 
	}
	
	IEnumerator EnableScreenImage() {
		screenRenderer.material.mainTexture = _screenTexture; 
		
		yield return new WaitForSeconds(0.15f);
		
		if (locked == false) {
			arenaTypeIcon.SetActive(true);
		} else {
			arenaLockedIcon.SetActive(true);
		}

		if (scrollViewNumber != 0) {
			if (locked == false) {
				if (CareerMode == false) {
					ToggleMedalsBasedOnRating ();
				}
			}
		}

		if (scrollViewNumber == 0) {
			arenaRandomIcon.SetActive(true);
		}

		screenRenderer.enabled = true;
	}
	


	void ToggleMedalsBasedOnRating() {
		medalBackground.SetActive (true);


		medalBackground.transform.FindChild ("Medal Single").GetComponent<Image> ().color = _bronze;
		medalBackground.transform.FindChild ("Medal Double").GetComponent<Image> ().color = _bronze;
		medalBackground.transform.FindChild ("Medal Triple").GetComponent<Image> ().color = _bronze;
		

		for (int i = 0; i < singleMedals.Length; i++) {
			switch (mainLabController.cblManager.playerInfo.arenaData[arenaID].arenaRating[i])
			{
			case 1:
				switch (i) {
				case 0:
					singleMedals [0].SetActive (true);

					break;
				case 1:
					doubleMedals [0].SetActive (true);

					break;
				case 2:
					tripleMedals [0].SetActive (true);

					break;
				}
				break;
			case 2:
				switch (i) {
				case 0:
					singleMedals [1].SetActive (true);
					GameObject.Find ("Medal Single").GetComponent<Image> ().color = _silver;

					break;
				case 1:
					doubleMedals [1].SetActive (true);
					GameObject.Find ("Medal Double").GetComponent<Image> ().color = _silver;

					break;
				case 2:
					tripleMedals [1].SetActive (true);
					GameObject.Find ("Medal Triple").GetComponent<Image> ().color = _silver;

					break;
				}
				break;
			case 3:
				switch (i) {
				case 0:
					singleMedals [2].SetActive (true);
					GameObject.Find ("Medal Single").GetComponent<Image> ().color = _gold;

					break;
				case 1:
					doubleMedals [2].SetActive (true);
					GameObject.Find ("Medal Double").GetComponent<Image> ().color = _gold;

					break;
				case 2:
					tripleMedals [2].SetActive (true);
					GameObject.Find ("Medal Triple").GetComponent<Image> ().color = _gold;

					break;
				}
				break;
			default:
				break;
			}
		}
	}
	
	protected override void HighlightNonActive() {
		if (_EnableScreenImageJob != null) _EnableScreenImageJob.kill();

		base.HighlightNonActive();
		arenaTypeIcon.SetActive(false);
		arenaLockedIcon.SetActive (false);
			
		if (scrollViewNumber != 0) {
			arenaRandomIcon.SetActive (false);
			if (CareerMode == false) {
				medalBackground.SetActive (false);
				
				for (int i = 0; i < singleMedals.Length; i++) {
					singleMedals [i].SetActive (false);
					doubleMedals [i].SetActive (false);
					tripleMedals [i].SetActive (false);
				}
			}
		}
		screenRenderer.enabled = false;
	}
	
	protected override void Selected() {
		base.Selected();
		
		if (scrollViewNumber == 0)
		{
			if (CareerMode == false) {
				if (mainLabController.randomisationTutorial.tutorialInProgress == true) {
					mainLabController.randomisationTutorial.NextPanel();
				}
				battleController.SetArenaRandomly();
				GoToCreatureSelect();
				arenaRandomIcon.SetActive(false);
				


				TrackActivity.Track("Arena_Selected", "arena_name", "random");
			} else {
				battleController.SetArenaRandomly();
				mainLabController.CameraCrossFade("Career");
				mainLabController.ReceiveNextPanel(CareerPanel);
				arenaRandomIcon.SetActive(false);
			}
		} else {
			if (locked == false) {
				if (CareerMode == false) {
					battleController.SetArena(arenaID);
					GoToCreatureSelect();
					
					

					TrackActivity.Track("Arena_Selected", "arena_name", mainLabController.cblManager.sceneDatabase.battleArenas[arenaID]);
					if (mainLabController.randomisationTutorial.tutorialInProgress == true) {
						mainLabController.randomisationTutorial.NextPanel();
					}
				} else {
					battleController.SetArena(arenaID);
					mainLabController.CameraCrossFade("Career");
					mainLabController.ReceiveNextPanel(CareerPanel);
				}

			} else {
				AttemptPurchase();
			}
		}

	}
	
	void GoToCreatureSelect() {
		_EnableScreenImageJob.kill();
		creatureSelectPanel.FindOpponent = true;
		mainLabController.ReceiveNextCamera("QuickBattle_CreatureSelect");
		mainLabController.ReceiveNextPanel(creatureSelectPanel);
		multiScreenRenderer.materials[2].SetColor( "_Colour", Color.black );
	}
	
	protected override void OnDisable() {
		if (screenRenderer != null) {
			screenRenderer.enabled = false;

			screenRenderer.material.SetTexture(0, null);

			multiScreenRenderer.materials[2].SetColor( "_Colour", Color.black );

			if(arenaTypeIcon != null){
				arenaTypeIcon.SetActive(false);
			}
		}
	}

	public void AttemptPurchase() {
		purchaseInfo.noYDnaPanel.cancelPanel  = purchaseInfo.mainLabController.currentPanel;
		
		if (purchaseInfo.mainLabController.cblManager.playerInfo.xDNA >= purchaseInfo.mainLabController.cblManager.purchaseDatabase.arenas[0].DNAcost) {
			purchaseInfo.ShowConfirmPurchasePanel(purchaseInfo.mainLabController.cblManager.purchaseDatabase.arenas[0]);
		} else {
			purchaseInfo.ShowNotEnoughXDnaPanel();
		}
	}

	public void Purchase() {
		if (purchaseInfo.mainLabController.cblManager.playerInfo.arenaData[arenaID].unlocked == false) {
			purchaseInfo.mainLabController.cblManager.playerInfo.arenaData[arenaID].unlocked = true;

			if (!purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress) {
                # if UNITY_WEBPLAYER || UNITY_ANDROID || UNITY_IOS || UNITY_IPHONE 
				purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
                #endif
			}

			purchaseInfo.purchaseableItem.name = mainLabController.cblManager.sceneDatabase.battleArenas[arenaID];
			TrackActivity.TrackDnaSpend("X_DNA_Spent", purchaseInfo.purchaseableItem);
		}
	}
}
