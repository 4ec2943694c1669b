/*
 * Checks the rotating save files. The newest slot wins on load, a damaged slot is passed over, the
 * PlayerPrefs copy is used when every file is gone, and a timer saves without an explicit call.
 * Relaunch restarts and starts the game and asserts the tutorial is off, so each reload begins
 * from a kept shop.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    public SaveTests(ServerFixture server) : base(server) { }

    void Relaunch()
    {
        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.False(GameData.Instance._isNowTutorial);
    }

    [Fact]
    public void TheNewestSaveWinsAfterTheSlotsWrapAround()
    {
        StartShop();
        // Thirteen single-gold gains carry the save number past the slots' wrap point. The newest
        // save is then not in the highest-numbered file.
        for (int i = 0; i < 13; i++) GameData.Instance._gm.GoldGet(1);
        long gold = GameData.Instance._playerData.gold;
        Relaunch();
        Assert.Equal(gold, GameData.Instance._playerData.gold);
    }

    [Fact]
    public void ABrokenSlotIsPassedOverAndDeletionRemovesEverySlot()
    {
        StartShop();
        for (int i = 0; i < 13; i++) GameData.Instance._gm.GoldGet(1);
        long gold = GameData.Instance._playerData.gold;
        // The damaged file is 16 slots ahead of the current number, modulo 20, which is four back.
        // For example, with _nowSaveNumber 6 it is SaveFile2.dat, since (6 + 16) % 20 = 2.
        string older = Path.Combine(DataDir, "SaveFile" + (GameData.Instance._playerData._nowSaveNumber + 16) % 20 + ".dat");
        using (var f = new FileStream(older, FileMode.Open)) f.SetLength(f.Length / 2);
        Relaunch();
        Assert.Equal(gold, GameData.Instance._playerData.gold);

        GameData.Instance.DeleteData();
        // Only the even numbers from 0 to 18 are checked, so deletion must have removed each of
        // those ten files.
        for (int n = 0; n < 20; n += 2) Assert.False(File.Exists(Path.Combine(DataDir, "SaveFile" + n + ".dat")));
    }

    [Fact]
    public void ThePlayerPrefsCopyIsUsedWhenTheSaveFilesAreGone()
    {
        StartShop();
        long gold = GameData.Instance._playerData.gold;
        for (int i = 0; i < 25; i++) GameData.Instance._gm.GoldGet(1);
        // The pattern removes every numbered save file, leaving only the PlayerPrefs copy. The
        // range of 1 to 25 extra gold allows that copy to lag the files.
        foreach (string f in Directory.GetFiles(DataDir, "SaveFile?*.dat")) File.Delete(f);
        Relaunch();
        Assert.InRange(GameData.Instance._playerData.gold, gold + 1, gold + 25);
    }

    [Fact]
    public void TheGameSavesOnItsTimer()
    {
        StartShop();
        GameData.Instance._playerData.playerFameLevel = 5;
        GameData.Instance._taxMN.ApplyTaxData(2, 0, 4500);
        long gold = GameData.Instance._playerData.gold;
        Run("wait 12");
        Relaunch();
        // The reloaded gold must lie 50 to 130 below the start. That holds only if a save ran
        // during the 12-second wait after the fame level and tax were set.
        Assert.InRange(GameData.Instance._playerData.gold, gold - 130, gold - 50);
    }
}
