using UnityEngine;
using Xunit;

public class UITests : GameTest
{
    public UITests(ServerFixture server) : base(server) { }

    [Fact]
    public void ConfirmCallsTheTargetAndCancelDoesNot()
    {
        Engine.LoadLevel(1);
        Game.Wait(1);
        var ui = Mn<UIMN>();
        long dia = GameData.Instance._playerData.diamond;

        ui.NoticePopupOpen(1, "?", Mn<GM>().gameObject, "CheatDia");
        Run("tap NoticeNo");
        Assert.False(ui._noticePopupState);
        Assert.Equal(dia, GameData.Instance._playerData.diamond);

        ui.NoticePopupOpen(1, "?", Mn<GM>().gameObject, "CheatDia");
        Run("tap NoticeYes");
        Assert.Equal(dia + 10, GameData.Instance._playerData.diamond);
    }
}
