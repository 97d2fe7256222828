using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Guides the player through picking one, two or three creatures. _creaturesSelected counts the
/// picks made and also indexes the opponent on screen, so playerCreatures[i] is always chosen while
/// opponentCreatures[i] is shown.
/// </summary>
public class UI_Panel_CreatureSelect : UI_Panel
{
    //Managers
    public CreatureNameGenerator creatureNameGenerator;
    public SkillCustomiser skillCustomiser;
    public CreatureScreenshot creatureScreenshot;
    public BattleController battleController;

    // Normal battle opponents
    public UI_ScrollView_CreatureSelect scrollViewCreatureSelect;       // Container for the available creature's.
    public GameObject statusHolder;
    public Image opponentCreatureImage;                                 // Image of the Creature.
    public Slider opponentHealthSlider;                                 // Slider shows the Creatures total HP.
    public Text opponentCreatureNameText;                               // Creature's name.
    public Text opponentCreatureLevelText;                              // Creature's level.
    public Image[] opponentSkillIcons = new Image[4];                   // 4 UI skill Image Objects.

    // Status text
    public Text searchingText;                                          // "SEARCHING..." text
    public Text foundText;                                              // "FOUND!" text
    public Text loadingText;                                            // "LOADING..." text

    // Select creature text
    public Text selectCreatureText;                                     // "SELECT A CREATURE" text
    public Text selectFirstCreatureText;                                // "SELECT A CREATURE #1" text
    public Text selectSecondCreatureText;                               // "SELECT A CREATURE #2" text
    public Text selectThirdCreatureText;                                // "SELECT A CREATURE #3" text

    //Panels
    public UI_Panel arenaSelectPanel;
    public UI_Panel battleOverviewPanel;

    //UI elements selected
    private UI_Element_Creature_CreatureSelect _1stCreatureSelected;
    private UI_Element_Creature_CreatureSelect _2ndCreatureSelected;
    private UI_Element_Creature_CreatureSelect _3ndCreatureSelected;

    //System termination helpers
    private bool _findOpponent;                                         // Avoid system wind-up when exiting a battle.
    private int _creaturesSelected;

    // Routines
    private Job _getOpponentCreatures;
    private GameObject _buttonBack;

    //Properties
    public bool FindOpponent { get { return _findOpponent; } set { _findOpponent = value; } }

    /// <summary>
    /// Activates the CreatureSelect ScrollView, plus obtain Opponent Creatures
    /// </summary>
    public override bool IsEnabled 
    { get { return base.IsEnabled; }
        set
        {
            base.IsEnabled = value;

            // The search runs only if FindOpponent was set before enabling. Re-enabling without
            // setting it again keeps the current picks and counter.
            if (value == true && _findOpponent == true)
            {
                _getOpponentCreatures = new Job(GetAndApplyOpponentCreatures(), true);
            }

            if (value == false)
            {
                // On hide, both generation and the search coroutine are stopped so neither writes
                // to the UI afterwards. The back button comes back because the search hides it,
                // and the flag is cleared so the next search needs FindOpponent set again.
                battleController.generatingCreaturesNormalBattle.kill();
                if (_getOpponentCreatures != null) _getOpponentCreatures.kill();
                if (_buttonBack != null) _buttonBack.SetActive(true);
                _findOpponent = false;
            }
        }
    }

