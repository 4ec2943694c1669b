/*
 * Checks that the confirm notice runs its purchase only on Yes, using the empty Oven2 slot.
 */
using UnityEngine;
using Xunit;

public class UITests : GameTest
{
    public UITests(ServerFixture server) : base(server) { }

    [Fact]
    public void ConfirmCallsTheTargetAndCancelDoesNot()
    {
        StartShop();
        var slot = Engine.Find("Oven2").GetComponent<EmptyOvenMN>();
        long gold = GameData.Instance._playerData.gold;

        // No closes the notice and leaves the slot unbought and the gold as it was.
        Run("tap Oven2", "tap NoticeNo");
        Assert.False(Mn<UIMN>()._noticePopupState);
        Assert.False(slot._purchased);
        Assert.Equal(gold, GameData.Instance._playerData.gold);

        Run("tap Oven2", "tap NoticeYes");
        Assert.True(slot._purchased);
        Assert.True(GameData.Instance._playerData.gold < gold);
    }
}
