/*
 * Plays the kitchen through scripted taps and waits. It covers oven slots being bought, upgraded,
 * sold and reloaded; fish timed and scored by side; customers served or lost; the air cleaner;
 * special guests; fever; and fish stock. Gold, dust and fame are read before a step and compared
 * after it, so each assertion checks only that step's change.
 */
using UnityEngine;
using Xunit;

public class KitchenTests : GameTest
{
    public KitchenTests(ServerFixture server) : base(server) { }

    static GameData.PlayerData Pd { get { return GameData.Instance._playerData; } }

    static T At<T>(string name) where T : Component { return Session.Find(name).GetComponent<T>(); }

    /// <summary>Oven 0 grills a fish; each side is tapped after so many seconds (under 4 rare, 4 to 7 medium).</summary>
    void Grill(int recipe, int front, int back)
    {
        // The waits are whole seconds. Grill(1, 2, 5) puts recipe 1 in, takes the front at 2
        // seconds (rare) and the back at 5 (medium).
        Run("tap Oven0.Item", "tap Recipe" + recipe, "wait " + front, "tap Oven0.Item", "wait " + back, "tap Oven0.Item");
    }

    [Fact]
    public void SlotsAreOpenedFilledUpgradedSoldAndKept()
    {
        StartShop();
        long gold = Pd.gold;
        var slot = At<EmptyOvenMN>("Oven2");
        Run("tap Oven2", "tap NoticeYes", "tap Oven2", "tap OvenSelectBtn1", "tap OvenBuyBtn", "tap NoticeYes");
        Assert.Equal(2, slot._typeOven);
        // The space and the oven cost 5000 each.
        Assert.Equal(gold - 5000 - 5000, Pd.gold);
        Run("tap Oven2.Info", "tap OvenUpgradeBtn", "tap NoticeYes");
        Assert.Equal(2, slot._ovenLevel);
        Run("tap Oven2.Info", "tap OvenSellBtn", "tap NoticeYes");
        Assert.Equal(0, slot._typeOven);
        // The upgrade cost 100 and the sale returns 2500, half the 5000 oven price; the space
        // itself stays bought.
        Assert.Equal(gold - 10000 - 100 + 2500, Pd.gold);
        Run("tap Oven1", "tap OvenSelectBtn3", "tap OvenBuyBtn", "tap NoticeYes");
        // Choice 3 makes type 100, the air cleaner that shows as Oven1.Cleaner after the reload.
        Assert.Equal(100, At<EmptyOvenMN>("Oven1")._typeOven);

        gold = Pd.gold;
        Run("tap Oven5", "tap NoticeYes");
        Assert.Equal(Localization.Get("GOLD_LACK"), Mn<UIMN>()._noticeText.text);
        Assert.Equal(gold, Pd.gold);

        // After a restart, the bought spaces and the cleaner are loaded back; Oven5, never paid
        // for, stays closed.
        Game = Restart();
        Run("wait 2.5", "tap IntroAllSkipBtn", "wait 6");
        Assert.True(Session.Find("Oven1.Cleaner").activeSelf);
        Assert.True(At<EmptyOvenMN>("Oven2")._purchased);
        Assert.False(At<EmptyOvenMN>("Oven5")._purchased);
    }

    [Fact]
    public void UpgradesAndTheCleanerDiscountAreSavedWithTheSlot()
    {
        StartShop();
        Run("tap Oven0.Info", "tap OvenUpgradeBtn", "tap NoticeYes");
        // The first NoticeNo cancels the purchase, so only the second confirm buys the cleaner.
        Run("tap Oven1", "tap OvenSelectBtn3", "tap OvenBuyBtn", "tap NoticeNo", "tap OvenBuyBtn", "tap NoticeYes");
        Run("tap Oven1.CleanerUpgrade", "tap NoticeYes");
        // Upgrading the cleaner gives a 0.2 dust discount and raises slot 1 to level 2.
        Assert.Equal(0.2f, Pd.currentDiscountMicrodust, 3);
        Assert.Equal(2, Pd._ovenSpaceDataDic[1].level);

        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.Equal(1, At<EmptyOvenMN>("Oven0")._typeOven);
        Assert.Equal(2, At<EmptyOvenMN>("Oven0")._ovenLevel);
        // The reloaded upgraded cleaner's total is −10 × 1.02 = −10.2.
        Assert.Equal(-10 * 1.02f, At<EmptyOvenMN>("Oven1").cleanerTotal, 3);
        // Selling the cleaner clears the discount and drops slot 1 to level 1. Oven0 goes from its
        // reloaded level 2 to 3, which shows its upgrade was saved.
        Run("tap Oven1.CleanerSell", "tap NoticeYes", "tap Oven0.Info", "tap OvenUpgradeBtn", "tap NoticeYes");
        Assert.Equal(0f, Pd.currentDiscountMicrodust, 3);
        Assert.Equal(1, Pd._ovenSpaceDataDic[1].level);
        Assert.True(Pd._ovenSpaceDataDic[0].purchased);
        Assert.Equal(3, Pd._ovenSpaceDataDic[0].level);
    }

