// The lab's shop, reached from the main menu on a save past the tutorials; the billing stand-in answers unpaid
// unless the test itself approves the purchase.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests : GameTest
{
    MainLabController_v2 lab;

    PlayerInfo player { get { return lab.cblManager.playerInfo; } }

    // A save past the tutorials with one creature and that much Y DNA, relaunched into the lab, then the main menu's shop
    // and one of its places.
    void OpenShop(int yDNA, string place)
    {
        LaunchPastTutorials(saved =>
        {
            saved.playerCreatures.Add(new CreatureInfo { creatureName = "Blob" });
            saved.UpdateYdna(yDNA);
        });
        Play("GameIntro.LoadCurrentLabScene");
        lab = Object.FindObjectOfType<MainLabController_v2>();
        // Each element is clicked twice, for the shop and then for the place; the panel check
        // below fails at once if that place's panel didn't open.
        Play("LabCameraController.RotateToCustomiser", "MainLabController_v2.ReceiveNextPanel @\"Panel MainMenu\"",
            "click \"Element Shop\"", "click \"Element Shop\"", "click \"Element " + place + "\"", "click \"Element " + place + "\"");
        Assert.Equal("Panel " + place, lab.currentPanel.name);
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines) Clicks.Run(line);
        // Any log text containing "Exception" or "Error" fails the test after these lines, even
        // when no call threw.
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void NewCreatureBoughtWithYDnaIsCreatedAndSaved()
    {
        OpenShop(10000, "NewCreatures");
        int xDNA = player.xDNA;
        Play("click \"Element NewCreature\"", "UI_Panel_ConfirmPurchase.OnClickConfirmButton");
        // 10000 Y DNA less the creature's price leaves 2000, so a new creature costs 8000 Y DNA;
        // it also gives 1000 X DNA.
        Assert.Equal(2000, player.yDNA);
        Assert.Equal(xDNA + 1000, player.xDNA);
        Assert.Equal(2, player.playerCreatures.Count);
        // The bought creature becomes the current one: Blob is 0, the new one 1.
        Assert.Equal(1, player.currentCreatureID);
        Assert.True(lab.newCreatureCamera.enabled);    // the new creature's camera plays, then the edit panel opens
        // Read back from the save, so the purchase has to be written, not only held in PlayerInfo.
        Assert.Equal(2, ReadSave().playerCreatures.Count);
        Assert.Equal(2000, ReadSave().yDNA);
    }

    [Fact]
    public void DnaPackAnsweredUnpaidLeavesTheDnaAndTheSaveAsTheyWere()
    {
        OpenShop(300, "DnaShop");
        Play("click \"Element 8000\"");
        // Nothing approved the purchase, so the billing answers declined and no DNA is added.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '8000DNA', PurchaseFailureReason: PaymentDeclined", log.ToString());
        Assert.Equal(300, player.yDNA);
        Assert.Equal(300, ReadSave().yDNA);
    }

    // The store is static: the test forgets the one an earlier test's lab set up, so the store answers this lab's purchaser.
    [Fact]
    public void DnaPackThatTheTestApprovesAddsItsYDnaAndSaves()
    {
        typeof(InAppPurchaser).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        OpenShop(300, "DnaShop");
        // Approval comes after the shop opens and before the pack's clicks, so it applies to this
        // pack's purchase.
        UnityPurchasing.ApproveNextPurchase();
        Play("click \"Element 20000\"", "click \"Element 20000\"");
        // 300 held plus the 20000 pack.
        Assert.Equal(20300, player.yDNA);
        Assert.Equal(20300, ReadSave().yDNA);
    }

    // Too little Y DNA for a new creature: the not-enough-DNA panel, its way to the DNA shop, then (back on it) its real-money
    // route, whose end returns to the not-enough-DNA panel; cancel goes back to the new creatures.
    [Fact]
    public void NotEnoughDnaLeadsToTheShopAndTheRealMoneyPanelAndBack()
    {
        // 500 Y DNA is under the 8000 a new creature costs, so the click opens the not-enough
        // panel instead of confirming.
        OpenShop(500, "NewCreatures");
        Play("click \"Element NewCreature\"");
        Assert.Equal("Panel NotEnoughDNA", lab.currentPanel.name);
        Play("UI_Panel_NotEnoughDNA.OnClickPurchaseDNA");
        Assert.Equal("Panel DnaShop", lab.currentPanel.name);
        Play("MainLabController_v2.BackToPreviousPanel", "UI_Panel_NotEnoughDNA.OnClickPurchaseDNA");
        Assert.Equal("Panel RealMoneyPurchase", lab.currentPanel.name);
        Play("UI_Panel_RealMoneyPurchase.OnClickFinishedPayment");
        Assert.Equal("Panel NotEnoughDNA", lab.currentPanel.name);
        Play("UI_Panel_NotEnoughDNA.OnClickCancel");
        Assert.Equal("Panel NewCreatures", lab.currentPanel.name);
        // Nothing was bought on this route: the DNA and the single creature are unchanged.
        Assert.Equal(500, player.yDNA);
        Assert.Single(player.playerCreatures);
    }
}
