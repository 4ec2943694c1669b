/*
 * Applies a bundled package for the player. Awake registers the component in GameData, and
 * SetWhiteDay starts WhiteDaySet, which runs under a loading overlay. The coroutine buys the
 * configured store skin, frees all staff, acquires each listed staff member, makes the first the
 * manager, places the others, then saves and returns to the home scene. The short waits use real
 * time, so they still elapse when the time scale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PackageMN : MonoBehaviour
{
    public StaffMN _staffMN;

    public int _whiteDayStoreSkin;
    public List<int> _whiteDayPackageStaffIndex = new List<int>();

    private void Awake()
    {
        GameData.Instance._packageMN = this;
    }

    public void SetWhiteDay()
    {
        StartCoroutine(WhiteDaySet());
    }

    public IEnumerator WhiteDaySet()
    {
        GameData.Instance._loadingDelay.LoadingOnOff(true);

        GameData.Instance._storeMN.AutoStoreSkinPurchase(_whiteDayStoreSkin);
        yield return new WaitForSecondsRealtime(0.1f);
        _staffMN.AllStaffFree();
        yield return new WaitForSecondsRealtime(0.1f);

        for (int i = 0; i < _whiteDayPackageStaffIndex.Count; i++)
        {
            _staffMN.AutoGetStaff(_whiteDayPackageStaffIndex[i]);
            yield return new WaitForSecondsRealtime(0.01f);
        }
        yield return new WaitForSecondsRealtime(0.1f);
        // The first listed index becomes the manager, so the list must not be empty. The remaining
        // entries go to positions starting at 0, as i - 1 in the next loop shows.
        _staffMN.AddManager(_whiteDayPackageStaffIndex[0]);
        yield return new WaitForSecondsRealtime(0.01f);

        for (int i = 1; i < _whiteDayPackageStaffIndex.Count; i++)
        {
            _staffMN.AutoAddStaff(_whiteDayPackageStaffIndex[i], i - 1);
            yield return new WaitForSecondsRealtime(0.01f);
        }
        yield return new WaitForSecondsRealtime(0.1f);


        GameData.Instance._loadingDelay.LoadingOnOff(false);
        GameData.Instance.SaveData();
        GameData.Instance._uiMN.HomeScene();
    }
}
