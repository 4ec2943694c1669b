/*
 * These tests drive the staff features through taps and waits on a running game, then check the
 * saved player data and the manager objects. The features covered are drawing candidates, hiring
 * them, listing and sorting staff, placing workers at ovens, managers, fatigue and salary, and
 * part-time jobs. Hire and Set are helpers that the tests share. Hire returns the index of the
 * staff it hired. Set writes fatigue, exp and sense straight into the save data so that a test can
 * start from known values. Several tests restart the game to check that placements and manager
 * state are kept.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StaffTests : GameTest
{
    public StaffTests(ServerFixture server) : base(server) { }

    /// <summary>
    /// Staff save data keyed by staff index; the tests read it for their asserts and Set writes
    /// into it.
    /// </summary>
    static Dictionary<int, GameData.StaffSaveData> Saved { get { return GameData.Instance._playerData._staffDataList; } }

    /// <summary>
    /// One draw with gold; the first candidate, selected when they have walked in, is hired. The
    /// popup is opened again after the walk-in, as a customer leaving closes the popups.
    /// </summary>
    int Hire()
    {
        Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaNormalBtn", "tap NoticeYes", "wait 2.5");
        // The index is read while the popup is closed, before the second round of taps opens the
        // interview tab again.
        int index = GameData.Instance._staffGotChaObj.index;
        Run("tap StaffBtn", "tap StaffTabInterview", "tap StaffHireBtn", "tap InterviewResultOk", "tap StaffBtn");
        return index;
    }

    /// <summary>
    /// A negative sense, the default, leaves sense as it is; fatigue and exp are always
    /// overwritten.
    /// </summary>
    void Set(int index, float fatigue, float exp, float sense = -1)
    {
        var s = Saved[index];
        s.fatigue = fatigue;
        s.exp = exp;
        if (sense >= 0) s.sense = sense;
        // The entry is read, changed and stored back, so the dictionary holds the new values
        // whether StaffSaveData is a struct or a class.
        Saved[index] = s;
    }

    [Fact]
    public void DrawChargesHiresRepeatsAndCancels()
    {
        StartShop();
        var staff = Mn<StaffMN>();
        // With 29 diamonds the ultra draw must not charge anything and must not produce
        // candidates.
        GameData.Instance._playerData.diamond = 29;
        Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaUltraBtn");
        Assert.Equal(29, GameData.Instance._playerData.diamond);
        Assert.Empty(staff._listInterviewer);

        long gold = GameData.Instance._playerData.gold;
        // The first NoticeYes answers the notice left open by the refused ultra draw. A normal
        // draw then costs 10000 gold and shows four candidates.
        Run("tap NoticeYes", "tap GotchaNormalBtn", "tap NoticeYes", "wait 2.5", "tap StaffBtn", "tap StaffTabInterview");
        Assert.Equal(gold - 10000, GameData.Instance._playerData.gold);
        Assert.Equal(4, staff._listInterviewer.Count);
        int first = GameData.Instance._staffGotChaObj.index;
        Run("tap StaffHireBtn", "tap InterviewResultOk");
        Assert.True(Saved[first].purchased);
        Assert.Single(staff._getStaffList);

        Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaNormalBtn", "tap NoticeYes", "wait 2.5", "tap StaffBtn", "tap StaffTabInterview");
        // When the drawn staff is already owned, hiring adds 10 exp to that staff instead of
        // adding another entry to the list.
        GameData.Instance._staffGotChaObj.index = first; // the draw met a staff already owned
        Run("tap StaffHireBtn", "tap NoticeOk");
        Assert.Equal(10f, Saved[first].exp);
        Assert.Single(staff._getStaffList);

        Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaNormalBtn", "tap NoticeYes", "wait 2.5", "tap StaffBtn", "tap StaffTabInterview",
            "tap StaffInterviewCancelBtn", "tap NoticeYes");
        // Cancelling clears the candidates and leaves the hired staff in place.
        Assert.Empty(staff._listInterviewer);
        Assert.Single(staff._getStaffList);

        // the diamond draw on a device that writes decimals with a comma, the server's rates with a point
        GameData.Instance._serverDataDic["val3"] = "59.5";
        GameData.Instance._serverDataDic["val4"] = "30.5";
        GameData.Instance._playerData.diamond = 30;
        var culture = CultureInfo.CurrentCulture;
        // Under de-DE a comma is the decimal separator. The asserts show that the server rates,
        // written with a point, must still read as 59.5 and 30.5, so they are not parsed with the
        // current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaUltraBtn", "tap NoticeYes"); }
        finally { CultureInfo.CurrentCulture = culture; }
        // The ultra draw charges exactly 30 diamonds, so 30 leaves 0.
        Assert.Equal(0, GameData.Instance._playerData.diamond);
        Assert.Equal(59.5f, Mn<GotChaMN>()._cServerRate);
        Assert.Equal(30.5f, Mn<GotChaMN>()._bServerRate);
    }

    [Fact]
    public void ListShowsSortsRewardsAndDismisses()
    {
        StartShop();
        var staff = Mn<StaffMN>();
        int a = Hire(), b = Hire();
        // Staff a has more fatigue and more exp than b, so the two sorts put different staff
        // first.
        Set(a, 40, 50);
        Set(b, 0, 10);
        Run("tap StaffMN SelectStaffListObjFromIndex " + a);
        // The info labels at slots 2 and 5 must show the manager's own total status and salary,
        // formatted with one decimal.
        Assert.Equal(staff.CalculateTotalStatus(Saved[a].sense, 50, Saved[a].crush, 40).ToString("N1"), staff._staffInfo[2].text);
        Assert.Equal(staff.CaluculateStaffSalary(Saved[a].sense, 50, Saved[a].crush, 40).ToString("N1"), staff._staffInfo[5].text);

        Run("tap StaffSortFatigue");
        // Sorting by fatigue puts the lowest first, so b at 0 comes before a at 40.
        Assert.Equal(b, staff._getStaffList[0].GetComponent<StaffListObj>().index);
        Run("tap StaffSortExp");
        // Sorting by exp puts the highest first, so a at 50 comes before b at 10.
        Assert.Equal(a, staff._getStaffList[0].GetComponent<StaffListObj>().index);

        long dia = GameData.Instance._playerData.diamond;
        Run("tap StaffFirstDiaBtn", "tap NoticeOk", "tap StaffExpMaxDiaBtn", "tap NoticeOk");
        // At exp 50 the two diamond buttons pay 1 diamond between them.
        Assert.Equal(dia + 1, GameData.Instance._playerData.diamond);
        Set(a, 40, 100);
        Run("tap StaffExpMaxDiaBtn", "tap NoticeOk");
        // Once exp reaches 100, the exp-max button pays 10 more, for 11 in total.
        Assert.Equal(dia + 11, GameData.Instance._playerData.diamond);

        Run("tap StaffFireBtn", "tap NoticeYes");
        Assert.False(Saved[a].purchased);
        // After a is fired, b moves to the head of the list and is the only entry.
        Assert.Equal(b, staff._getStaffList[0].GetComponent<StaffListObj>().index);
        Assert.Single(staff._getStaffList);
    }

    [Fact]
    public void WorkerGrillsAnswersIsSwappedAndReleased()
    {
        StartShop();
        var staff = Mn<StaffMN>();
        int a = Hire();
        Run("tap StaffMN SelectStaffListObjFromIndex " + a, "tap OvenSelectPos0");
        var worker = staff._staffList[0].GetComponent<StaffObjMN>();
        // The worker object at oven slot 0 stores the hired staff's index in type.
        Assert.Equal(a, worker.type);
        Run("tap Oven0.Item", "wait 1", "tap Recipe1", "wait 16");
        Assert.Equal(1, Saved[a].grilledFishCount);
        // One grilled fish counts once and gives 0.5 exp.
        Assert.Equal(0.5f, Saved[a].exp);

        // Waits one second at a time, at most 130 seconds, until the worker's speech reaches
        // showingHideDely.
        for (int i = 0; i < 130 && worker._mentState != StaffObjMN.MentState.showingHideDely; i++) Game.Wait(1);
        float crush = worker.crush;
        // The speech is forced to the first type-0 line, so the right button can be looked up from
        // its answer field.
        worker._mentIndex = GameData.Instance._staffMentDataDic.Values.First(m => m.type == 0).index;
        Run("tap Oven0.StaffMent");
        string answer = GameData.Instance._staffMentDataDic[worker._mentIndex].answer == 1 ? "tap StaffMentYesBtn" : "tap StaffMentNoBtn";
        // The chosen answer is tapped twice; together the two taps must raise crush by 6.
        Run(answer, answer);
        Assert.Equal(crush + 6, worker.crush);

        int b = Hire();
        // Placing b on an occupied oven asks for confirmation. It replaces a, and a's workingType
        // goes back to 0.
        Run("tap StaffMN SelectStaffListObjFromIndex " + b, "tap OvenSelectPos0", "tap NoticeYes", "wait 1");
        Assert.Equal(b, worker.type);
        Assert.Equal(0, Saved[a].workingType);
        Run("tap StaffBtn", "tap StaffMN SelectStaffListObjFromIndex " + b, "tap StaffOvenReleaseBtn", "tap NoticeYes");
        Assert.Equal(0, worker.type);
        // Releasing the worker empties the oven (type 0) and clears b's current order to -1.
        Assert.Equal(-1, Saved[b].currentOrder);
    }

    [Fact]
    public void ManagerSpeedsGrillingTogglesAutoAndIsKeptAfterRestart()
    {
        StartShop();
        int a = Hire();
        Run("tap StaffMN SelectStaffListObjFromIndex " + a, "tap StaffManagerHireBtn");
        var manager = Mn<ManagerMN>();
        Assert.Equal(a, manager.index);
        // Label 34 shows the grill speed text for the manager's grade.
        Assert.Equal(Localization.Get("GRILL_SPEED_" + GameData.Instance._staffLoadDataDic[a].grade), Mn<UIMN>()._labelList[34].text);
        bool auto = GameData.Instance._playerData._nowAutoGrilled;
        Run("tap ManagerAutoBtn");
        Assert.Equal(!auto, manager.autoGrilledChk);
        Run("tap GM EnglishLan");
        // After the language switch, the toast must show the auto label in its new language.
        Assert.Equal(Mn<StaffBuffMN>()._autoChk.text, Mn<UIMN>()._toastLabel.text);
        // The timer is set and saved by hand, so the restart checks restoring rather than normal
        // play.
        manager.crushIncreaseTimer = 40;
        manager.SaveManager();

        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        manager = Mn<ManagerMN>();
        Assert.True(manager.isManagerHire);
        Assert.Equal(a, manager.index);
        Assert.Equal(!auto, manager.autoGrilledChk);
        // At least 40, since the timer may keep running after the restart.
        Assert.True(manager.crushIncreaseTimer >= 40);
    }

    [Fact]
    public void ManagerAnswerClosesTheSpeechAndResetsTheBubble()
    {
        StartShop();
        Run("tap StaffMN SelectStaffListObjFromIndex " + Hire(), "tap StaffManagerHireBtn");
        var manager = Mn<ManagerMN>();
        // The dialog timer is raised before the wait so that the manager's speech is shown.
        manager.dialogShowTimer = 100;
        Run("wait 3");
        manager._mentIndex = GameData.Instance._staffMentDataDic.Values.First(m => m.type == 0 && m.answer == 1).index;
        float crush = manager.crush;
        Run("tap ManagerMent", "tap StaffMentYesBtn", "tap StaffMentYesBtn");
        Assert.Equal(crush + 6, manager.crush);
        // A correct answer adds 6 crush and puts the speech back into showingWait.
        Assert.Equal(ManagerMN.MentState.showingWait, manager._mentState);
    }

    [Fact]
    public void WorkerAtAnOvenGrillsAfterRestart()
    {
        StartShop();
        int a = Hire();
        Run("tap StaffMN SelectStaffListObjFromIndex " + a, "tap OvenSelectPos0");
        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3", "tap Oven0.Item", "wait 1", "tap Recipe1", "wait 16");
        // The oven placement survives the restart, and the worker still grills and counts the
        // fish.
        Assert.Equal(1, Saved[a].grilledFishCount);
    }

    [Fact]
    public void WorkersTireIdleRestSalaryIsPaidAndFatigueCleared()
    {
        StartShop();
        var staff = Mn<StaffMN>();
        int a = Hire(), b = Hire();
        // a works at an oven with fatigue 20 and sense 90; b stays idle with fatigue 10.
        Set(a, 20, 100, 90);
        Set(b, 10, 0);
        Run("tap StaffMN SelectStaffListObjFromIndex " + a, "tap OvenSelectPos0");
        GameData.Instance._playerData.playerFameLevel = 5;
        // Both fatigue timers are zeroed, so the 31-second wait runs whole ticks from a known
        // start.
        Mn<GM>()._fatigueTimer = Mn<GM>()._fatigueDCTimer = 0;
        long gold = GameData.Instance._playerData.gold;
        Game.Wait(31);
        Assert.Equal(21f, Saved[a].fatigue);
        // The working staff gains 1 fatigue (20 to 21) and the idle one rests 2 (10 to 8).
        Assert.Equal(8f, Saved[b].fatigue);
        Assert.Equal(Localization.Get("STAFF_CONDITION_2"), staff._staffConditionLabel.text);
        // Gold must drop by more than 20 times the salary, so salary was paid along with any other
        // costs.
        Assert.True(GameData.Instance._playerData.gold < gold - 20 * staff.CalculateStaffSalary());

        Run("tap StaffBtn", "tap StaffMN SelectStaffListObjFromIndex " + a);
        gold = GameData.Instance._playerData.gold;
        // Clearing costs 50 × fatigue × 6, scaled by 10% per grade; at grade 2 that is 50 × 21 × 6
        // × 1.2 = 7560.
        int cost = (int)(50f * 21 * 6 * (1f + GameData.Instance._staffLoadDataDic[a].grade * 0.1f));
        Run("tap StaffFatigueClearBtn", "tap NoticeYes");
        Assert.Equal(0f, Saved[a].fatigue);
        Assert.Equal(gold - cost, GameData.Instance._playerData.gold);
    }

    [Fact]
    public void PartTimeJobPaysThenCoolsDown()
    {
        StartShop();
        long gold = GameData.Instance._playerData.gold;
        Run("tap PartTimeJob1", "tap PartTimeTapBtn");
        Assert.Equal(gold + 300, GameData.Instance._playerData.gold);
        // Right after a payout the button refuses taps, and Run returns that message.
        Assert.Equal("PartTimeTapBtn does not take taps now", Run("tap PartTimeTapBtn"));
        Run("wait 20.5", "tap PartTimeTapBtn");
        // After the 20.5-second cooldown another tap pays 300 more.
        Assert.Equal(gold + 600, GameData.Instance._playerData.gold);
    }
}
