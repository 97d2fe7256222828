// The lab's skills and level-up panels, on the panel objects that LabScene.Build makes: the skills panel with its
// skill type and skill scroll views (one UI_Element_Skill per skill of the SkillDatabase, indexed by skillID), the dragger
// and its five slots; the skills overview and the skill description; the level-up panel with its four stat rows; and the
// edit panel's buttons that lead to them.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class LabScene
{
    static partial void BuildSkills(MainLabController_v2 lab)
    {
        // The skill database's containers. FindObjectOfType returns null when no CBLManager is
        // loaded, and this chain then throws.
        GameObject[] containers = Object.FindObjectOfType<CBLManager>().skillDatabase.skillContainers;
        // The lab's purchase window and the panels it opens (LabScene.Customiser.cs).
        UI_Window_PurchaseInfo purchaseInfo = Scenes.FindAll("Window PurchaseInfo").GetComponent<UI_Window_PurchaseInfo>();
        UI_Panel_Skills skills = lab.skillsPanel;
        Scenes.Leaves(skills);
        skills.skillCustomiser = lab.creatureCustomiser.GetComponent<SkillCustomiser>();
        // Adds a SkillCustomiser only when the creature customiser has none, so a second one is
        // not added.
        if (skills.skillCustomiser == null) skills.skillCustomiser = lab.creatureCustomiser.AddComponent<SkillCustomiser>();
        skills.scrollViewCustomiser = lab.scrollViewCustomiser;
        skills.skillDescriptionPanel = lab.skillsDescriptionPanel;
        skills.skillOverviewPanel = lab.skillsOverviewPanel;
        skills.creatureOverviewPanel = lab.creatureOverviewPanel;
        skills.quickMenuPanel = lab.quickMenuPanel;
        skills.shopMenuPanel = lab.shopMenuPanel;
        skills.purchaseInfo = purchaseInfo;
        // Makes eight skill type sprites, each covering the full 2x2 rect of a new texture, with
        // the pivot at the bottom-left corner.
        skills.skillTypeSprites = Enumerable.Range(0, 8).Select(i => Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero)).ToArray();
        Scenes.Button("Button Back", skills.gameObject, skills.OnClickBackSkillsPanel);
        Scenes.Button("Button Overview", skills.gameObject, skills.OnClickSkillsOverviewButton);

        // The dragger follows the pointer with the dragged skill's icon; the slots take it (slot 0 holds the dash).
        UI_SkillDragger dragger = Scenes.Child<UI_SkillDragger>("SkillDragger", skills.gameObject);
        dragger.skillPanel = skills;
        dragger.rectTransform = dragger.gameObject.AddComponent<RectTransform>();
        Scenes.Leaves(dragger);
        skills.skillDraggerReceivers = Enumerable.Range(0, 5).Select(i =>
        {
            UI_SkillDraggerReceiver slot = Scenes.Child<UI_SkillDraggerReceiver>("Slot " + i, skills.gameObject);
            slot.skillDragger = dragger;
            Scenes.Leaves(slot);
            // Slot 0 gets no UI_SkillDraggerRemoval, so its skill cannot be dragged to another
            // slot, dragged off or tapped.
            if (i > 0)
            {
                // A slotted skill can be dragged to another slot or off, or tapped for its description.
                UI_SkillDraggerRemoval removal = slot.gameObject.AddComponent<UI_SkillDraggerRemoval>();
                removal.skillDragReceiver = slot;
                removal.skillDragger = dragger;
            }
            return slot;
        }).ToArray();

        // The skills (an element a skill of a medium: none for the dash and the empty slots), shown by the highlighted skill type:
        // the creature's starter skills (filled as the panel opens), then a type a medium.
        UI_ScrollView_Skills list = skills.scrollViewSkills = ScrollView<UI_ScrollView_Skills>("ScrollView Skills", skills.gameObject);
        list.elementSize = 200;
        // Makes one entry for each container, in the same order, so skillElements[i] is container
        // i's skill. The dash and SkillMedium.None leave null at their index, and every reader
        // below has to skip those nulls.
        skills.skillElements = containers.Select(c => c.GetComponent<Skill>()).Select(skill => skill.medium == SkillMedium.Dash || skill.medium == SkillMedium.None ? null : SkillElement(skill, skills, dragger, purchaseInfo)).ToArray();
        UI_ScrollView_SkillTypes types = ScrollView<UI_ScrollView_SkillTypes>("ScrollView SkillTypes", skills);
        types.useInitialSelectedElement = types.useInitialElementEveryTime = true;
        // The starter type comes first in the type list, ahead of the mediums, and starts as eight
        // null entries.
        SkillType("Starter", types, list).skillTypeSkills = new GameObject[8];
        // Steps the enum's underlying value from Melee to Debuff and makes one type element for
        // each value. The mediums between them must be contiguous, or each gap becomes an element
        // named by its number.
        for (SkillMedium medium = SkillMedium.Melee; medium <= SkillMedium.Debuff; medium++)
            SkillType(medium.ToString(), types, list).skillTypeSkills = skills.skillElements.Where(e => e != null && e.skill.medium == medium).Select(e => e.gameObject).ToArray();

        UI_Panel_SkillsOverview overview = lab.skillsOverviewPanel;
        Scenes.Leaves(overview);
        overview.creatureOverviewPanel = lab.creatureOverviewPanel;
        overview.skillLockedColour = new Color(0.3f, 0.3f, 0.3f, 1f);
        // This array is parallel to skillElements: skill i's icon sits at index i, and the entry
        // is null where the skill has no element.
        overview.skillIcons = skills.skillElements.Select(e => e == null ? null : Scenes.Child<Image>("Icon " + e.skill.skillName, overview.gameObject)).ToArray();
        Scenes.Button("Button Back", overview.gameObject, () => lab.ReceiveNextPanel(skills));

        BuildSkillDescription(lab, purchaseInfo);
        BuildLevelUp(lab, purchaseInfo);

        // The edit panel leads to both; the skills panel then shows the creature's equipped skills.
        Scenes.Button("Button Skills", lab.editCreaturePanel.gameObject, () => { skills.ClearAndFillEquippedSkills = true; lab.ReceiveNextPanel(skills); });
        Scenes.Button("Button LevelUp", lab.editCreaturePanel.gameObject, () => lab.ReceiveNextPanel(lab.levelUpPanel));
    }

    static UI_Element_Skill SkillElement(Skill skill, UI_Panel_Skills skills, UI_SkillDragger dragger, UI_Window_PurchaseInfo purchaseInfo)
    {
        ScrollRect scrollRect = skills.scrollViewSkills.GetComponent<ScrollRect>();
        GameObject go = Scenes.Child("Skill " + skill.skillName, scrollRect.content.gameObject);
        // The element is created inactive, and the highlighted skill type's list is what shows it.
        go.SetActive(false);
        UI_Element_Skill element = go.AddComponent<UI_Element_Skill>();
        element.skill = skill;
        element.skillsPanel = skills;
        element.scrollView = skills.scrollViewSkills;
        element.skillScrollRect = scrollRect;
        element.skillDragger = dragger;
        element.purchaseInfo = purchaseInfo;
        element.sensitivity = 0.001f;
        element.beingDraggedSprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        Scenes.Leaves(element);
        element.elementText.text = skill.skillName;
        element.skillImage.sprite = skill.skillSprite;
        return element;
    }

    static UI_Element_SkillType SkillType(string name, UI_ScrollView_SkillTypes types, UI_ScrollView_Skills list)
    {
        UI_Element_SkillType type = Element<UI_Element_SkillType>("Type " + name, types);
        type.scrollViewSkills = list;
        return type;
    }

    // A click on a skill shows it here; a locked one can be bought in the unlock window, which says instead when the X DNA is short.
    static void BuildSkillDescription(MainLabController_v2 lab, UI_Window_PurchaseInfo purchaseInfo)
    {
        UI_Panel_SkillDescription description = lab.skillsDescriptionPanel;
        description.tryOrBuyWindow = Scenes.Child("Window TryOrBuy", description.gameObject);
        description.tryIfUnlockedWindow = Scenes.Child("Window TryIfUnlocked", description.gameObject);
        GameObject unlock = description.unlockSkillWindow = Scenes.Child("Window UnlockSkill", description.gameObject);
        unlock.SetActive(false);
        description.unlockSkillNameText = Scenes.Child<Text>("unlockSkillNameText", unlock);
        // The translator only holds the row: UI_Panel_Skills writes the line from it with the skill's name, so it is disabled.
        UI_Translator unlockLine = description.unlockSkillNameText.gameObject.AddComponent<UI_Translator>();
        unlockLine.stringID = "ID_MessagePurchaseSkill";
        unlockLine.enabled = false;
        description.youNeedMoreDNAtext = Scenes.Child<Text>("youNeedMoreDNAtext", unlock);
        description.youNeedMoreDNAtext.gameObject.AddComponent<UI_Translator>().stringID = "ID_MessageYouWillNeedMoreXDNA";
        description.earnMoreDNAtext = Scenes.Button("Button EarnMoreDNA", unlock, purchaseInfo.ShowNotEnoughXDnaPanel).gameObject.AddComponent<Text>();
        description.earnMoreDNAtext.gameObject.AddComponent<UI_Translator>().stringID = "ID_MessageEarnXDNA";
        // Hides the unlock window before confirming the purchase, and only then lets the tutorial
        // advance. Cancel only hides the window.
        description.unlockConfirmButton = Scenes.Button("Button Confirm", unlock, () => { unlock.SetActive(false); purchaseInfo.PurchaseConfirmed(); lab.randomisationTutorial.OnBuySkill(); }).gameObject;
        description.unlockCancelButton = Scenes.Button("Button Cancel", unlock, () => unlock.SetActive(false)).gameObject;
        Scenes.Leaves(description);
        Scenes.Button("Button Back", description.gameObject, lab.BackToPreviousPanel);
        // Buy and Confirm also take the randomisation tutorial to its next panel while it runs.
        Scenes.Button("Button Buy", description.tryOrBuyWindow, () => unlock.SetActive(true)).onClick.AddListener(lab.randomisationTutorial.OnBuySkill);
    }

    /// <summary>
    /// These names drive the reflection in BuildLevelUp. Each name lower-cased, plus "Segments" or
    /// "LevelUpButton", must be a public instance field of UI_Panel_LevelUp (for example
    /// "healthSegments"). Otherwise GetField returns null and SetValue throws.
    /// </summary>
    static readonly string[] stats = { "Health", "Attack", "Defence", "Speed" };

    // A row a stat: ten segments, lit up to the stat's level, and a raise button whose holder shows while the stat is under 10.
    static void BuildLevelUp(MainLabController_v2 lab, UI_Window_PurchaseInfo purchaseInfo)
    {
        UI_Panel_LevelUp levelUp = lab.levelUpPanel;
        levelUp.purchaseInfo = purchaseInfo;
        levelUp.levelUpColour = Color.green;
        levelUp.creatureUpgradeElement = Scenes.Child<UI_Element_CreatureUpgrade>("CreatureUpgrade", levelUp.gameObject);
        levelUp.creatureUpgradeElement.purchaseInfo = purchaseInfo;
        // Kept in the same order as stats, so raise[s] goes on stat s's button.
        UnityAction[] raise = { levelUp.OnClickIncreaseHealth, levelUp.OnClickIncreaseAttack, levelUp.OnClickIncreaseDefence, levelUp.OnClickIncreaseSpeed };
        for (int s = 0; s < stats.Length; s++)
        {
            GameObject row = Scenes.Child("Row " + stats[s], levelUp.gameObject);
            // Makes ten Image segments for each row, Segment 0 to Segment 9, and sets them into
            // the array field for that stat.
            typeof(UI_Panel_LevelUp).GetField(stats[s].ToLower() + "Segments").SetValue(levelUp, Enumerable.Range(0, 10).Select(i => Scenes.Child<Image>("Segment " + i, row)).ToArray());
            typeof(UI_Panel_LevelUp).GetField(stats[s].ToLower() + "LevelUpButton").SetValue(levelUp, Scenes.Button("Button Increase" + stats[s], Scenes.Child("Holder", row), raise[s]));
        }
        levelUp.skillsLevelUpButton = Scenes.Button("Button Skills", Scenes.Child("Holder Skills", levelUp.gameObject), () => { lab.skillsPanel.ClearAndFillEquippedSkills = true; lab.ReceiveNextPanel(lab.skillsPanel); });
        Scenes.Button("Button Back", levelUp.gameObject, levelUp.OnClickBackLevelUpPanel);
        Scenes.Leaves(levelUp);
    }
}
