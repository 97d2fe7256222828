/*
 * Raises the player's stored level toward the level implied by their level points, animating a
 * fill bar and awarding one random unlock each time a whole level is crossed. Start computes the
 * target and, only when the stored level is lower, starts a coroutine that adds 0.01 per tick,
 * resizes the bar, refreshes the level labels and calls SelectPrize on each integer crossing.
 * SelectPrize redraws a category and an index until it hits an item missing from the player's
 * unlocked lists, records it and previews it in the prize window. Update spins that preview while
 * the window is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class InBattleLevelManager : MonoBehaviour
{
	/// <summary>
	/// Scale in the target level, round(0.7 × √levelPoints, 2); for example 100 points gives 7.00
	/// and 50 points gives 4.95.
	/// </summary>
	private const float lvlConst = 0.7f;
	/// <summary>
	/// Must have a child named "Fill Area" that has a child named "Fill"; IncrementLevel finds
	/// these by name and resizes Fill.
	/// </summary>
	public GameObject levelBar;
	public Text actualLevel;
	public Text nextLevel;
	/// <summary>
	/// Carries the AttachmentCustomiser and ShapeCustomiser used for the prize preview; Update
	/// rotates its parent, not this object.
	/// </summary>
	public GameObject prizeCustomiser;
	public GameObject prizeWindow;
	public Text prizeText;
	public Text prizeWindowTitle;
	/// <summary>
	/// Width given to the Fill rect for a full fractional level; with 200, a level of x.37 gets a
	/// width of 74.
	/// </summary>
	public int fillBarValueFilled;
	/// <summary>
	/// Degrees added to angle per second while the prize window is active.
	/// </summary>
	public float prizeRotationSpeed;
	/// <summary>
	/// Seconds waited between 0.01 level steps, so crossing one whole level takes 100 times this
	/// value.
	/// </summary>
	public float levelAnimationWaitingTime;

	/// <summary>
	/// Set in NewLevelValue; IncrementLevel and SelectPrize rely on it being assigned there before
	/// they run.
	/// </summary>
	private CBLManager cblManager;
	/// <summary>
	/// Target level from NewLevelValue, rounded to two decimals.
	/// </summary>
	private float lvlValue;
    /// <summary>
    /// Accumulated rotation in degrees, kept within 0 to 360 by Update.
    /// </summary>
    private float angle;

	// Use this for initialization
	private void Start()
	{
		// NewLevelValue must run first because it also caches cblManager; if the stored level is
		// already at or above the target, nothing animates and nothing is saved.
		if (NewLevelValue())
		{
			// A coroutine lets each 0.01 step wait levelAnimationWaitingTime before the next one.
			StartCoroutine(IncrementLevel(lvlValue));
		}
	}

    // Update is called once per frame
    void Update()
    {
        // Only spins the preview while the prize window is shown, which SelectPrize turns on.
        if (prizeWindow.gameObject.activeInHierarchy)
        {
            angle += prizeRotationSpeed * Time.deltaTime;
            Debug.Log((prizeRotationSpeed * Time.deltaTime).ToString());

            // Wrap back into 0 to 360 so the value doesn't keep growing.
            if (angle >= 360)
            {
                angle -= 360;
            }

            // Transform.Rotate adds to the current orientation, so each frame applies angle as a
            // further turn about Y on the customiser's parent.
            prizeCustomiser.transform.parent.gameObject.transform.Rotate(new Vector3(0, 1, 0), angle);
        }
    }


	private bool NewLevelValue()
	{
		// Needs a CBLManager in the scene; its playerInfo stats supply both the level points and
		// the stored level.
		cblManager = FindObjectOfType<CBLManager>();
		lvlValue = (float)System.Math.Round(lvlConst * Mathf.Sqrt(cblManager.playerInfo.stats.levelPoints), 2);
		// Rounding the stored level to two decimals puts it on the same 0.01 grid as lvlValue, so
		// the coroutine's 0.01 steps can land on the target and its loop can end.
		cblManager.playerInfo.stats.level = (float)System.Math.Round(cblManager.playerInfo.stats.level, 2);

        // A stored level equal to or above the target returns false.
        if (cblManager.playerInfo.stats.level < lvlValue)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Steps the stored level by 0.01 until it equals _lvlValue, updating the bar and labels and
	/// calling SelectPrize on every whole-level crossing.
	/// </summary>
	private IEnumerator IncrementLevel(float _lvlValue)
	{
		// Integer part at the start; a later change in it marks a level-up.
		int _previousLevel = (int)cblManager.playerInfo.stats.level;
		// FindChild only searches direct children by name, so the hierarchy levelBar > Fill Area >
		// Fill must match exactly.
		Transform _fill = levelBar.transform.FindChild("Fill Area").transform.FindChild("Fill");

		// Exact float comparison; it ends only because both sides are rounded to two decimals.
		while (cblManager.playerInfo.stats.level != _lvlValue)
		{
			// Rounding after each step keeps accumulated float error off the value; for example
			// 4.99 + 0.01 is rounded to 5.00.
			cblManager.playerInfo.stats.level = (float)System.Math.Round(cblManager.playerInfo.stats.level + 0.01, 2);

			int _barLevel = 0;
            // Hundredths of the fractional part: 4.37 gives about 37 after the int cast truncates,
            // and 5.00 gives 0, so the bar empties on each new level.
            _barLevel = (int)((cblManager.playerInfo.stats.level - (int)cblManager.playerInfo.stats.level) * 100);
			// Integer arithmetic: with fillBarValueFilled 200 and a bar level of 37, 37 × 200 /
			// 100 = 74.
			int _barValue = _barLevel * fillBarValueFilled / 100;
			RectTransform _barRect = _fill.GetComponent<RectTransform>();
			// Pivot on the left edge so changing the width grows the bar rightwards from a fixed
			// left side.
			_barRect.pivot = new Vector2(0, 0.5f);
			// Sets the width along the horizontal axis relative to the current anchors.
			_barRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _barValue);
			
			// The integer part changed, for example 4.99 to 5.00, so one prize is awarded for this
			// whole level.
			if (_previousLevel != (int)cblManager.playerInfo.stats.level)
			{
                //codigo def. para dar premios
                SelectPrize();
				// Update the marker so the same level isn't rewarded again on the next step.
				_previousLevel = (int)cblManager.playerInfo.stats.level;
			}

            // Labels show the current whole level and the one after it, for example 5 and 6 at
            // 5.42.
            actualLevel.text = ((int)cblManager.playerInfo.stats.level).ToString();
            nextLevel.text = ((int)cblManager.playerInfo.stats.level + 1).ToString();
			yield return new WaitForSeconds(levelAnimationWaitingTime);
		}
		// Persist the final level only once the animation has reached the target.
		cblManager.playerInfo.EncryptedXmlSave();
	}

    /// <summary>
    /// Opens the prize window, resets the preview, then loops drawing a random unlockable until one
    /// is found that the player doesn't own yet. It records it in playerInfo.unlockedItemData and
    /// shows it.
    /// </summary>
    public void SelectPrize()
	{
        // Stays false until a draw lands on an item that isn't unlocked yet; the outer loop
        // repeats until then.
        bool acaboForBool = false;
        int n;
        int nList;
        System.Random gen = new System.Random();
        // Activating the window here is also what makes Update start spinning the preview.
        prizeWindow.gameObject.SetActive(true);

        // Reset first so only the newly won item appears on the preview.
        ClearCustomiser();

        while (!acaboForBool)
        {
            // Next(3) returns 0 to 2: 0 picks an attachment for a random body slot, 1 a base shape
            // and 2 a pattern.
            n = gen.Next(3);

		    switch (n)
			{
			case 0:
				// Dar Item Aleatorio
				int m = gen.Next(9);
				switch(m)
				{
				case 0:
                    // Random index into the eye database; each slot below repeats this draw,
                    // duplicate check, add and show sequence with its own lists.
                    nList = gen.Next(cblManager.attachmentDatabase.eyeAttachments.Count);

                        // Preset to true so that an empty unlocked list accepts the draw without
                        // entering the loop.
                        acaboForBool = true;
                        // Ends with the flag false exactly when nList is already in the unlocked
                        // list, and true otherwise.
                        foreach (int list in cblManager.playerInfo.unlockedItemData.eyeAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            // Record the unlock on playerInfo, then fill the preview and texts for
                            // it.
                            cblManager.playerInfo.unlockedItemData.eyeAttachments.Add(nList);
                            ShowEye(nList);
                        }
					break;
				case 1:
                    nList = gen.Next(cblManager.attachmentDatabase.noseAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.noseAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.noseAttachments.Add(nList);
                            ShowNose(nList);
                        }
					break;
				case 2:
                    nList = gen.Next(cblManager.attachmentDatabase.mouthAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.mouthAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.mouthAttachments.Add(nList);
                            ShowMouth(nList);
                        }
					break;
				case 3:
                    nList = gen.Next(cblManager.attachmentDatabase.earAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.earAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.earAttachments.Add(nList);
                            ShowEar(nList);
                        }
					break;
				case 4:
                    nList = gen.Next(cblManager.attachmentDatabase.armAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.armAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.armAttachments.Add(nList);
                            ShowArm(nList);
                        }
					break;
				case 5:
                    nList = gen.Next(cblManager.attachmentDatabase.legAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.legAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.legAttachments.Add(nList);
                            ShowLeg(nList);
                        }
					break;
				case 6:
                    nList = gen.Next(cblManager.attachmentDatabase.backAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.backAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.backAttachments.Add(nList);
                            ShowBack(nList);
                        }
					break;
				case 7:
                    nList = gen.Next(cblManager.attachmentDatabase.tailAttachments.Count);

                        acaboForBool = true;
                        foreach (int list in cblManager.playerInfo.unlockedItemData.tailAttachments)
                        {
                            if (list == nList)
                            {
                                acaboForBool = false;
                                break;
                            }
                            else
                            {
                                acaboForBool = true;
                            }
                        }

                        if (acaboForBool)
                        {
                            cblManager.playerInfo.unlockedItemData.tailAttachments.Add(nList);
                            ShowTail(nList);
                        }
					break;
				}
				break;
			case 1:
                // Base shapes draw from purchaseDatabase.shapeTypes and are checked against the
                // shapes unlock list.
                nList = gen.Next(cblManager.purchaseDatabase.shapeTypes.Count);
                    
                    acaboForBool = true;
                    foreach (int list in cblManager.playerInfo.unlockedItemData.shapes)
                    {
                        if (list == nList)
                        {
                            acaboForBool = false;
                            break;
                        }
                        else
                        {
                            acaboForBool = true;
                        }
                    }

                    if (acaboForBool)
                    {
                        cblManager.playerInfo.unlockedItemData.shapes.Add(nList);
                        ShowShape(nList);
                    }
				break;
			case 2:
                    // Patterns draw from purchaseDatabase.shapePatterns and are checked against
                    // the patterns unlock list.
                    nList = gen.Next(cblManager.purchaseDatabase.shapePatterns.Count);

                     acaboForBool = true;
                     foreach (int list in cblManager.playerInfo.unlockedItemData.patterns)
                     {
                        if (list == nList)
                        {
                            acaboForBool = false;
                            break;
                        }
                        else
                        {
                            acaboForBool = true;
                        }
                    }

                    if (acaboForBool)
                    {
                        cblManager.playerInfo.unlockedItemData.patterns.Add(nList);
                        ShowPattern(nList);
                    }
				break;
			}
        }

        // Runs after the preview is built, so it reaches the attachments the Show method just
        // applied.
        Attachment[] aux = prizeCustomiser.GetComponentsInChildren<Attachment>();
        foreach (Attachment a in aux)
        {
            // Setting a GameObject's layer doesn't change its children, so every descendant is
            // also moved to layer 5 below.
            a.gameObject.layer = 5;

            // GetComponentsInChildren includes the attachment's own Transform as well as all its
            // descendants.
            Transform[] children = a.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                child.gameObject.layer = 5;
            }
        }
	}

    /// <summary>
    /// Puts the preview customiser back to index 0 in every attachment slot and skin, with fresh
    /// colour settings. It then applies the change and resets the shape, so nothing from an earlier
    /// prize stays visible.
    /// </summary>
    void ClearCustomiser()
    {
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();

        //eyes
        customiser.features.selectedEyes = 0;
        // A new AttachmentColours object drops any colour indices set by an earlier Show call.
        customiser.features.eyeColours = new AttachmentColours();

        //nose
        customiser.features.selectedNose = 0;
        customiser.features.noseColours = new AttachmentColours();

        //mouth
        customiser.features.selectedMouth = 0;
        customiser.features.mouthColours = new AttachmentColours();

        //ears
        customiser.features.selectedEars = 0;
        customiser.features.earColours = new AttachmentColours();

        //arms
        customiser.features.selectedArms = 0;
        customiser.features.armColours = new AttachmentColours();

        //legs
        customiser.features.selectedLegs = 0;
        customiser.features.legColours = new AttachmentColours();

        //back
        customiser.features.selectedBack = 0;
        customiser.features.backColours = new AttachmentColours();

        //tail
        customiser.features.selectedTail = 0;
        customiser.features.tailColours = new AttachmentColours();

        // Skin and base shape colours are reset separately, since ShowPattern writes to them.
        customiser.features.selectedSkin = 0;
        customiser.features.baseShapeColours.primaryColourIndex = 0;
        customiser.features.baseShapeColours.secondaryColourIndex = 0;

        // Apply the reset features to the preview before the shape is reset.
        customiser.OnChangeAttachment();

        ShapeCustomiser ShapeCustomiser = prizeCustomiser.GetComponent<ShapeCustomiser>();
        ShapeCustomiser.ResetShape();
    }

    /// <summary>
    /// Shows an unlocked eye attachment on the preview: selects the index, sets a fixed scale,
    /// picks two distinct random colours, applies them and writes the item's name. The other
    /// attachment Show methods follow the same steps for their own slot and database list.
    /// </summary>
    void ShowEye(int nList)
    {
        prizeWindowTitle.text = "Eyes Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedEyes = nList;
        // Fixed preview scale for this slot; each attachment Show method uses 50.
        customiser.features.eyesScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        // Primary and secondary colours are drawn separately; the do-while redraws j until it
        // differs from i, so the colour database needs at least two colours for the loop to exit.
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.eyeColours.primaryColourIndex = i;
        customiser.features.eyeColours.secondaryColourIndex = j;
        // Apply only after all features are set so the preview rebuilds once with them.
        customiser.OnChangeAttachment();
        // nList came from Next over this same list's Count, so it indexes within it when the list
        // is not empty.
        prizeText.text = cblManager.attachmentDatabase.eyeAttachments[nList].name;
        Debug.Log("Eye n: " + nList);
    }

    /// <summary>
    /// Same steps as ShowEye for the nose slot and nose database.
    /// </summary>
    void ShowNose(int nList)
    {
        prizeWindowTitle.text = "Nose Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedNose = nList;
        customiser.features.noseScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.noseColours.primaryColourIndex = i;
        customiser.features.noseColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.noseAttachments[nList].name;
        Debug.Log("Nose n: " + nList);
    }

    /// <summary>
    /// Same steps as ShowEye for the mouth slot and mouth database.
    /// </summary>
    void ShowMouth(int nList)
    {
        prizeWindowTitle.text = "Mouth Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedMouth = nList;
        customiser.features.mouthScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.mouthColours.primaryColourIndex = i;
        customiser.features.mouthColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.mouthAttachments[nList].name;
        Debug.Log("Mouth n: " + nList);
    }

    /// <summary>
    /// Same steps as ShowEye for the ear slot and ear database.
    /// </summary>
    void ShowEar(int nList)
    {
        prizeWindowTitle.text = "Ears Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedEars = nList;
        customiser.features.earsScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.earColours.primaryColourIndex = i;
        customiser.features.earColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.earAttachments[nList].name;
        Debug.Log("Ear n: " + nList);
    }

    /// <summary>
    /// Same steps as ShowEye for the arm slot and arm database.
    /// </summary>
    void ShowArm(int nList)
    {
        prizeWindowTitle.text = "Arms Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedArms = nList;
        customiser.features.armsScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.armColours.primaryColourIndex = i;
        customiser.features.armColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.armAttachments[nList].name;
        Debug.Log("Arm n: " + nList);
    }

    /// <summary>
    /// Same steps as ShowEye for the leg slot and leg database.
    /// </summary>
    void ShowLeg(int nList)
    {
        prizeWindowTitle.text = "Legs Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedLegs = nList;
        customiser.features.legsScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.legColours.primaryColourIndex = i;
        customiser.features.legColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.legAttachments[nList].name;
        Debug.Log("Leg n: " + nList);
    }
    /// <summary>
    /// Same steps as ShowEye for the back slot and back database.
    /// </summary>
    void ShowBack(int nList)
    {
        prizeWindowTitle.text = "Back Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedBack = nList;
        customiser.features.backScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.backColours.primaryColourIndex = i;
        customiser.features.backColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.backAttachments[nList].name;
        Debug.Log("Back n: " + nList);
    }

    /// <summary>
    /// Same steps as ShowEye for the tail slot and tail database.
    /// </summary>
    void ShowTail(int nList)
    {
        prizeWindowTitle.text = "Tail Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedTail = nList;
        customiser.features.tailScale = 50.0f;
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.tailColours.primaryColourIndex = i;
        customiser.features.tailColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.attachmentDatabase.tailAttachments[nList].name;
        Debug.Log("Tail n: " + nList);
    }

    /// <summary>
    /// Passes the shape index and the value 100 to ShapeCustomiser.SliderChange, then shows the
    /// name from purchaseDatabase.shapeTypes.
    /// </summary>
    void ShowShape(int nList)
    {
        prizeWindowTitle.text = "Shape Unlocked";
        ShapeCustomiser Shape = prizeCustomiser.GetComponent<ShapeCustomiser>();
        Shape.SliderChange(nList, 100);

        prizeText.text = cblManager.purchaseDatabase.shapeTypes[nList].name;
        Debug.Log("Shape n: " + nList);
    }

    /// <summary>
    /// Applies the pattern as the preview's skin with a 5 by 5 tiling and two distinct random
    /// base-shape colours, then shows the name from purchaseDatabase.shapePatterns.
    /// </summary>
    void ShowPattern(int nList)
    {
        prizeWindowTitle.text = "Pattern Unlocked";
        AttachmentCustomiser customiser = prizeCustomiser.GetComponent<AttachmentCustomiser>();
        customiser.features.selectedSkin = nList;
        customiser.features.skinTiling = new Vector2(5, 5);
        System.Random rand = new System.Random();
        int colourSize = customiser.colourDatabase.colours.Length;
        int i = rand.Next(colourSize), j;
        do
        {
            j = rand.Next(colourSize);
        } while (i == j);
        customiser.features.baseShapeColours.primaryColourIndex = i;
        customiser.features.baseShapeColours.secondaryColourIndex = j;
        customiser.OnChangeAttachment();
        prizeText.text = cblManager.purchaseDatabase.shapePatterns[nList].name;
        Debug.Log("Pattern n: " + nList);
    }
}