    [Fact]
    public void FishIsScoredBySideAndGoesToAWaitingCustomer()
    {
        StartShop();
        // Resetting the order timer, adding an order and waiting 4.5 seconds lets a customer
        // arrive before grilling.
        Run("tap OrderMN TimerReset", "tap OrderMN AddOrderObj", "wait 4.5");
        long gold = Pd.gold;
        double dust = Pd.microDust;
        Grill(1, 2, 5);
        Assert.Equal("Best", At<UILabel>("Oven0.Result").text);
        Assert.Equal(dust + 15, Pd.microDust, 3);     // rare and medium: 15 dust for a mackerel
        Run("wait 1.7", "tap ResultCoin(Clone)", "wait 0.6");   // the coin, tapped before its timeout, flies once
        Assert.Equal(gold - 10 + 75, Pd.gold);        // three quarters of the sell price of 100
        Assert.Equal(16f, Pd.totalFameExp);           // taste 15 x 1.05, plus the oven's bonus 1
        Assert.Empty(Mn<OrderMN>()._currentOrderList);

        Grill(1, 1, 1);                               // nobody is waiting for this one
        Assert.Equal(Localization.Get("GRILLED_FAIL_2"), Mn<UIMN>()._toastLabel.text);

        gold = Pd.gold;
        Pd.gold = 5;                                  // short of the mackerel's 10
        Run("tap Oven0.Item", "tap Recipe1");
        // Short of the price, the fish never goes in: gold stays at 5 and the oven stays normal.
        Assert.Equal(5, Pd.gold);
        Assert.Equal(OvenItmeMN.OvenState.normal, At<OvenItmeMN>("Oven0.Item")._ovenState);
        Pd.gold = gold;
        Run("tap Oven1", "tap OvenSelectBtn0", "tap OvenBuyBtn", "tap NoticeYes", "tap Oven1.Item", "tap Recipe1");
        Run("tap Oven0.Info", "tap OvenSellBtn", "tap NoticeYes");   // selling the idle oven leaves Oven1's fish counted
        Assert.Equal(1, GameData.Instance._nowGrilledCount);
    }

    [Fact]
    public void AirCleanerCleansOnItsTimerAndOnATap()
    {
        StartShop();
        Run("tap Oven1", "tap OvenSelectBtn3", "tap OvenBuyBtn", "tap NoticeYes");
        Mn<TaxMN>().ApplyTaxData(2, 0, 100);
        Run("tap Oven1.Cleaner");
        // A tap on the cleaner takes 2 of the 100 dust.
        Assert.Equal(98, Pd.microDust, 3);
        Run("wait 5.5");
        // Within 5.5 seconds the timer cleans 10 more: 98 − 10 = 88.
        Assert.Equal(88, Pd.microDust, 3);
    }

    [Fact]
    public void CustomerWhoWaitsTooLongLeavesAtAFameCost()
    {
        StartShop();
        Pd.totalFameExp = 50;
        Run("tap OrderMN TimerReset", "tap OrderMN AddOrderObj");
        // Kept before the wait, because once the customer leaves the list no longer holds it.
        GameObject customer = Mn<OrderMN>()._currentOrderList[0];
        Run("wait 42");
        // 42 seconds is past the wait, and the leaving customer costs 10 fame: 50 − 10 = 40.
        Assert.Equal(40f, Pd.totalFameExp);
        Assert.DoesNotContain(customer, Mn<OrderMN>()._currentOrderList);
    }

