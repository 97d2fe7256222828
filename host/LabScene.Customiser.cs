// The player's creature customiser in the lab, on the panel objects that LabScene.Build makes: the creature
// overview's elements, the edit and appearance panels, the thirteen appearance panels (shape, pattern and its tweak, the
// eight attachments, tweak, colour) with their elements and sliders, the Splice-o-matic's random panel, naming, and the
// lab's purchase window with the panels it opens. The player's clicks call the panels' methods as their buttons did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class LabScene
{
    /// <summary>
    /// Wires the customiser's panels to one another and to the lab controller, so the order of
    /// steps matters. The purchase window is made before the creature, shape, pattern and random
    /// elements that hold it. The random panel is made before the place loop, which both lists it
    /// and hooks every place's Back button to it.
    /// </summary>
    static partial void BuildCustomiser(MainLabController_v2 lab)
    {
        // The attachment customiser reached through the shape customiser is the one shared object
        // that the appearance panel, attachment panels, sliders, pattern, colour and random
        // elements all change.
        ShapeCustomiser shapes = lab.creatureCustomiser.GetComponent<ShapeCustomiser>();
        AttachmentCustomiser attachments = shapes.attachmentCustomiser;
        // Each pair is a panel name and the text key stored under it in titles. The three confirm
        // panels share one header key, so they differ only by name.
        foreach (string[] title in new[] { new[] { "ReadyToName", "ID_MessageReadyToNameCreature" }, new[] { "SaveChanges", "ID_MessageSaveChanges" },
            new[] { "NotEnoughXDNA", "ID_MessageNotEnoughXDna" }, new[] { "NotEnoughYDNA", "ID_MessageNotEnoughDna" }, new[] { "Random", "ID_ButtonRandom" },
            new[] { "ConfirmPurchase", "ID_WindowHeaderConfirmPurchase" }, new[] { "ConfirmRandomHasDNA", "ID_WindowHeaderConfirmPurchase" },
            new[] { "ConfirmRandomNoDNA", "ID_WindowHeaderConfirmPurchase" }, new[] { "RealMoneyPurchase", "ID_MessagePurchase" } })
            titles[title[0]] = title[1];
        // Built once and handed to every attachment panel and every shape and pattern element, and
        // to the random panel and its spliced element, so they all show prices in one window.
        UI_Window_PurchaseInfo purchaseInfo = PurchaseWindow(lab);

        // One element a creature, and no fewer than the customisation tutorial's starter creatures, which it lists to choose from.
        for (int i = 0; i < Mathf.Max(Object.FindObjectOfType<PlayerInfo>().playerCreatures.Count, lab.customisationTutorial.starterCreaturePrefabs.Length); i++)
        {
            // With 3 player creatures and 5 starters, Max gives 5, so elements "Creature 0" to
            // "Creature 4" go into the customiser scroll view.
            UI_Element_Creature creature = Element<UI_Element_Creature>("Creature " + i, lab.scrollViewCustomiser);
            creature.mainLabController = lab;
            creature.scrollViewCustomiser = lab.scrollViewCustomiser;
            // Exactly four icons, found as the children "Skill Icon 0" to "Skill Icon 3".
            creature.skillIcons = Enumerable.Range(0, 4).Select(s => Scenes.Child<Image>("Skill Icon " + s, creature.gameObject)).ToArray();
            Scenes.Leaves(creature);
        }

        UI_Panel_EditCreature edit = lab.editCreaturePanel;
        // Yes passes true and No passes false to the same edit-panel handler. The naming confirm
        // below also calls that handler with false.
        edit.readyToNameCreaturePanel = Panel<UI_Panel>("ReadyToName", lab);
        Scenes.Child<Button>("Button Yes", edit.readyToNameCreaturePanel.gameObject).onClick.AddListener(() => edit.OnClickReadyToNameButton(true));
        Scenes.Child<Button>("Button No", edit.readyToNameCreaturePanel.gameObject).onClick.AddListener(() => edit.OnClickReadyToNameButton(false));
        edit.nameCreaturePanel = lab.nameCreaturePanel;
        // Only the child game object is stored here, not a Button component.
        edit.shareButton = Scenes.Child("Button Share", edit.gameObject);

        // A hard cast: if the lab's name panel is not a UI_Panel_NameCreature, this throws
        // InvalidCastException before anything below is wired.
        UI_Panel_NameCreature naming = (UI_Panel_NameCreature)lab.nameCreaturePanel;
        naming.nameCreatureWindow = Scenes.Child<UI_Window>("Window NameCreature", naming.gameObject);
        naming.nameCreatureWindow.gameObject.AddComponent<RectTransform>();
        naming.confirmNameWindow = Scenes.Child<UI_Window>("Window ConfirmName", naming.gameObject);
        // The confirm window starts off; only the name window is live when the panel first shows.
        naming.confirmNameWindow.gameObject.SetActive(false);
        naming.inputField = Scenes.Child<InputField>("InputField", naming.nameCreatureWindow.gameObject);
        // The edited text that onEndEdit passes is dropped, because InputFinished takes no
        // argument.
        naming.inputField.onEndEdit.AddListener(text => naming.InputFinished());
        Scenes.Leaves(naming, naming.confirmNameWindow.gameObject);
        // Confirm names the creature and goes back to the overview (the tutorials on to their next panel); Edit types it again.
        Scenes.Button("Button Confirm", naming.confirmNameWindow.gameObject, () => { naming.ConfirmName(); edit.OnClickReadyToNameButton(false);
            // Both tutorials are told to advance on every confirm, whichever one is running.
            lab.customisationTutorial.GoToNextPanel(); lab.randomisationTutorial.GoToNextPanel(); });
        Scenes.Button("Button Edit", naming.confirmNameWindow.gameObject, naming.EditName);

        // The appearance panel lists the places to change, each with its camera pose, in the order the tutorials read them
        // (the mouth third, the arms sixth, the Splice-o-matic tenth).
        UI_Panel_Appearance appearance = lab.appearancePanel;
        // The appearance panel gets the same attachment customiser as the parts, sliders and
        // colour lists.
        appearance.attachmentCustomiser = attachments;
        // Made here because it is both the last place in the list and the object every place's
        // Back button calls.
        UI_Panel_Random random = Panel<UI_Panel_Random>("Random", lab);
        // parts, kinds and types are parallel. For example, armsPanel at index 4 pairs with
        // CustomisationElement.Arms and AttachmentType.Arms, so reordering one array without the
        // others would link a panel to the wrong part.
        UI_Panel_Attachment[] parts = { lab.eyesPanel, lab.mouthPanel, lab.nosePanel, lab.earsPanel, lab.armsPanel, lab.legsPanel, lab.backPanel, lab.tailPanel };
        CustomisationElement[] kinds = { CustomisationElement.Eyes, CustomisationElement.Mouth, CustomisationElement.Nose, CustomisationElement.Ears,
            CustomisationElement.Arms, CustomisationElement.Legs, CustomisationElement.Back, CustomisationElement.Tail };
        AttachmentType[] types = { AttachmentType.Eyes, AttachmentType.Mouths, AttachmentType.Noses, AttachmentType.Ears,
            AttachmentType.Arms, AttachmentType.Legs, AttachmentType.Backs, AttachmentType.Tails };
        // Eleven places in all, counted from zero: shape 0, pattern 1, eyes 2, mouth 3, nose 4,
        // ears 5, arms 6, legs 7, back 8, tail 9, random 10.
        UI_Panel[] places = new UI_Panel[] { lab.shapePanel, lab.patternPanel }.Concat(parts).Concat(new UI_Panel[] { random }).ToArray();
        UI_ScrollView placeList = ScrollView<UI_ScrollView>("ScrollView Appearance", appearance);
        foreach (UI_Panel place in places)
        {
            // Substring(6) drops the first six characters of the panel's name. The rest names the
            // camera state, the element and, lower-cased, the appearance field set further down. A
            // name shorter than six characters throws.
            string name = place.name.Substring(6);
            Scenes.Animate(lab.labCameraAnimator.gameObject, name + ">" + name);
            UI_Element_AppearanceType type = Element<UI_Element_AppearanceType>("Element " + name, placeList);
            // The same name string that the tweak and colour buttons store as the last camera
            // state, so going back returns to this pose.
            type.cameraState = name;
            type.onSelectedPanel = place;
            type.mainLabContoller = lab;
            type.appearancePanel = appearance;
            // IndexOf gives -1 for shape, pattern and random, which all fall back to
            // AttachmentType.BaseShape.
            int part = Array.IndexOf(parts, place);
            type.attachmentType = part < 0 ? AttachmentType.BaseShape : types[part];
            // Leaving a place pays for the locked items it used, then asks whether to keep the changes (the random panel's check).
            Scenes.Child<Button>("Button Back", place.gameObject).onClick.AddListener(() => { random.BackButtonSelected = true; random.CheckForUnpurchasedItems(); });

            // Its list (its scroll view turned on as it opens), the price window, the stats of the highlighted attachment,
            // and the buttons to its colour panel and (but the shape's) its tweak panel.
            UI_Panel_Attachment panel = place as UI_Panel_Attachment;
            // Random is not an attachment panel, so it stops here; shape and pattern go on to the
            // shared set-up.
            if (panel == null) continue;
            Scenes.Leaves(panel);
            panel.purchaseInfo = purchaseInfo;
            panel.attachmentCustomiser = attachments;
            panel.statWindow = Scenes.Child<UI_Window>("Window Stats", panel.gameObject);
            // The pattern opens its own tweak panel; every other part opens the shared tweak
            // panel.
            UI_Panel tweak = panel == lab.patternPanel ? lab.patternTweakPanel : lab.tweakPanel;
            // The shape gets no tweak listener. Since name is declared inside the loop body, each
            // closure keeps its own place's name.
            if (panel != lab.shapePanel) panel.tweakButton.onClick.AddListener(() => { appearance.SetLastCameraStateName(name); lab.ReceiveNextPanel(tweak); });
            panel.colourButton.onClick.AddListener(() => { appearance.SetLastCameraStateName(name); appearance.SetColourValues(); lab.ReceiveNextPanel(lab.colourPanel); });
            // The pattern is marked Skin, while the shape keeps its own type. Both then leave at
            // the next check, since their lists are built after the loop.
            if (panel == lab.patternPanel) panel.attachmentType = CustomisationElement.Skin;
            if (part < 0) continue;
            panel.attachmentType = kinds[part];
            // One chained assignment: scrollViewContent becomes the ScrollRect's content, and
            // scrollViewGrid becomes its game object, in a view named after the part, such as
            // "ScrollView Mouth".
            panel.scrollViewGrid = (panel.scrollViewContent = ScrollView<UI_ScrollView>("ScrollView " + kinds[part], panel).GetComponent<ScrollRect>().content).gameObject;
            panel.scrollViews[0].enabled = false;
            // All eight parts receive the same prefab object, because the builder returns an
            // existing one if found.
            panel.attachmentElementPrefab = AttachmentElementPrefab();
            // The tutorial's element blocker is added switched off and pointed at the same scroll
            // view the panel lists into.
            panel.tutorialDisableElements = panel.gameObject.AddComponent<UI_Tutorial_DisableElements>();
            panel.tutorialDisableElements.enabled = false;
            panel.tutorialDisableElements.mainLabController = lab;
            panel.tutorialDisableElements.scrollView = panel.scrollViews[0];
        }
        // Back on any of the three sub-panels goes through the appearance panel's one handler.
        foreach (UI_Panel panel in new UI_Panel[] { lab.patternTweakPanel, lab.tweakPanel, lab.colourPanel })
            Scenes.Child<Button>("Button Back", panel.gameObject).onClick.AddListener(appearance.OnClickBackFromTweakOrColourMenu);

        // Shape: 70 shapes, pumped by the goo slider from the points left.
        UI_ScrollView shapeList = ScrollView<UI_ScrollView>("ScrollView Shape", lab.shapePanel);
        shapeList.enabled = false;
        for (int i = 0; i < shapes.baseShapes.Length; i++)
        {
            UI_Element_Shape shape = Element<UI_Element_Shape>("Shape " + i, shapeList);
            shape.purchaseInfo = purchaseInfo;
            shape.fillImage = Scenes.Child<Image>("fillImage", shape.gameObject);
        }
        // The Slider component is added here rather than found, and the goo slider is given the
        // shape list that its value works against.
        UI_Slider_Shape goo = Scenes.Child<UI_Slider_Shape>("ShapeSlider", lab.shapePanel.gameObject);
        goo.slider = goo.gameObject.AddComponent<Slider>();
        goo.mainLabController = lab;
        goo.shapeCustomiser = shapes;
        goo.scrollView = shapeList;
        goo.warningAnimator = Scenes.Child<Animator>("Warning", goo.gameObject);
        // Shape increases are allowed from the start.
        goo._allowShapeIncrease = true;

        // Pattern: one a skin, and its tweak's three sliders.
        UI_ScrollView patternList = appearance.patternScrollView = ScrollView<UI_ScrollView>("ScrollView Pattern", lab.patternPanel);
        patternList.enabled = false;
        for (int i = 0; i < attachments.GetComponent<CreatureSkinDatabase>().skins.Length; i++)
        {
            UI_Element_Pattern pattern = Element<UI_Element_Pattern>("Pattern " + i, patternList);
            // patternID is the loop index, so element i stands for skins[i]; reordering the skin
            // database reorders the elements.
            pattern.patternID = i;
            pattern.attachmentCustomiser = attachments;
            pattern.tweakButton = lab.patternPanel.tweakButton;
            pattern.purchaseInfo = purchaseInfo;
        }
        // Each pattern slider's maximum is fixed at 4, so size runs from 1 to 4 and both positions
        // from 0 to 4.
        appearance.sizePatternSlider = PatternSlider("sizePatternSlider", UI_Slider_PatternTweak.PatternTweakType.Size, 1f, lab, attachments);
        appearance.posXPatternSlider = PatternSlider("posXPatternSlider", UI_Slider_PatternTweak.PatternTweakType.PosX, 0f, lab, attachments);
        appearance.posYPatternSlider = PatternSlider("posYPatternSlider", UI_Slider_PatternTweak.PatternTweakType.PosY, 0f, lab, attachments);

        // Tweak: size, depth and position of the attachment last chosen.
        appearance.sizeTweakSlider = TweakSlider("sizeTweakSlider", UI_Slider_Tweak.TweakType.Size, 0f, 2f, lab, attachments);
        appearance.depthTweakSlider = TweakSlider("depthTweakSlider", UI_Slider_Tweak.TweakType.Depth, 0f, 2f, lab, attachments);
        appearance.posXTweakSlider = TweakSlider("posXTweakSlider", UI_Slider_Tweak.TweakType.PosX, -60f, 60f, lab, attachments);
        appearance.posYTweakSlider = TweakSlider("posYTweakSlider", UI_Slider_Tweak.TweakType.PosY, -60f, 60f, lab, attachments);

        // Colour: the colour database's colours, primary and secondary.
        appearance.primaryColourScrollView = ColourList("ScrollView PrimaryColour", true, lab, attachments);
        // Only the primary list is switched off; the secondary list is left as it was made.
        appearance.primaryColourScrollView.enabled = false;
        appearance.secondaryColourScrollView = ColourList("ScrollView SecondaryColour", false, lab, attachments);
        foreach (UI_Panel_Attachment part in parts)
            appearance.GetType().GetField(part.name.Substring(6).ToLower() + "ScrollView").SetValue(appearance, part.scrollViews[0]);

        // The Splice-o-matic: randomise the whole creature or one part of it, then pay for what it used, save or revert.
        random.appearancePanel = appearance;
        random.customiserScrollView = lab.scrollViewCustomiser;
        random.quickMenuPanel = lab.quickMenuPanel;
        random.saveChangesPanel = Panel<UI_Panel>("SaveChanges", lab);
        // Yes saves and No reverts, through the same handler with true or false.
        Scenes.Child<Button>("Button Yes", random.saveChangesPanel.gameObject).onClick.AddListener(() => random.OnClickSaveChangesButton(true));
        Scenes.Child<Button>("Button No", random.saveChangesPanel.gameObject).onClick.AddListener(() => random.OnClickSaveChangesButton(false));
        // Two confirm panels with different names share one header key; confirming on each tells
        // the random panel whether the player had the DNA.
        random.confirmChangesHasDNApanel = ConfirmPanel("ConfirmRandomHasDNA", lab, random);
        random.confirmChangesNoDNApanel = ConfirmPanel("ConfirmRandomNoDNA", lab, random);
        Scenes.Child<Button>("Button Confirm", random.confirmChangesHasDNApanel.gameObject).onClick.AddListener(() => random.OnClickConfirmRandomCreature(true));
        Scenes.Child<Button>("Button Confirm", random.confirmChangesNoDNApanel.gameObject).onClick.AddListener(() => random.OnClickConfirmRandomCreature(false));
        random.creatureCustomiser = attachments;
        random.purchaseInfo = purchaseInfo;
        // A chained assignment: the random panel and the local variable hold the same element.
        UI_Element_RandomlyGeneratedCreature spliced = random.randomlyGeneratedCreatureElement = Scenes.Child<UI_Element_RandomlyGeneratedCreature>("RandomlyGeneratedCreature", random.gameObject);
        spliced.purchaseInfo = purchaseInfo;
        spliced.randomPanel = random;
        Scenes.Leaves(spliced);
        // The label is set after the element's children are wired, so it is fixed here.
        spliced.elementText.text = "Spliced Creature";
        UI_ScrollView randomList = ScrollView<UI_ScrollView>("ScrollView Random", random);
        // Eleven elements: Randomise, Shape and Skin first, then the eight parts in the same order
        // as parts.
        foreach (CustomisationElement kind in new[] { CustomisationElement.Randomise, CustomisationElement.Shape, CustomisationElement.Skin }.Concat(kinds))
        {
            UI_Element_Random element = Element<UI_Element_Random>("Random " + kind, randomList);
            element.shapeCustomiser = shapes;
            element.attachmentCustomiser = attachments;
            element.customisationElement = kind;
        }
    }

    /// <summary>The lab's purchase window (the price of the highlighted locked item), with the panels it opens: confirm, and not
    /// enough X or Y DNA, whose purchase button goes to the shop.</summary>
    static UI_Window_PurchaseInfo PurchaseWindow(MainLabController_v2 lab)
    {
        // Placed under the main canvas rather than under a lab panel, and hidden until an item is
        // priced.
        UI_Window_PurchaseInfo window = Scenes.Child<UI_Window_PurchaseInfo>("Window PurchaseInfo", MainCanvas.gameObject);
        window.gameObject.SetActive(false);
        window.mainLabController = lab;
        Scenes.Leaves(window);
        // Passing null leaves this confirm panel tied to no random panel, unlike the two
        // Splice-o-matic confirms.
        window.confirmPurchasePanel = ConfirmPanel("ConfirmPurchase", lab, null);
        window.confirmPurchaseShopPanel = (UI_Panel_ConfirmPurchase)lab.confirmPurchaseShopPanel;
        // One real-money panel is shared by both not-enough panels.
        UI_Panel_RealMoneyPurchase realMoney = Panel<UI_Panel_RealMoneyPurchase>("RealMoneyPurchase", lab);
        foreach (string dna in new[] { "X", "Y" })
        {
            UI_Panel_NotEnoughDNA notEnough = Panel<UI_Panel_NotEnoughDNA>("NotEnough" + dna + "DNA", lab);
            notEnough.scrollViewCreatures = lab.scrollViewCustomiser;
            notEnough.dnaShopPanel = lab.shopMenuPanel;
            notEnough.realMoneyPurchasePanel = realMoney;
            // Reflection sets "noXDnaPanel", then "noYDnaPanel". Both must be public fields of the
            // window, or GetField returns null and SetValue throws.
            window.GetType().GetField("no" + dna + "DnaPanel").SetValue(window, notEnough);
        }
        return window;
    }

    /// <summary>
    /// Makes a named confirm panel with the lab's creature screenshot. random is null for the
    /// purchase window's confirm and set for the Splice-o-matic's two.
    /// </summary>
    static UI_Panel_ConfirmPurchase ConfirmPanel(string name, MainLabController_v2 lab, UI_Panel_Random random)
    {
        UI_Panel_ConfirmPurchase confirm = Panel<UI_Panel_ConfirmPurchase>(name, lab);
        Scenes.Leaves(confirm);
        confirm.creatureScreenshot = lab.creatureScreenshot;
        confirm.randomPanel = random;
        return confirm;
    }

    // An attachment panel's element, made once: the panel instantiates one an attachment and turns it on once it is set up.
    static GameObject AttachmentElementPrefab()
    {
        // A second call finds the object the first call made, so all eight attachment panels share
        // one prefab.
        Transform made = Scenes.Prefabs.transform.Find("Element Attachment");
        if (made != null) return made.gameObject;
        GameObject prefab = Scenes.Child("Element Attachment", Scenes.Prefabs);
        prefab.AddComponent<Animator>();
        // The element component starts disabled, so copies made from the prefab start disabled
        // too.
        prefab.AddComponent<UI_Element_Attachment>().enabled = false;
        Scenes.Leaves(prefab.GetComponent<UI_Element_Attachment>());
        return prefab;
    }

    static UI_Slider_PatternTweak PatternSlider(string name, UI_Slider_PatternTweak.PatternTweakType type, float min, MainLabController_v2 lab, AttachmentCustomiser attachments)
    {
        // Every pattern slider is a child of the pattern tweak panel, found by name.
        UI_Slider_PatternTweak tweak = Scenes.Child<UI_Slider_PatternTweak>(name, lab.patternTweakPanel.gameObject);
        tweak.slider = SliderToText(tweak.gameObject, min, 4f);
        tweak.attachmentCustomiser = attachments;
        tweak.tweakType = type;
        return tweak;
    }

    static UI_Slider_Tweak TweakSlider(string name, UI_Slider_Tweak.TweakType type, float min, float max, MainLabController_v2 lab, AttachmentCustomiser attachments)
    {
        // Tweak sliders are found on the shared tweak panel, unlike the pattern sliders.
        UI_Slider_Tweak tweak = Scenes.Child<UI_Slider_Tweak>(name, lab.tweakPanel.gameObject);
        tweak.slider = SliderToText(tweak.gameObject, min, max);
        tweak.attachmentCustomiser = attachments;
        tweak.tweakType = type;
        return tweak;
    }

    // A slider whose value shows beside it, to one decimal.
    static Slider SliderToText(GameObject go, float min, float max)
    {
        // The Slider and its text display sit on the same game object, and the text reads that
        // slider.
        Slider slider = go.AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        UI_Slider_To_Text text = go.AddComponent<UI_Slider_To_Text>();
        text.slider = slider;
        text.decimals = 1;
        Scenes.Leaves(text);
        return slider;
    }

    static UI_ScrollView ColourList(string name, bool primary, MainLabController_v2 lab, AttachmentCustomiser attachments)
    {
        UI_ScrollView colours = ScrollView<UI_ScrollView>(name, lab.colourPanel);
        // One element per database colour in each list, so with 12 colours this makes "Primary 0"
        // to "Primary 11", and the secondary call makes "Secondary 0" to "Secondary 11".
        for (int i = 0; i < attachments.GetComponent<ColourDatabase>().colours.Length; i++)
        {
            UI_Element_Colour colour = Element<UI_Element_Colour>((primary ? "Primary " : "Secondary ") + i, colours);
            colour.gameObject.AddComponent<RectTransform>();
            colour.attachmentCustomiser = attachments;
            // Each colour element reports to the lab's appearance panel, which holds both colour
            // lists.
            colour.appearancePanel = lab.appearancePanel;
            colour.isPrimaryColour = primary;
        }
        return colours;
    }
}