    /// <summary>
    /// Coroutine that handles creature selection and generation of the opponent.
    /// </summary>
    private IEnumerator GetAndApplyOpponentCreatures()
    {
        // Unload unused assets.
        mainLabController.cblManager.UnloadUnusedAssets();

        // Looked up by name once and cached. GameObject.Find only returns active objects, so the
        // first search must run while "Button Back" is active.
        if (_buttonBack == null) _buttonBack = GameObject.Find("Button Back");
        // Hidden until an opponent is found, so back cannot be pressed during generation.
        _buttonBack.SetActive(false);

        // Init
        _creaturesSelected = 0;
        scrollViewCreatureSelect.rebuildCreatureElements = true;
        // Releases elements still marked InUse from an earlier run and hides all prompts before
        // searching.
        DisableCreatureSelectElements();

        // Turn on the status text (Searching...)
        statusHolder.SetActive(true);
        searchingText.enabled = true;

        // Generate the first opponent
        battleController.PrepareCreaturesForNomalBattle(battleController.matchInfo.matchDifficulty);
        // Polls once per frame. opponentCreatures must be filled before index 0 is read below.
        while (battleController.generatingCreaturesNormalBattle.running)
        {
            yield return null;
        }

        // Apply to UI elements
        AssignOpponentCreatureElements();
        // A random 1–1.5 s pause keeps "SEARCHING..." visible. It is skipped while the
        // customisation tutorial runs.
        if (mainLabController.customisationTutorial.tutorialInProgress == false) yield return new WaitForSeconds(Random.Range(1f, 1.5f));
        foundText.enabled = true;
        _buttonBack.SetActive(true);

        // Play the opponent found sound.
        mainLabController.cblManager.audioController.PlayOpponentFound();

        yield return new WaitForSeconds(0.5f);
        statusHolder.SetActive(false);
        searchingText.enabled = false;
        foundText.enabled = false;

        // Prompt the player to select a creature based on the match type
        scrollViewCreatureSelect.gameObject.SetActive(true);

        if (battleController.matchInfo.matchCreatureCount == MatchCreatureCount.Single)
        {
            selectCreatureText.enabled = true;
        }
        else
        {
            selectFirstCreatureText.enabled = true;
        }

        // Cleared so a later re-enable does not regenerate opponents.
        _findOpponent = false;

        yield return null;
    }

    /// <summary>
    /// Gathers and applies opponent creature data.
    /// </summary>
    private void AssignOpponentCreatureElements()
    {
        // Assign Creature Image
        opponentCreatureImage.sprite = Sprite.Create(
            battleController.matchInfo.opponentCreatures[_creaturesSelected].GetNewIcon(),
            new Rect(0.0f, 0.0f, battleController.matchInfo.opponentCreatures[_creaturesSelected].icon.width,
            battleController.matchInfo.opponentCreatures[_creaturesSelected].icon.height),
            new Vector2(0.5f, 0.5f));

        // Assign Creature HP.
        opponentHealthSlider.maxValue = battleController.matchInfo.opponentCreatures[_creaturesSelected].stats.energy;
        // Only Battle matches fill the slider. Other match types keep the previous value and only
        // change the maximum.
        if (battleController.matchInfo.matchType == MatchType.Battle) opponentHealthSlider.value = battleController.matchInfo.opponentCreatures[_creaturesSelected].stats.energy;

        // Assign Creature Name.
        opponentCreatureNameText.text = battleController.matchInfo.opponentCreatures[_creaturesSelected].creatureName;

        // Assign Creature Level.
        opponentCreatureLevelText.text = battleController.matchInfo.opponentCreatures[_creaturesSelected].stats.level.ToString();

        // Assign Creature Skills.
        for (int s = 0; s < opponentSkillIcons.Length; s++)
        {
            // Icon s reads skillIndices[s + 1], so entry 0 is never shown. With 4 icons
            // skillIndices needs at least 5 entries, because s = 3 reads index 4.
            int skillId = battleController.matchInfo.opponentCreatures[_creaturesSelected].skillIndices[s + 1];
            opponentSkillIcons[s].sprite = mainLabController.cblManager.skillDatabase.skillContainers[skillId].GetComponent<Skill>().skillSprite;
        }
    }