    [Fact]
    public void SpecialGuestChallengeIsWonOrGivenUp()
    {
        StartShop();
        // Read, changed and stored back, so the rate takes hold even if the entry is a value type.
        var level0 = GameData.Instance._fameDataDic[0];
        level0.typeOrderRate = 1;                      // every new customer is a special guest
        GameData.Instance._fameDataDic[0] = level0;
        Run("tap OrderMN AddOrderObj", "wait 4.5", "tap SpecialGuestExplainNext", "tap SpecialGuestExplainNext", "tap SpecialGuestExplainNext");
        var guest = Mn<OrderMN>()._currentOrderList[0].GetComponent<OrderObj>();
        Run("tap " + guest.name);
        // State 0 on a side means Perfect; anything else means Rare.
        Assert.Equal("Mackerel x1: " + (guest._grilledState_Front[0] == 0 ? "Perfect" : "Rare") + ", " + (guest._grilledState_Back[0] == 0 ? "Perfect" : "Rare"), Mn<UIMN>()._resultContents.text);
        Run("tap SpecialGuestAcceptBtn");
        Assert.True(Mn<OrderMN>()._nowChallengeMode);
        // Summed over all four guests, so the check holds whichever guest came.
        int trust = Pd._specialGuestData[0].trustLevel + Pd._specialGuestData[1].trustLevel + Pd._specialGuestData[2].trustLevel + Pd._specialGuestData[3].trustLevel;
        // Matches the order: 5 seconds for a side wanted Perfect and 2 for a side wanted Rare.
        Grill(guest.orderTypeCount[0], guest._grilledState_Front[0] == 0 ? 5 : 2, guest._grilledState_Back[0] == 0 ? 5 : 2);
        Run("wait 3");
        Assert.Equal(Localization.Get("SPECIAL_GUEST_SUCCESS"), Mn<UIMN>()._resultContents.text);
        Assert.Equal(trust + 1, Pd._specialGuestData[0].trustLevel + Pd._specialGuestData[1].trustLevel + Pd._specialGuestData[2].trustLevel + Pd._specialGuestData[3].trustLevel);
        Assert.False(Mn<OrderMN>()._nowChallengeMode);

        float fame = Pd.totalFameExp;
        Run("tap SpecialGuestResultClose", "tap OrderMN AddOrderObj", "wait 4.5");
        guest = Mn<OrderMN>()._currentOrderList[0].GetComponent<OrderObj>();
        Run("tap " + guest.name, "tap SpecialGuestGiveUpBtn", "wait 4");
        Assert.DoesNotContain(guest.gameObject, Mn<OrderMN>()._currentOrderList);
        Assert.Equal(fame, Pd.totalFameExp);

        Run("tap OrderMN AddOrderObj", "wait 4.5", "tap GM FeverOnOff", "wait 2", "tap Oven0.Item");
        Assert.True(Mn<UIMN>()._popupState);           // the guest left once at the fever; the oven's popup stays open
    }

    [Fact]
    public void FeverDoublesThePayAndGrillsCleanly()
    {
        StartShop();
        Run("tap GM FeverOnOff", "tap OrderMN AddOrderObj", "wait 4.5");
        long gold = Pd.gold;
        Run("tap Oven0.Item", "tap Recipe1", "wait 0.2", "tap Oven0.Item", "wait 0.6", "tap Oven0.Item", "wait 3");
        // Under fever the mackerel that costs 10 pays 200, twice its sell price of 100, and
        // grilling adds no dust.
        Assert.Equal(gold - 10 + 200, Pd.gold);
        Assert.Equal(0, Pd.microDust, 3);
    }

    [Fact]
    public void FishStockIsBoughtAndTaxed()
    {
        StartShop();
        long gold = Pd.gold;
        int spent = Mn<TaxMN>()._purchaseFishCount;
        Run("tap PurchaseBtn", "tap Stock3", "tap StockBuyBtn");
        Assert.Equal(10, Pd._collectionDataList[3].count);
        // Ten fish of stock 3 cost 250, and the same 250 is added to the tax count of fish bought.
        Assert.Equal(gold - 250, Pd.gold);
        Assert.Equal(spent + 250, Mn<TaxMN>()._purchaseFishCount);
    }
}
