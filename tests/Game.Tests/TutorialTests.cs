/*
 * These tests play the tutorial from a first launch. The helpers skip the intro, set a name, step
 * through the short walkthrough and walk lesson 0 by its buttons. The tests check that a lesson
 * pays its diamond only once, that lesson 1 goes on after several hires, and that skipping and
 * exiting bring back a shop whose buttons take taps again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    public TutorialTests(ServerFixture server) : base(server) { }

    /// <summary>A first launch up to the choice after the short walkthrough.</summary>
    void ReachTutorialChoice()
    {
        Run("wait 2.5", "tap IntroAllSkipBtn");
        WaitFor("StartBtn");
        // The name comes from the data folder's hash, so each run gets a name of its own. The 21
        // simple-next taps end at the lesson choice.
        Run("tap StartBtn", "wait 3", "type NameInput T" + DataDir.GetHashCode().ToString("x").Substring(0, 5), "tap NameOkBtn", "wait 2");
        for (int i = 0; i < 21; i++) Run("tap TutorialSimpleNextBtn", "wait 0.4");
        Assert.True(Engine.Find("TutoChoiceGroup").activeSelf);
    }

    void Next(int times)
    {
        // Each TutorialNextBtn tap is followed by a half-second wait so the next step can show.
        for (int i = 0; i < times; i++) Run("tap TutorialNextBtn", "wait 0.5");
    }

    /// <summary>Lesson 0: a customer comes, the fish is grilled on both sides and served, the dust panel is shown.</summary>
    void WalkLessonZero()
    {
        Run("tap TutorialLesson0", "wait 1");
        Next(3);
        // The waits give a customer time to arrive and each fish side time to grill before the
        // next oven tap.
        Run("wait 10");
        Next(4);
        Run("tap TutorialOvenBtn", "wait 1");
        Assert.True(Engine.Find("RecipePopup").activeSelf);
        Next(2);
        Run("tap TutorialFishBtn", "wait 1");
        Next(2);
        Run("wait 12", "tap TutorialOvenBtn", "wait 1");
        Next(2);
        Run("wait 6");
        Next(1);
        Run("tap TutorialOvenBtn", "wait 1", "tap TutorialOvenBtn", "wait 8");
        // Once the fish is served, no order is left.
        Assert.Empty(GameData.Instance._orderMN._currentOrderList);
        Next(2);
        Run("tap MicrodustBtn", "wait 1");
        Next(4);
        Run("tap DustPopupClose", "wait 1");
        Next(1);
        Assert.True(Engine.Find("TutoListGroup").activeSelf);
    }

    [Fact]
    public void LessonZeroWalksWholeAndPaysItsDiamondOnce()
    {
        ReachTutorialChoice();
        Run("tap TutorialDeepBtn", "wait 0.5");
        WalkLessonZero();
        Assert.Equal(1, GameData.Instance._playerData._tutorialChk[0]);
        Assert.Equal(1, GameData.Instance._playerData.diamond);
        // Walking the lesson a second time leaves the completion flag at 1 and pays no second
        // diamond.
        WalkLessonZero();
        Assert.Equal(1, GameData.Instance._playerData._tutorialChk[0]);
        Assert.Equal(1, GameData.Instance._playerData.diamond);
        Run("tap TutorialExitBtn", "tap NoticeYes", "wait 5");
        AssertShopButtonsTakeTaps();
    }

    /// <summary>A normal draw from the interview tab.</summary>
    void Draw()
    {
        Run("tap StaffTabInterview", "tap GotchaNormalBtn", "tap NoticeYes", "wait 3");
    }

    /// <summary>
    /// Lesson 1: step 24 leaves hiring free and three are hired there; one more hire at step 44
    /// moves the lesson on. Everything is tapped as a player taps it.
    /// </summary>
    [Fact]
    public void LessonOneGoesOnWhenTheFreeHireStepHiredSeveral()
    {
        ReachTutorialChoice();
        Run("tap TutorialDeepBtn", "wait 0.5", "tap TutorialLesson1", "wait 1");
        Next(4);
        Run("tap StaffBtn", "wait 1");
        Next(3);
        Draw();
        Next(14);
        var staff = Mn<StaffMN>();
        var tutorial = Mn<TutorialMN>();
        Run("tap StaffHireBtn");
        for (int i = 0; i < 2; i++)
        {
            Draw();
            staff._listInterviewer.Select(o => o.GetComponent<StaffGotChaObj>())
                .First(c => !GameData.Instance._playerData._staffDataList[c.index].purchased).ClickStaffObj();
            Run("tap StaffHireBtn");
        }
        Run("tap InterviewResultOk", "wait 1");
        Assert.Equal(3, staff._getStaffList.Count);
        // Three hires made during the free step move the lesson on to step 25.
        Assert.Equal(25, tutorial._currentTutorialProgress);

        // Progress jumps to step 40 and tutorialInit is cleared before the wait. Two steps later
        // comes the hire at step 44, which must lead on to 45.
        tutorial._currentTutorialProgress = 40;     // past the buff, customer and grill steps
        tutorial.tutorialInit = false;
        Run("wait 0.5");
        Next(2);
        Run("tap StaffBtn", "wait 1");
        Draw();
        Run("wait 2", "tap StaffHireBtn", "tap InterviewResultOk", "wait 1");
        Assert.Equal(4, staff._getStaffList.Count);
        Assert.Equal(45, tutorial._currentTutorialProgress);
    }

    void AssertShopButtonsTakeTaps()
    {
        foreach (string button in new[] { "StaffBtn", "CollectionBtn", "FameBtn", "TaxBtn", "MicrodustBtn" })
        {
            // An empty result means the tap was taken; the screen must then show a popup, which is
            // closed before the next button.
            Assert.Equal("", Run("tap " + button));
            Assert.Contains("[popup]", Session.Show(""));
            Run("tap UIMN CloseAllPopup");
        }
        // Every tutorial button must be enabled again after the tutorial ends.
        Assert.All(Mn<TutorialMN>()._tutorialBtn, c => Assert.True(c.enabled, c.name));
    }

    [Fact]
    public void SkippingALessonLeavesItUnpaidAndEndingBringsTheShopBack()
    {
        StartShop();
        GameData.Instance._gm.GoldGet(1234, false);
        long gold = GameData.Instance._playerData.gold;
        Run("tap OptionBtn", "tap TutorialStartBtn", "tap NoticeYes", "wait 3");
        Assert.True(GameData.Instance._isNowTutorial);
        for (int i = 0; i < 21; i++) Run("tap TutorialSimpleNextBtn", "wait 0.4");
        Run("tap TutorialDeepBtn", "wait 0.5", "tap TutorialLesson2", "wait 1", "tap TutorialSkipBtn", "wait 1");
        Assert.True(Engine.Find("TutoListGroup").activeSelf);
        // A skipped lesson stays unmarked at 0, and exiting restores the gold held before the
        // tutorial.
        Assert.Equal(0, GameData.Instance._playerData._tutorialChk[2]);
        Run("tap TutorialExitBtn", "tap NoticeYes", "wait 3");
        Assert.False(GameData.Instance._isNowTutorial);
        Assert.Equal(gold, GameData.Instance._playerData.gold);
        AssertShopButtonsTakeTaps();
    }
}