    /// <summary>
    /// Carries memory over from CreatureSelect UI element, transporting it to the BattleOverview panel.
    /// </summary>
    public void CreatureSelected(UI_Element_Creature_CreatureSelect _UI_Element_Creature_CreatureSelect)
    {
        // Increment to advance to prompt to the next creature in CreatureSelect panel.
        _creaturesSelected++;

        // Act on the element & store to later disable call below.
        switch (battleController.matchInfo.matchCreatureCount)
        {
            case MatchCreatureCount.Single:
                // Store selected element.
                _1stCreatureSelected = _UI_Element_Creature_CreatureSelect;

                // The creature is taken from the scroll view's highlighted index, not from the
                // passed element. The element is kept only so its InUse flag can be cleared later.
                battleController.matchInfo.playerCreatures[0] = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewCreatureSelect.highlightedElement];

                mainLabController.ReceiveNextPanel(battleOverviewPanel);
                break;

            case MatchCreatureCount.Double:
                // The counter is incremented before the switch, so the first pick sees 1. Pick 1
                // fills slot 0 and loads the next opponent; pick 2 fills slot 1 and opens the
                // overview.
                if (_creaturesSelected == 1)
                {
                    // Store selected element.
                    _1stCreatureSelected = _UI_Element_Creature_CreatureSelect;

                    battleController.matchInfo.playerCreatures[0] = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewCreatureSelect.highlightedElement];

                    selectFirstCreatureText.enabled = false;
                    // LoadNextOpponent reads the already incremented counter, so it shows
                    // opponentCreatures[1] and the "#2" prompt.
                    StartCoroutine(LoadNextOpponent());
                }
                else if (_creaturesSelected == 2)
                {
                    // Store selected element.
                    _2ndCreatureSelected = _UI_Element_Creature_CreatureSelect;

                    battleController.matchInfo.playerCreatures[1] = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewCreatureSelect.highlightedElement];

