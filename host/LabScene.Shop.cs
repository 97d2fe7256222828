// The lab's shop, on the panels the skeleton made (the shop menu, "Panel PurchaseConfirmShop") and the ones it
// adds: the shop menu's three windows (CBL club, DNA shop, new creatures), the DNA shop's three packs, the new creature,
// the CBL club, the general confirm panel, the not-enough-DNA panel and the real-money panel, and the purchase window
// that the new creature reaches them through. The InAppPurchaser is the skeleton's.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class LabScene
{
    /// <summary>
    /// Builds the club, the DNA shop and the new creatures panels first, because the shop menu's
    /// elements at the end point at them.
    /// </summary>
    static partial void BuildShop(MainLabController_v2 lab)
    {
        // The club's windows: the invitation with its purchase button, or the member's.
        UI_Panel_CBLclub club = ShopPanel<UI_Panel_CBLclub>("CBLclub", lab, "ID_TitleCblClub");
        club.cblClubPurchaseButton = Scenes.Child("Button JoinClub", club.gameObject);
        club.joinClubImage = ShopText("Image JoinClub", club.gameObject, "ID_WindowHeaderCblClub");
        club.inClubImage = ShopText("Image InClub", club.gameObject, "ID_WindowTextInTheClub");

        UI_Panel_ShopDNA dnaShop = ShopPanel<UI_Panel_ShopDNA>("DnaShop", lab, "ID_TitleDnaShop");
        DnaCounters(lab, dnaShop);
        UI_ScrollView packs = ScrollView<UI_ScrollView>("ScrollView DnaShop", dnaShop);
        // Makes one pack element for each DNA amount, named after that amount ("Element 8000"),
        // and each pack keeps the DNA shop for its purchase.
        foreach (int amount in new[] { 8000, 20000, 40000 })
        {
            UI_Element_ShopDna pack = Element<UI_Element_ShopDna>("Element " + amount, packs);
            pack.YdnaAmount = amount;
            pack.dnaPanel = dnaShop;
            pack.window = ShopWindow("Window " + amount, pack.gameObject);
        }

        UI_Panel_NewCreatures newCreatures = ShopPanel<UI_Panel_NewCreatures>("NewCreatures", lab, "ID_ButtonNewCreatures");
        DnaCounters(lab, newCreatures);
        BuildShopNewCreature(lab, newCreatures, dnaShop);

        // The shop menu's scroll view, in the order the randomisation tutorial reads it (the new creatures third).
        UI_ScrollView shop = ScrollView<UI_ScrollView>("ScrollView Shop", lab.shopMenuPanel);
        foreach (UI_Panel panel in new UI_Panel[] { club, dnaShop, newCreatures })
        {
            // Drops the first six characters, the "Panel " of the panel's name. For example,
            // "Panel DnaShop" gives "Element DnaShop" and "Window DnaShop".
            string name = panel.name.Substring(6);
            UI_Element_Shop element = Element<UI_Element_Shop>("Element " + name, shop);
            element.onSelectedPanel = panel;
            element.window = ShopWindow("Window " + name, element.gameObject);
        }
    }

    // The new creature (the purchase database's one creature), bought through the lab's purchase window: the confirm panel
    // for the shop, or the not-enough-DNA panel with its ways to the DNA shop and to the real-money panel. The window, the
    // general confirm panel and the real-money panel are the lab's one each: made here unless another area made them.
    static void BuildShopNewCreature(MainLabController_v2 lab, UI_Panel_NewCreatures newCreatures, UI_Panel_ShopDNA dnaShop)
    {
        // Reuses a purchase window that another area already made, so the lab keeps only one. Only
        // a window made here is hidden, linked to the lab and given a general confirm panel.
        UI_Window_PurchaseInfo info = FrameLoop.Objects().Select(go => go.GetComponent<UI_Window_PurchaseInfo>()).FirstOrDefault(w => w != null);
        if (info == null)
        {
            info = Scenes.Child<UI_Window_PurchaseInfo>("Window PurchaseInfo", MainCanvas.gameObject);
            info.gameObject.SetActive(false);
            info.mainLabController = lab;
            Scenes.Leaves(info);
            info.confirmPurchasePanel = Panel<UI_Panel_ConfirmPurchase>("ConfirmPurchase", lab);
            Scenes.Leaves(info.confirmPurchasePanel);
        }
        // This is set whether the window was found or made. The cast throws unless the lab's shop
        // confirm panel is a UI_Panel_ConfirmPurchase.
        info.confirmPurchaseShopPanel = (UI_Panel_ConfirmPurchase)lab.confirmPurchaseShopPanel;
        Scenes.Leaves(info.confirmPurchaseShopPanel);

        GameObject made = Scenes.FindAll("Panel RealMoneyPurchase");
        // The real-money panel belongs to whichever area made it first. The DNA shop and the
        // not-enough-DNA panel both point at that same one.
        UI_Panel_RealMoneyPurchase realMoney = made != null ? made.GetComponent<UI_Panel_RealMoneyPurchase>() : ShopPanel<UI_Panel_RealMoneyPurchase>("RealMoneyPurchase", lab, "ID_MessagePurchase");
        dnaShop.realMoneyPurchasePanel = realMoney;
        // This replaces the window's not-enough-DNA panel even on a window that was found. Its
        // cancelPanel is the new creatures panel.
        UI_Panel_NotEnoughDNA notEnough = info.noDnaShopPanel = ShopPanel<UI_Panel_NotEnoughDNA>("NotEnoughDNA", lab, "ID_MessageNotEnoughDna");
        notEnough.scrollViewCreatures = lab.scrollViewCustomiser;
        notEnough.dnaShopPanel = dnaShop;
        notEnough.realMoneyPurchasePanel = realMoney;
        notEnough.cancelPanel = newCreatures;

        UI_ScrollView creatures = ScrollView<UI_ScrollView>("ScrollView NewCreatures", newCreatures);
        UI_Element_ShopNewCreature creature = Element<UI_Element_ShopNewCreature>("Element NewCreature", creatures);
        creature.window = ShopWindow("Window NewCreature", creature.gameObject);
        creature.purchaseInfo = info;
        creature.newCreatureShopPanel = newCreatures;
    }

    /// <summary>A panel with its title, what `show` prints of it.</summary>
    static T ShopPanel<T>(string name, MainLabController_v2 lab, string titleID) where T : UI_Panel
    {
        T panel = Panel<T>(name, lab);
        panel.panelTitleText = ShopText("Text Title", panel.gameObject, titleID).GetComponent<Text>();
        return panel;
    }

    /// <summary>The player's X, Y and Z DNA, shown on the panels that spend or buy it.</summary>
    static void DnaCounters(MainLabController_v2 lab, UI_Panel panel)
    {
        UI_DnaCounters counters = Scenes.Child<UI_DnaCounters>("DnaCounters", panel.gameObject);
        counters.mainLabController = lab;
        Scenes.Leaves(counters);
    }

    /// <summary>
    /// Returns the GameObject, not the Text, so callers that need the Text take it with
    /// GetComponent, as ShopPanel does.
    /// </summary>
    static GameObject ShopText(string name, GameObject parent, string stringID)
    {
        GameObject go = Scenes.Child(name, parent);
        go.AddComponent<Text>();
        go.AddComponent<UI_Translator>().stringID = stringID;
        return go;
    }

    /// <summary>An element's window, hidden until the element is highlighted, with its image.</summary>
    static UI_Window ShopWindow(string name, GameObject element)
    {
        UI_Window window = Scenes.Child<UI_Window>(name, element);
        Scenes.Leaves(window);
        window.gameObject.SetActive(false);
        return window;
    }
}
