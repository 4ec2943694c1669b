/*
 * Checks the research center's diamond-priced upgrades and a bought reopen slot. Each purchase is
 * tried with the player's diamonds one short of the price and then exactly at it. The staff limit
 * raised by research is checked by filling the staff list and drawing once more.
 */
using UnityEngine;
using Xunit;

public class ResearchTests : GameTest
{
    public ResearchTests(ServerFixture server) : base(server) { }

    [Fact]
    public void UpgradesChargeAndRaiseTheStaffLimit()
    {
        StartShop();
        var research = Mn<ResearchCenterMN>();
        var pd = GameData.Instance._playerData;
        // Nine diamonds is one short of the price of 10, so the tap ends at a notice and research
        // 8 stays at level 0.
        pd.diamond = 9;
        Run("tap ResearchBtn", "tap Research8.Up", "tap NoticeOk");
        Assert.Equal(0, pd._reserachLevel[8]);
        Assert.Equal("+0", research._levelChange[8].text);

        pd.diamond = 10;
        long gold = pd.gold;
        Run("tap Research8.Up", "tap NoticeYes", "tap Research0.Up", "tap NoticeYes");
        // Ten diamonds buy research 8 exactly, leaving 0, and its next price shows as 20. Research
        // 0 is paid in gold, 1000 here.
        Assert.Equal(0, pd.diamond);
        Assert.Equal(gold - 1000, pd.gold);
        Assert.Equal("+1", research._levelChange[8].text);
        Assert.Equal("20", research._upgradeDiaCost[8].text);
        Assert.Equal(1, research.AirCleanerUp());

        // the limit refuses a draw once that many staff are owned
        for (int i = 1; i <= 25; i++)
        {
            var s = pd._staffDataList[i];
            s.purchased = true;
            pd._staffDataList[i] = s;
        }
        // With staff 1 to 25 marked purchased, the draw is refused. The notice names 25, no gold
        // is charged and no interviewer is added.
        Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaNormalBtn");
        Assert.Equal(25, Mn<StaffMN>()._getStaffList.Count);
        Assert.Contains("25", Mn<UIMN>()._noticeText.text);
        Assert.Equal(gold - 1000, pd.gold);
        Assert.Empty(Mn<StaffMN>()._listInterviewer);
    }

    [Fact]
    public void ReopenSlotIsBoughtWithDiamonds()
    {
        StartShop();
        var pd = GameData.Instance._playerData;
        // 29 diamonds leaves the slot closed. Exactly 30 opens it, leaves 0 diamonds and hides the
        // slot's first type marker.
        pd.diamond = 29;
        Run("tap UIMN OpenBankurupcyInfoPopup", "tap ReopenSlot1", "tap NoticeYes");
        Assert.False(pd._canGetClientSlot[1]);
        pd.diamond = 30;
        Run("tap NoticeOk", "tap ReopenSlot1", "tap NoticeYes");
        Assert.True(pd._canGetClientSlot[1]);
        Assert.Equal(0, pd.diamond);
        Assert.False(Mn<StaffMN>()._reOpenStaffSlot[1].GetComponent<ReopenStaffGetSlotObj>()._slotType[0].activeSelf);
    }
}
