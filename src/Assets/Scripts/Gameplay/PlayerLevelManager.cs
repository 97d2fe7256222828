/*
 * Turns the player's accumulated level points into a two-decimal level and animates the stored
 * level climbing toward it, granting a random unlock each time its whole-number part rises. Update
 * polls every frame and starts the IncrementLevel coroutine when the stored level is below the
 * value NewLevelValue derives; the coroutine steps by 0.01 every 0.3 seconds and redraws the bar.
 * Crossing a whole level calls SelectPrize, which hides the menu canvas, draws an unowned item,
 * records it and stages it through a Show method. prizePanelOpen pauses stepping until
 * ClosePrizePanel clears it, and the save is written once the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerLevelManager : MonoBehaviour
{
	/// <summary>
	/// Scales the square root of level points: 100 points give 0.7 × 10 = 7.00, and 50 points give
	/// round(0.7 × 7.0711, 2) = 4.95.
	/// </summary>
	private const float 			lvlConst = 0.7f;
	private CBLManager 				cblManager;
	/// <summary>
	/// Set by SelectPrize and cleared by ClosePrizePanel; while it is true, IncrementLevel keeps
	/// waiting without advancing the level.
	/// </summary>
	private bool 					prizePanelOpen;
	public	GameObject[] 			levelBars;              //array of newGame's level bars
	public	Text 					prizeWindowTitle;
	public	GameObject 				levelPanelLevelBar;
	public	Canvas 					attractModeCanvas;
	public  Canvas 					playerLevelCanvas;
	public  Canvas 					mainMenuCanvas;
	public 	Canvas 					careerCanvas;
    public 	UI_Panel 				levelPanel;
	public	UI_Panel 				prizePanel;
	public	Text 					prizeText;
	public	GameObject				prizeCustomiser;

	/// <summary>
	/// Canvas hidden while a prize is shown and brought back by ClosePrizePanel and at the end of
	/// IncrementLevel; it keeps its last value when SelectPrize finds neither menu canvas active.
	/// </summary>
	private Canvas 					activeCanvas;
	/// <summary>
	/// Handle of the running IncrementLevel; while it is non-null, Update cannot start a second
	/// run, and it is reset to null only when the coroutine finishes.
	/// </summary>
	private Coroutine 				incrementLevel;
	/// <summary>
	/// Target level computed by NewLevelValue, already rounded to two decimals.
	/// </summary>
	float 							lvlValue;
	/// <summary>
	/// Holds only 0 or 180 for whether the preview's parent is turned; each Show method rotates by
	/// 180 degrees only when this differs from the facing its item needs.
	/// </summary>
	int 							angle;
	
	// Update is called once per frame
	void Update () 
	{
		// The lookup repeats every frame until a CBLManager exists in the scene.
		if (cblManager == null )
			cblManager = FindObjectOfType <CBLManager>();

		// While attract mode is showing, the level panel stays hidden and no level animation
		// starts.
		if (attractModeCanvas.gameObject.activeInHierarchy)
		{
			levelPanel.gameObject.SetActive(false);
		}
		else if (incrementLevel == null && NewLevelValue())
		{
			// Reached only when no animation is running and the stored level lags the
			// points-derived level; the coroutine receives the target captured now, so points
			// earned during the animation are picked up by a later run.
			playerLevelCanvas.gameObject.SetActive(true);
			levelPanel.gameObject.SetActive(true);
			incrementLevel = StartCoroutine(IncrementLevel(lvlValue));
		}
		
	}

	bool NewLevelValue()
	{
		// Looked up again on every call, so the reference is refreshed even after Update has
		// already set it.
		cblManager = FindObjectOfType <CBLManager>();

		lvlValue = (float)System.Math.Round((lvlConst * Mathf.Sqrt((float)cblManager.playerInfo.stats.levelPoints)), 2);
		// Rounding the stored level to the same two decimals keeps this comparison, and the
		// equality test that ends IncrementLevel, working on matching values; stored 4.95 against
		// a target of 4.95 returns false and nothing starts.
		cblManager.playerInfo.stats.level = (float)System.Math.Round(cblManager.playerInfo.stats.level, 2);

		if (cblManager.playerInfo.stats.level < lvlValue)
		{
			return true;
		}
		else return false;
	}

	IEnumerator IncrementLevel(float _lvlValue)
	{
		// Whole-number part before stepping; when it changes after a step, a level-up has
		// happened.
		int _previousLevel = (int)cblManager.playerInfo.stats.level;
		// Child of the level bar whose width is set on each step.
		Transform  _fill = levelPanelLevelBar.transform.FindChild ("Fill Area");

		// The loop ends when the stepped level equals the target exactly; both sides are kept at
		// two decimals by the rounding here and in NewLevelValue.
		while (cblManager.playerInfo.stats.level != _lvlValue){

			// While the prize panel is open the level stays put, but the 0.3 second wait below
			// still runs, so the loop idles until ClosePrizePanel.
			if (!prizePanelOpen)
			{
				// Rounding after each addition keeps repeated 0.01 steps on two-decimal values.
				cblManager.playerInfo.stats.level = (float)System.Math.Round(cblManager.playerInfo.stats.level + 0.01, 2);

				//in news game
				int _barLevel = 0;
				// Fractional part as a percentage: level 3.47 gives 47.
				_barLevel = (int)(  (cblManager.playerInfo.stats.level - (int)cblManager.playerInfo.stats.level) * 100f  );   
				// Maps that percentage onto a 1920-unit width with integer arithmetic: 47 × 1920 /
				// 100 = 90240 / 100 = 902.
				int _barValue = _barLevel * 1920 / 100;
				RectTransform _barRect = _fill.GetComponent<RectTransform>();
				_barRect.sizeDelta = new Vector2(_barValue, 40f);


				// Crossing a whole number, such as 3.99 to 4.00, opens a prize; the new whole
				// level becomes the reference, so the next prize waits for 5.00.
				if(_previousLevel != (int)cblManager.playerInfo.stats.level)
				{
					SelectPrize();
					_previousLevel = (int)cblManager.playerInfo.stats.level;
				}
				//in news game
				levelPanelLevelBar.transform.FindChild ("Text NumberLow").GetComponent<Text>().text = ((int)cblManager.playerInfo.stats.level).ToString();
				// Together with the line above, labels the bar ends with the current whole level
				// and the next one, for example 4 and 5.
				levelPanelLevelBar.transform.FindChild ("Text NumberHigh").GetComponent<Text>().text = ((int)cblManager.playerInfo.stats.level + 1).ToString();
			}
			// Each step takes 0.3 seconds, so rising from 3.00 to 4.95 takes 195 steps, or 58.5
			// seconds, plus any time the prize panel is open.
			yield return new WaitForSeconds(0.3f);
		}

		// Null until SelectPrize has run at least once; otherwise the canvas hidden for the last
		// prize is shown again.
		if (activeCanvas != null)
		{
			activeCanvas.gameObject.SetActive(true);
		}
		playerLevelCanvas.gameObject.SetActive(false);
		// The new level and any unlocks added by SelectPrize are written to the save only here,
		// once the target is reached.
		cblManager.playerInfo.EncryptedXmlSave();
		// Clearing the handle lets Update start a new run on a later frame if level points have
		// grown.
		incrementLevel = null;
		yield break;
	}

	/// <summary>
	/// Hides whichever menu canvas is showing, opens the prize panel and pauses IncrementLevel
	/// through prizePanelOpen, then draws random prizes until one is not yet unlocked.
	/// </summary>
	public void SelectPrize()
	{

		// The main menu takes precedence when both canvases are active; if neither is,
		// activeCanvas keeps its value from an earlier call.
		if (mainMenuCanvas.gameObject.activeInHierarchy)
		{
			activeCanvas = mainMenuCanvas;
		}
		else if (careerCanvas.gameObject.activeInHierarchy)
		{
			activeCanvas = careerCanvas;
		}


		activeCanvas.gameObject.SetActive(false);
		playerLevelCanvas.gameObject.SetActive(true);

		bool newPrize = false;
		int prizeType;
		int prizeToShow;
		System.Random rnd = new System.Random();

		prizePanel.gameObject.SetActive(true);
		prizePanelOpen = true;
		// Resets the preview model so that only the newly won item is displayed on it.
		ClearCustomiser();

		// Repeats until a draw hits an item missing from the unlocked lists, so at least one
		// category must still have a locked item for the loop to end.
		while (newPrize == false)
		{
			// Draws 0 for an attachment, 1 for a shape or 2 for a pattern, with equal odds.
			prizeType = rnd.Next(3);
			switch (prizeType)
			{
				case 0://attachment
					// Next(9) yields 0 to 8 while the cases cover 0 to 7; an 8 matches no case,
					// newPrize stays false and the outer loop draws again.
					int _areaSelect = rnd.Next(9); //number of areas that support random unlocking

					switch (_areaSelect)
					{
						case 0: //eyes are unlocked
							// Draws an index into the eye database; every area below follows the
							// same draw, check and add steps.
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.eyeAttachments.Count);
							newPrize = true;
							// Any match with an owned index marks the draw as a duplicate; an
							// empty owned list leaves newPrize true, so the first draw is
							// accepted.
							foreach (int _eye in cblManager.playerInfo.unlockedItemData.eyeAttachments){
								if (_eye == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								// Recording the index before showing it stops later draws from
								// repeating it; it reaches disk when IncrementLevel saves.
								cblManager.playerInfo.unlockedItemData.eyeAttachments.Add(prizeToShow);
								ShowEye(prizeToShow);
							}
							break;

						case 1:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.noseAttachments.Count);
							newPrize = true;
							foreach (int _nose in cblManager.playerInfo.unlockedItemData.noseAttachments)
							{
								if (_nose == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.noseAttachments.Add(prizeToShow);
								ShowNose(prizeToShow);
							}
							break;
						
						case 2:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.mouthAttachments.Count);
							newPrize = true;
							foreach (int _mouth in cblManager.playerInfo.unlockedItemData.mouthAttachments)
							{
								if (_mouth == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.mouthAttachments.Add(prizeToShow);
								ShowMouth(prizeToShow);
							}
							break;
						
						case 3:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.earAttachments.Count);
							newPrize = true;
							foreach (int _ear in cblManager.playerInfo.unlockedItemData.earAttachments)
							{
								if (_ear == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.earAttachments.Add(prizeToShow);
								ShowEar(prizeToShow);
							}
							break;
						
						case 4:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.armAttachments.Count);
							newPrize = true;
							foreach (int _arm in cblManager.playerInfo.unlockedItemData.armAttachments)
							{
								if (_arm == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.armAttachments.Add(prizeToShow);
								ShowArm(prizeToShow);
							}
							break;
						
						case 5:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.legAttachments.Count);
							newPrize = true;
							foreach (int _leg in cblManager.playerInfo.unlockedItemData.legAttachments)
							{
								if (_leg == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.legAttachments.Add(prizeToShow);
								ShowLeg(prizeToShow);
							}
							break;
						
						// Back and tail prizes use the same steps as the other areas; only their
						// Show methods turn the preview around.
						case 6:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.backAttachments.Count);
							newPrize = true;
							foreach (int _back in cblManager.playerInfo.unlockedItemData.backAttachments)
							{
								if (_back == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.backAttachments.Add(prizeToShow);
								ShowBack(prizeToShow);
							}
							break;
						
						case 7:
							prizeToShow = rnd.Next(cblManager.attachmentDatabase.tailAttachments.Count);
							newPrize = true;
							foreach (int _tail in cblManager.playerInfo.unlockedItemData.tailAttachments)
							{
								if (_tail == prizeToShow){newPrize = false; break;}
								else 
								{
									newPrize = true;
								}
							}
							if (newPrize == true)
							{
								cblManager.playerInfo.unlockedItemData.tailAttachments.Add(prizeToShow);
								ShowTail(prizeToShow);
							}
							break;
					}

					
					break;
				case 1://shape
					// Shapes are drawn from the purchase database rather than the attachment
					// database, with ownership tracked in unlockedItemData.shapes.
					prizeToShow = rnd.Next(cblManager.purchaseDatabase.shapeTypes.Count);
					newPrize = true;
					foreach (int _shape in cblManager.playerInfo.unlockedItemData.shapes) 
					{
						if (_shape == prizeToShow){newPrize = false; break;}
						else 
						{
							newPrize = true;
						}
					}

					if (newPrize == true)
					{
						cblManager.playerInfo.unlockedItemData.shapes.Add(prizeToShow);
						ShowShape(prizeToShow);
					}

					break;
				
				case 2: //pattern
					// Patterns are likewise drawn from the purchase database and are applied as
					// the skin by ShowPattern.
					prizeToShow = rnd.Next(cblManager.purchaseDatabase.shapePatterns.Count);
					newPrize = true;
					foreach (int _pattern in cblManager.playerInfo.unlockedItemData.patterns) 
					{
						if (_pattern == prizeToShow){newPrize = false; break;}
						else 
						{
							newPrize = true;
						}
					}

					if (newPrize == true)
					{
						cblManager.playerInfo.unlockedItemData.patterns.Add(prizeToShow);
						ShowPattern(prizeToShow);
					}
					
					break;
			}
		}
		// After the model is built, every attachment object and all of its descendants are moved
		// to layer 15; GetComponentsInChildren also returns the attachment's own Transform.
		Attachment[] _attachment = prizeCustomiser.GetComponentsInChildren<Attachment>();
		foreach ( Attachment attachmentPart in  _attachment)
		{
			attachmentPart.gameObject.layer = 15;
			Transform[] _child = attachmentPart.GetComponentsInChildren<Transform>();
			foreach (Transform child in _child)
			{
				child.gameObject.layer = 15;
			}
		}
							
	}

	/// <summary>
	/// Zeroes every attachment selection and its colours, the skin and the base colours, applies
	/// them through OnChangeAttachment, then resets the shape, leaving a default model for the
	/// prize.
	/// </summary>
	void ClearCustomiser()
	{

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedEyes = 0;
		_ch.features.eyeColours = new AttachmentColours();

		_ch.features.selectedNose = 0;
		_ch.features.noseColours = new AttachmentColours();

		_ch.features.selectedMouth = 0;
		_ch.features.mouthColours = new AttachmentColours();

		_ch.features.selectedEars = 0;
		_ch.features.earColours = new AttachmentColours();

		_ch.features.selectedArms = 0;
		_ch.features.armColours = new AttachmentColours();

		_ch.features.selectedLegs = 0;
		_ch.features.legColours = new AttachmentColours();

		_ch.features.selectedBack = 0;
		_ch.features.backColours = new AttachmentColours();

		_ch.features.selectedTail = 0;
		_ch.features.tailColours = new AttachmentColours();

		_ch.features.selectedSkin = 0;

		_ch.features.baseShapeColours.primaryColourIndex = 0;
		_ch.features.baseShapeColours.secondaryColourIndex = 0;

		// Called after all fields are set, matching the order the Show methods use.
		_ch.OnChangeAttachment();

		ShapeCustomiser _shapeCstm = prizeCustomiser.GetComponent<ShapeCustomiser>();
		_shapeCstm.ResetShape();

	}

	/// <summary>
	/// Puts the unlocked eye index on the preview at scale 50, faces the model forward, gives it
	/// two different random colours and shows its database name; ShowNose through ShowTail follow
	/// the same steps for their own area.
	/// </summary>
	void ShowEye (int nList)
	{
		
		prizeWindowTitle.text = "Eyes Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedEyes = nList;
		_ch.features.eyesScale = 50;
			
		// Front-facing items need an angle of 0, so a preview turned for a back or tail prize is
		// turned back by another 180 degrees.
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		// Redraws until the secondary colour differs from the primary, so the colour database
		// needs at least two entries or this loop never ends.
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.eyeColours.primaryColourIndex = primaryColour;
		_ch.features.eyeColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		// nList must be a valid index into eyeAttachments, which holds when SelectPrize draws it
		// from that list's count.
		prizeText.text = cblManager.attachmentDatabase.eyeAttachments[nList].name;

		Debug.Log("Eye n: " + nList);
	}

	void ShowNose (int nList)
	{
		
		prizeWindowTitle.text = "Nose Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedNose = nList;
		_ch.features.noseScale = 50;
			
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.noseColours.primaryColourIndex = primaryColour;
		_ch.features.noseColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.noseAttachments[nList].name;

		Debug.Log("Nose n: " + nList);
	}

	void ShowMouth (int nList)
	{
		
		prizeWindowTitle.text = "Mouth Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedMouth = nList;
		_ch.features.mouthScale = 50;
			
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.mouthColours.primaryColourIndex = primaryColour;
		_ch.features.mouthColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.mouthAttachments[nList].name;

		Debug.Log("Mouth n: " + nList);
	}

	void ShowEar (int nList)
	{
		
		prizeWindowTitle.text = "Ears Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedEars = nList;
		_ch.features.earsScale = 50;
			
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.earColours.primaryColourIndex = primaryColour;
		_ch.features.earColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.earAttachments[nList].name;

		Debug.Log("Ear n: " + nList);
	}

	void ShowArm (int nList)
	{
		
		prizeWindowTitle.text = "Arms Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedArms = nList;
		_ch.features.armsScale = 50;
			
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.armColours.primaryColourIndex = primaryColour;
		_ch.features.armColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.armAttachments[nList].name;

		Debug.Log("Arm n: " + nList);
	}

	void ShowLeg (int nList)
	{
		
		prizeWindowTitle.text = "Legs Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedLegs = nList;
		_ch.features.legsScale = 50;
			
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.legColours.primaryColourIndex = primaryColour;
		_ch.features.legColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.legAttachments[nList].name;

		Debug.Log("Leg n: " + nList);
	}

	void ShowBack (int nList)
	{
		
		prizeWindowTitle.text = "Back Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedBack = nList;
		_ch.features.backScale = 50;
			
		// Back items are shown from behind, so the preview is turned 180 degrees once and angle
		// records the turn.
		if (angle == 0)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 180;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.backColours.primaryColourIndex = primaryColour;
		_ch.features.backColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.backAttachments[nList].name;

		Debug.Log("Back n: " + nList);
	}

	void ShowTail (int nList)
	{
		
		prizeWindowTitle.text = "Tail Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedTail = nList;
		_ch.features.tailScale = 50;
			
		// The tail uses the same rear-facing turn as ShowBack.
		if (angle == 0)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 180;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.tailColours.primaryColourIndex = primaryColour;
		_ch.features.tailColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();
		
		prizeText.text = cblManager.attachmentDatabase.tailAttachments[nList].name;

		Debug.Log("Tail n: " + nList);
	}


	void ShowShape (int nList)
	{
		
		prizeWindowTitle.text = "Shape Unlocked";

		ShapeCustomiser shapeCustomiser = prizeCustomiser.GetComponent<ShapeCustomiser>();
		

		// Shape prizes go through ShapeCustomiser with the arguments nList and 100, and they get
		// no random colours.
		shapeCustomiser.SliderChange(nList, 100);
		
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		prizeText.text = cblManager.purchaseDatabase.shapeTypes[nList].name;

		Debug.Log("Shape n: " + nList);
	}

	void ShowPattern (int nList)
	{
		
		prizeWindowTitle.text = "Pattern Unlocked";

		AttachmentCustomiser _ch = prizeCustomiser.GetComponent<AttachmentCustomiser>();

		_ch.features.selectedSkin = nList;
		// The chosen pattern becomes the skin, tiled five times in each direction and coloured
		// through the base shape colours.
		_ch.features.skinTiling = new Vector2(5f,5f);
			
		if (angle == 180)
		{
			prizeCustomiser.transform.parent.gameObject.transform.Rotate( new Vector3(0f, 1f, 0f), 180f);
			angle = 0;
		}
		
		System.Random rnd = new System.Random();
		int max = _ch.colourDatabase.colours.Length;
		int primaryColour = rnd.Next(max);
		int secondaryColour;
		
		do{
			secondaryColour = rnd.Next(max);
		}while(primaryColour==secondaryColour);

		_ch.features.baseShapeColours.primaryColourIndex = primaryColour;
		_ch.features.baseShapeColours.secondaryColourIndex = secondaryColour;

		_ch.OnChangeAttachment();

		prizeText.text = cblManager.purchaseDatabase.shapePatterns[nList].name;

		Debug.Log("Pattern n: " + nList);
	}

	/// <summary>
	/// Undoes SelectPrize's canvas swap and clears prizePanelOpen, which lets the waiting
	/// IncrementLevel loop resume stepping on its next pass.
	/// </summary>
	public void ClosePrizePanel ()
	{
		activeCanvas.gameObject.SetActive(true);
		playerLevelCanvas.gameObject.SetActive(false);
		prizePanel.gameObject.SetActive(false);
		prizePanelOpen = false;
	}

}
