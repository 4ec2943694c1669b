/*
 * Shows queued notices one at a time and pauses the game while a notice is on screen. ReadChk
 * removes the head of GameData._noticeIndex and calls ShowNoticePopup again, so each dismissal
 * moves the queue on by one entry. When the queue is empty, a season-item popup may open once, or
 * a one-time staff-salary notice may appear for players below fame level 5. After that, time scale
 * and back-key handling are restored and the notice data is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeMN : MonoBehaviour
{
    public GameObject _noticePopup;
    public UILabel _noticeText;
    
    public UITexture _texture;

    public List<GameObject> _noticeType = new List<GameObject>();
     
    void Awake()
    {
        GameData.Instance._noticeMN = this;
    }

    public void ShowNoticePopup()
    {
        if (GameData.Instance._noticeIndex.Count > 0)
        {
            // Pauses gameplay while the notice is up. The empty-queue branch is what sets the time
            // scale back.
            Time.timeScale = 0;
            GameData.Instance._backKeyMN.Notice();

            // Only the head of the queue is shown, and its content is looked up in _noticeDataDic,
            // which must hold that key.
            int noticeIndex = GameData.Instance._noticeIndex[0];
            _noticeText.text = GameData.Instance._noticeDataDic[noticeIndex].content;
            GameData.Instance._uiMN.ListOrder(_noticeType, 0, true);

            if (GameData.Instance._serverMN._debugType == true)
            {
                _noticeText.text = GameData.Instance._noticeDataDic[noticeIndex].content;
            }

            _noticePopup.SetActive(true);
        }
        else
        {
            // _day7Chk chooses which pair of season flags is checked; otherwise the two branches
            // do the same work. The season popup opens only when _seasonItemEnable is true and
            // neither flag of the pair is set.
            if (GameData.Instance._inappPurchaseMN._day7Chk == false)
            {
                if (GameData.Instance._playerData._seasonItemE_Popup == true || GameData.Instance._playerData._seasonItemA_White == true || GameData.Instance._bankMN._seasonItemEnable == false)
                {
                    // The salary notice runs once: the flag is set and saved at any fame level.
                    // Below level 5, time stays paused behind the notice; at level 5 or above,
                    // time resumes.
                    if (GameData.Instance._playerData.staffSalaryFirstInfo == false)
                    {
                        if (GameData.Instance._playerData.playerFameLevel < 5)
                        {
                            string value = Localization.Get("UI_TITLE_241");
                            GameData.Instance._uiMN.NoticePopupOpen(0, value, null, "CloseAllNoticePopup");
                            Time.timeScale = 0;
                        }
                        else
                        {
                            Time.timeScale = 1;
                        }

                        GameData.Instance._playerData.staffSalaryFirstInfo = true;
                        GameData.Instance.SaveData();
                    }
                    else
                    {
                        Time.timeScale = 1;
                    }

                    GameData.Instance._backKeyMN.Normal();
                    _noticePopup.SetActive(false);

                    GameData.Instance._noticeIndex.Clear();
                    GameData.Instance._noticeDataDic.Clear();
                }
                else if (GameData.Instance._bankMN._seasonItemEnable == true)
                {
                    OpenSeasonPopup();
                }
            }
            else
            {
                if (GameData.Instance._playerData._seasonItemB_Popup == true || GameData.Instance._playerData._seasonItemB_Taiwan == true || GameData.Instance._bankMN._seasonItemEnable == false)
                {
                    if (GameData.Instance._playerData.staffSalaryFirstInfo == false)
                    {
                        if (GameData.Instance._playerData.playerFameLevel < 5)
                        {
                            string value = Localization.Get("UI_TITLE_241");
                            GameData.Instance._uiMN.NoticePopupOpen(0, value, null, "CloseAllNoticePopup");
                            Time.timeScale = 0;
                        }
                        else
                        {
                            Time.timeScale = 1;
                        }

                        GameData.Instance._playerData.staffSalaryFirstInfo = true;
                        GameData.Instance.SaveData();
                    }
                    else
                    {
                        Time.timeScale = 1;
                    }

                    GameData.Instance._backKeyMN.Normal();
                    _noticePopup.SetActive(false);

                    GameData.Instance._noticeIndex.Clear();
                    GameData.Instance._noticeDataDic.Clear();
                }
                else if (GameData.Instance._bankMN._seasonItemEnable == true)
                {
                    OpenSeasonPopup();
                }
            }

            // Runs after either branch, so the notice popup is hidden and the notice data cleared
            // even when the season popup was opened.
            _noticePopup.SetActive(false);

            GameData.Instance._noticeIndex.Clear();
            GameData.Instance._noticeDataDic.Clear();
        }
    }

    /// <summary>
    /// Sets the popup flag matching the same _day7Chk branch and saves it before showing, so the
    /// check in ShowNoticePopup skips this popup afterwards.
    /// </summary>
    public void OpenSeasonPopup()
    {
        if (GameData.Instance._inappPurchaseMN._day7Chk == false)
        {
            GameData.Instance._playerData._seasonItemE_Popup = true;
        }
        else
        {
            GameData.Instance._playerData._seasonItemB_Popup = true;
        }

        GameData.Instance.SaveData();

        GameData.Instance._uiMN.ShowSeasonAPopup();
    }

    public void ReadChk()
    {
        // Remove by value deletes the first matching element, which is the head. An empty queue
        // makes the index throw ArgumentOutOfRangeException.
        GameData.Instance._noticeIndex.Remove(GameData.Instance._noticeIndex[0]);

        ShowNoticePopup();
    }
}