                    mainLabController.ReceiveNextPanel(battleOverviewPanel);
                }
                break;

            case MatchCreatureCount.Team:
                // Same flow up to three picks: slots 0, 1 and 2, with the overview opened after
                // the third.
                if (_creaturesSelected == 1)
                {
                    // Store selected element.
                    _1stCreatureSelected = _UI_Element_Creature_CreatureSelect;

                    battleController.matchInfo.playerCreatures[0] = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewCreatureSelect.highlightedElement];

                    selectFirstCreatureText.enabled = false;
                    StartCoroutine(LoadNextOpponent());
                }
                else if (_creaturesSelected == 2)
                {
                    // Store selected element.
                    _2ndCreatureSelected = _UI_Element_Creature_CreatureSelect;

                    battleController.matchInfo.playerCreatures[1] = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewCreatureSelect.highlightedElement];

                    selectSecondCreatureText.enabled = false;
                    StartCoroutine(LoadNextOpponent());
                }
                else if (_creaturesSelected == 3)
                {
                    // Store selected element.
                    _3ndCreatureSelected = _UI_Element_Creature_CreatureSelect;

                    battleController.matchInfo.playerCreatures[2] = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewCreatureSelect.highlightedElement];

                    mainLabController.ReceiveNextPanel(battleOverviewPanel);
                }
                break;
        }
    }

    /// <summary>
    /// Coroutine handles the loading of the next opponent
    /// </summary>
    private IEnumerator LoadNextOpponent()
    {
        scrollViewCreatureSelect.gameObject.SetActive(false);
        loadingText.enabled = true;
        statusHolder.SetActive(true);

        // Apply the next opponent creature to the UI
        AssignOpponentCreatureElements();

        yield return new WaitForSeconds(0.75f);

        // Activate text for selection based on _creaturesSelected count.
        switch (_creaturesSelected)
        {
            // Counter 0, 1 and 2 show prompts #1, #2 and #3. Any other value shows no prompt but
            // still brings the list back.
            case 0:
                selectFirstCreatureText.enabled = true;
                break;

            case 1:
                selectSecondCreatureText.enabled = true;
                break;

            case 2:
                selectThirdCreatureText.enabled = true;
                break;
        }

        // Re-enable creature scrollview
        scrollViewCreatureSelect.gameObject.SetActive(true);
        statusHolder.SetActive(false);
        loadingText.enabled = false;

        yield return null;
    }

    /// <summary>
    /// Click back button in Creature Selection Panel.
    /// </summary>
    public void OnClickBackButton()
    {
        switch (battleController.matchInfo.matchCreatureCount)
        {
            case MatchCreatureCount.Single:
                //Exit to Arena
                ReturnToArenaSelectPanel();
                break;

            case MatchCreatureCount.Double:

                // Return to selecting first opponent if already past.
                if (_creaturesSelected == 1)
                {
                    // Back undoes one pick: decrement, release its element, then reload so
                    // opponentCreatures[0] and prompt "#1" return.
                    _creaturesSelected--;

                    // Make 1st element available then dereference it.
                    _1stCreatureSelected.InUse = false;
                    _1stCreatureSelected = null;

                    selectSecondCreatureText.enabled = false;
                    StartCoroutine(LoadNextOpponent());
                }
                else if (_creaturesSelected == 0)
                {
                    // Exit to Arena
                    ReturnToArenaSelectPanel();
                }
                break;

            case MatchCreatureCount.Team:
                // Return to selecting second opponent if already past.
                if (_creaturesSelected == 2)
                {
                    // Counter 2 → 1 releases the second pick and shows opponent 1 with prompt
                    // "#2". 1 → 0 below does the same for the first pick.
                    _creaturesSelected--;

                    // Make 2nd element available then dereference it.
                    _2ndCreatureSelected.InUse = false;
                    _2ndCreatureSelected = null;

                    selectThirdCreatureText.enabled = false;
                    StartCoroutine(LoadNextOpponent());
                }
                //Return to selecting first opponent if already past.
                else if (_creaturesSelected == 1)
                {
                    _creaturesSelected--;

                    // Make 1st element available then dereference it.
                    _1stCreatureSelected.InUse = false;
                    _1stCreatureSelected = null;

                    selectSecondCreatureText.enabled = false;
                    StartCoroutine(LoadNextOpponent());
                }
                else if (_creaturesSelected == 0)
                {
                    // Exit to Arena
                    ReturnToArenaSelectPanel();
                }
                break;
        }
    }

    /// <summary>
    /// CreatureSelect panel re-enabled by receiving back button press from BattleOverview panel.
    /// </summary>
    public void ReturnedFromBattleOverviewPanel()
    {
        // Undoes the increment from the final pick that opened the overview and releases that
        // pick's element. For example, Team goes 3 → 2, so the next CreatureSelected lands in the
        // third-pick branch again.
        _creaturesSelected--;

        switch (battleController.matchInfo.matchCreatureCount)
        {
            case MatchCreatureCount.Single:
                _1stCreatureSelected.InUse = false;
                _1stCreatureSelected = null;
                break;

            case MatchCreatureCount.Double:
                _2ndCreatureSelected.InUse = false;
                _2ndCreatureSelected = null;
                break;

            case MatchCreatureCount.Team:
                _3ndCreatureSelected.InUse = false;
                _3ndCreatureSelected = null;
                break;
        }
    }

    /// <summary>
    /// Hides creature scrollview and clears creature selection for any previous creature selections.
    /// </summary>
    public void DisableCreatureSelectElements()
    {
        selectCreatureText.enabled = false;
        selectFirstCreatureText.enabled = false;
        selectSecondCreatureText.enabled = false;
        selectThirdCreatureText.enabled = false;

        scrollViewCreatureSelect.gameObject.SetActive(false);

        // Slots can be null because Single fills only the first and back steps clear later ones.
        if (_1stCreatureSelected != null)
        {
            _1stCreatureSelected.InUse = false;
            _1stCreatureSelected = null;
        }

        if (_2ndCreatureSelected != null)
        {
            _2ndCreatureSelected.InUse = false;
            _2ndCreatureSelected = null;
        }

        if (_3ndCreatureSelected != null)
        {
            _3ndCreatureSelected.InUse = false;
            _3ndCreatureSelected = null;
        }
    }

    /// <summary>
    /// Returns to Arena Selection Panel.
    /// </summary>
    void ReturnToArenaSelectPanel()
    {
        // Disables creature select elements and clears chosen creature selections
        DisableCreatureSelectElements();

        // Zoom out camera and switch panel
        mainLabController.ReceiveNextCamera("QuickBattle_ArenaSelect");
        mainLabController.ReceiveNextPanel(this.arenaSelectPanel);
    }


}
