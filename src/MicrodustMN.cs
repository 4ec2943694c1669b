/*
 * Tracks the player's in-game microdust level and a real-world dust-monitor feature, sharing all
 * state through GameData.Instance, on which Awake registers this component. ApplyMicrodustState
 * turns the microDust amount into a grade using the thresholds in _microdustState. It then shows a
 * toast when the grade changes, moves the cloud tween and highlights the matching table row.
 * InitMicrodust fills the table labels first and then calls it. Gold, diamond and ad actions lower
 * the dust through _taxMN.ApplyTaxData. On the monitor side, the chosen region is stored in player
 * data, Update polls the server while _nowDustUse is set, and DefineGrade maps the current dust
 * value onto one of five grade entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class MicrodustMN : MonoBehaviour
{
    public UILabel _currentMicrodust;
    public UILabel _currentMicrodustTitle;

    public UILabel _adReduseMicrodustLabel;
    public UILabel _diaReduseMicrodustLabel;

    public UILabel _currentMicrodustGradeNum;

    /// <summary>
    /// Index into _title and the row highlighted through ListOrder; it is 0 whenever microDust is
    /// below 2000.
    /// </summary>
    public int currentGrade;
    /// <summary>
    /// Grade from the previous ApplyMicrodustState call, compared with currentGrade to choose the
    /// toast.
    /// </summary>
    public int previousGrade;

    public TweenPosition _cloudObj;

    /// <summary>
    /// Seconds counted since the last server request. While monitoring is off it is held at
    /// _timerForMonitorLim, so once monitoring starts a request fires as soon as one frame's delta
    /// pushes it past the limit.
    /// </summary>
    public float _timerForMonitor;
    public float _timerForMonitorLim;

    /// <summary>
    /// The top-down scan in ApplyMicrodustState and the "previous~current" range labels treat these
    /// as ascending thresholds, parallel with _title, _goldPerSec and the label lists. Index 6 is
    /// the top threshold.
    /// </summary>
    public List<int> _microdustState = new List<int>();
    public List<string> _title = new List<string>();
    public List<int> _goldPerSec = new List<int>();

    /// <summary>
    /// Row objects handed to ListOrder together with currentGrade to mark the active row.
    /// </summary>
    public List<GameObject> _select = new List<GameObject>();
    public List<UILabel> _indexLabel = new List<UILabel>();
    public List<UILabel> _titleLabel = new List<UILabel>();
    public List<UILabel> _microdustRangeLabel = new List<UILabel>();
    public List<UILabel> _goldPerSecLabel = new List<UILabel>();


    void Awake()
    {
        GameData.Instance._microdustMN = this;
    }

    void Start()
    {
        InitGrade();
    }

    void Update()
    {
        // While monitoring, the timer counts up past the limit, then resets and asks the server
        // for new dust data.
        if (GameData.Instance._nowDustUse == true)
        {
            if (_timerForMonitor > _timerForMonitorLim)
            {
                _timerForMonitor = 0;
                GameData.Instance._serverMN.GetMicroDust();
            }
            else
            {
                // When time is paused, deltaTime is 0 and the timer would stall, so unscaled time
                // keeps the polling going behind paused popups.
                if (Time.timeScale == 0f)
                {
                    _timerForMonitor += Time.unscaledDeltaTime;
                }
                else
                {
                    _timerForMonitor += Time.deltaTime;
                }
            }
        }
        else
        {
            _timerForMonitor = _timerForMonitorLim;
        }
    }

    public void InitMicrodust()
    {
        // Builds one row per title, so every label list and both value lists must have at least
        // _title.Count entries.
        for (int i = 0; i < _title.Count; i++)
        {
            _indexLabel[i].text = (i + 1).ToString();
            _titleLabel[i].text = Localization.Get(_title[i]);

            // Rows 0 and 6 are open-ended and show their single threshold plus a suffix. Middle
            // rows show the span from the previous threshold to their own; for example, thresholds
            // 2000 and 5000 give "2,000~5,000". The "n0" format adds group separators and drops
            // decimals.
            if (i != 0 && i != 6)
            {
                _goldPerSecLabel[i].text = string.Format("{0:n0}", _microdustState[i - 1]) + "~" + string.Format("{0:n0}", _microdustState[i]);
            }
            else if (i == 0)
            {
                _goldPerSecLabel[i].text = string.Format("{0:n0}", _microdustState[i]) + Localization.Get("UI_TITLE_102");
            }
            else
            {
                _goldPerSecLabel[i].text = string.Format("{0:n0}", _microdustState[i]) + Localization.Get("UI_TITLE_101");
            }

            _microdustRangeLabel[i].text = _goldPerSec[i] + "/" + Localization.Get("UI_TITLE_23");
        }

        // The shown percentage is a base of 20 plus the research bonus times 100; for example, a
        // bonus of 0.1 shows 30.
        _adReduseMicrodustLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_115"),
            (20 + (GameData.Instance._researchCenterMN.AdsMicrodustDecrease() * 100)).ToString());

        _diaReduseMicrodustLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_116"),
            (50 + (GameData.Instance._researchCenterMN.DiaMicrodustDecrease() * 100)).ToString());

        // Runs after the labels so the grade, cloud and title reflect the current microDust.
        ApplyMicrodustState();
    }

    public void ApplyMicrodustState()
    {
        // Below 2000 the grade is 0 no matter what the thresholds are.
        if (GameData.Instance._playerData.microDust >= 2000)
        {
            // Scans from the highest index down and stops at the first threshold the amount
            // strictly exceeds, so the grade becomes that index plus one. For example, with
            // [2]=5000 and [3]=8000, an amount of 6000 gives grade 3. If no threshold is exceeded,
            // currentGrade keeps its old value.
            for (int i = _title.Count - 1; 0 <= i; i--)
            {
                if (GameData.Instance._playerData.microDust > _microdustState[i])
                {
                    // Once currentGrade has reached 7 any later match is clamped to 6, the highest
                    // index _title[currentGrade] can use.
                    if (currentGrade < 7)
                    {
                        currentGrade = i + 1;
                    }
                    else
                    {
                        currentGrade = 6;
                    }
                    break;
                }
            }
        }
        else
        {
            currentGrade = 0;
        }

        // Above the top threshold, the loop above has set grade 7; this pins it to 6, zeroes the
        // player's gold and advances the tax data.
        if (GameData.Instance._playerData.microDust > _microdustState[6])
        {
            currentGrade = 6;
            GameData.Instance._playerData.gold = 0;

            GameData.Instance._taxMN.NextTaxData();
        }

        // A previousGrade of 0 suppresses the toast, so no toast shows on the first pass or
        // when leaving grade 0.
        if (previousGrade != currentGrade && previousGrade != 0)
        {
            if (previousGrade > currentGrade)
            {
                string value = Localization.Get("TOAST_TITLE_2");
                GameData.Instance._uiMN.ToastPopup(value);
            }
            else
            {
                string value = Localization.Get("TOAST_TITLE_3");
                GameData.Instance._uiMN.ToastPopup(value);

            }
        }

        // The grade is stored 0-based but shown 1-based.
        _currentMicrodustGradeNum.text = (currentGrade + 1).ToString();

        // Saved only after the toast check, so the next call compares against this call's result.
        previousGrade = currentGrade;

        // Height falls linearly from 135 at zero dust by about 0.011 per unit. For example, 10000
        // dust gives 135 - 110 = 25. From about 20455 dust upward the result is clamped to -90.
        float cloudHeight = (float)(135 - 220 * GameData.Instance._playerData.microDust * 0.0000499999987368937600);

        if (cloudHeight <= -90)
        {
            cloudHeight = -90;
        }

        // The tween starts from the cloud's current y, so each refresh glides from where it is
        // now. ResetToBeginning followed by PlayForward restarts it with the new endpoints.
        _cloudObj.from = new Vector3(0f, _cloudObj.transform.localPosition.y, 0f);
        _cloudObj.to = new Vector3(0f, cloudHeight, 0f);
        _cloudObj.ResetToBeginning();
        _cloudObj.PlayForward();
        _cloudObj.enabled = true;

        GameData.Instance._uiMN.ListOrder(_select, currentGrade, true);

        _currentMicrodust.text = GameData.Instance._playerData.microDust.ToString("N2");
        _currentMicrodustTitle.text = Localization.Get(_title[currentGrade]);
    }

    public void DecreaseMicrodust_Gold()
    {
        // Needs at least 1000 gold and a positive dust amount. Otherwise a notice explains which
        // condition failed.
        if (GameData.Instance._playerData.gold >= 1000)
        {
            if (GameData.Instance._playerData.microDust > 0)
            {
                DecreaseMicrodust_Gold_Done();

                GameData.Instance._firebaseMN.LogEvent("dustCoin", string.Empty);
            }
            else
            {
                string value = Localization.Get("UI_TITLE_222");
                GameData.Instance._uiMN.NoticePopupOpen(0, value, null, string.Empty, 1);
            }
        }
        else
        {
            string value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, value, null, string.Empty, 1);
        }
    }

    /// <summary>
    /// Spends exactly 1000 gold for a fixed -500 dust change, then rebuilds the table so the grade
    /// and labels update at once.
    /// </summary>
    public void DecreaseMicrodust_Gold_Done()
    {
        GameData.Instance._gm.GoldGet(-1000, true);
        GameData.Instance._taxMN.ApplyTaxData(2, 0, -500f);
        InitMicrodust();

        GameData.Instance._uiMN.CloseAllNoticePopup();
    }

    public void DecreaseMicrodust_Ads()
    {
        GameData.Instance._adsManager.PopupDecreaseMicrodust();
    }

    /// <summary>
    /// Unlike the gold path, the diamond path opens a confirmation popup first. It passes this
    /// object and the name DecreaseMicrodust_Dia_Done as the follow-up.
    /// </summary>
    public void DecreaseMicrodust_Dia()
    {
        if (GameData.Instance._playerData.diamond >= 1)
        {
            if (GameData.Instance._playerData.microDust > 0)
            {
                string value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_DC_MICRODUST"), "1", (50 + (GameData.Instance._researchCenterMN.DiaMicrodustDecrease() * 100)).ToString());
                GameData.Instance._uiMN.NoticePopupOpen(1, value, this.gameObject, "DecreaseMicrodust_Dia_Done");
            }
            else
            {
                string value = Localization.Get("UI_TITLE_222");
                GameData.Instance._uiMN.NoticePopupOpen(0, value, null, string.Empty, 1);
            }
        }
        else
        {
            string value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, value, null, string.Empty, 1);
        }
    }

    public void DecreaseMicrodust_Dia_Done()
    {
        GameData.Instance._firebaseMN.LogEvent("dustDia", string.Empty);

        GameData.Instance._gm.DiaGet(-1);
        // The reduction is proportional: microDust times -(0.5 + research bonus). For example,
        // 4000 dust with a bonus of 0.1 passes -2400, which matches the "50 + bonus*100"
        // percentage in the label.
        GameData.Instance._taxMN.ApplyTaxData(2, 0, (float)GameData.Instance._playerData.microDust * (-0.5f - GameData.Instance._researchCenterMN.DiaMicrodustDecrease()));

        GameData.Instance._uiMN.CloseAllNoticePopup();
    }

    public void InitDustValue()
    {
        // Builds the five grade entries with their buff values. Only missing keys are added, so
        // repeated calls from InitMDmonitor keep the entries and localized text created the first
        // time.
        for (int i = 0; i < 5; i++)
        {
            GameData.DustGradeValue gradeValue = new GameData.DustGradeValue();

            switch (i)
            {
                case 0:
                    gradeValue.grade = 0;
                    gradeValue.gradeText = Localization.Get("MICRODUST_STATE0");
                    gradeValue.ment = Localization.Get("MICRODUST_STATE_EXP0");
                    gradeValue.buff = 0;
                    break;
                case 1:
                    gradeValue.grade = 1;
                    gradeValue.gradeText = Localization.Get("MICRODUST_STATE1");
                    gradeValue.ment = Localization.Get("MICRODUST_STATE_EXP1");
                    gradeValue.buff = 0.2f;
                    break;
                case 2:
                    gradeValue.grade = 2;
                    gradeValue.gradeText = Localization.Get("MICRODUST_STATE2");
                    gradeValue.ment = Localization.Get("MICRODUST_STATE_EXP2");
                    gradeValue.buff = 0.1f;
                    break;
                case 3:
                    gradeValue.grade = 3;
                    gradeValue.gradeText = Localization.Get("MICRODUST_STATE3");
                    gradeValue.ment = Localization.Get("MICRODUST_STATE_EXP3");
                    gradeValue.buff = 0.02f;
                    break;
                case 4:
                    gradeValue.grade = 4;
                    gradeValue.gradeText = Localization.Get("MICRODUST_STATE4");
                    gradeValue.ment = Localization.Get("MICRODUST_STATE_EXP4");
                    gradeValue.buff = 0;
                    break;
            }

            if (!GameData.Instance._dustGradeValueDic.ContainsKey(gradeValue.grade))
            {
                GameData.Instance._dustGradeValueDic.Add(gradeValue.grade, gradeValue);
            }
        }

        // Region names are keyed 0 to 13 by loop index; as with the grades, existing keys are not
        // replaced.
        for (int i = 0; i < 14; i++)
        {
            string name = string.Empty;
            switch (i)
            {
                case 0:
                    name = Localization.Get("KOR_REGION_0");
                    break;
                case 1:
                    name = Localization.Get("KOR_REGION_1");
                    break;
                case 2:
                    name = Localization.Get("KOR_REGION_2");
                    break;
                case 3:
                    name = Localization.Get("KOR_REGION_3");
                    break;
                case 4:
                    name = Localization.Get("KOR_REGION_4");
                    break;
                case 5:
                    name = Localization.Get("KOR_REGION_5");
                    break;
                case 6:
                    name = Localization.Get("KOR_REGION_6");
                    break;
                case 7:
                    name = Localization.Get("KOR_REGION_7");
                    break;
                case 8:
                    name = Localization.Get("KOR_REGION_8");
                    break;
                case 9:
                    name = Localization.Get("KOR_REGION_9");
                    break;
                case 10:
                    name = Localization.Get("KOR_REGION_10");
                    break;
                case 11:
                    name = Localization.Get("KOR_REGION_11");
                    break;
                case 12:
                    name = Localization.Get("KOR_REGION_12");
                    break;
                case 13:
                    name = Localization.Get("KOR_REGION_13");
                    break;
                case 99:
                    name = Localization.Get("KOR_REGION_99");
                    break;
            }

            if (!GameData.Instance._dustLocalText.ContainsKey(i))
            {
                GameData.Instance._dustLocalText.Add(i, name);
            }
        }
    }

    /// <summary>
    /// The tables are filled first because InitGrade and DefineGrade read _dustGradeValueDic.
    /// </summary>
    public void InitMDmonitor()
    {
        InitDustValue();

        if (GameData.Instance._playerData._useMDMonitor == true)
        {
            GameData.Instance._nowDustUse = true;
            GameData.Instance._nowDustLocalCode = GameData.Instance._playerData._useMDMonitorLocalCode;

            GameData.Instance._uiMN.UIApplyForMDInit();
            if (GameData.Instance._playerData._notification == true && GameData.Instance._firebaseMN._tokenResult == true)
            {
                // The notification topic is the region code plus one; for example, region 0
                // subscribes to topic 1. This happens only when notifications are on and
                // _tokenResult is true.
                int topic = GameData.Instance._nowDustLocalCode + 1;
                GameData.Instance._firebaseMN.SetLocalTopic(topic);
            }
        }
        else
        {
            GameData.Instance._nowDustUse = false;
            InitGrade();
        }
    }

    public void InitGrade()
    {
        // Falls back to the grade-0 entry. If the dictionary was never filled, _nowDustGradeValue
        // is left unchanged.
        if (GameData.Instance._dustGradeValueDic.ContainsKey(0))
        {
            GameData.Instance._nowDustGradeValue = GameData.Instance._dustGradeValueDic[0];
        }

        GameData.Instance._uiMN.UIApplyForMD(false);
    }

    public void DefineGrade()
    {
        int oldGrade = GameData.Instance._nowDustGradeValue.grade;
        bool popup = false;

        double dustValue = GameData.Instance._nowDustValue;
        int grade = 0;
        // Bands: above 151 gives 4, above 81 gives 3, above 31 gives 2, 0 or less gives 0, and
        // anything else gives 1; for example, 81 gives 2 and 82 gives 3. The dictionary lookup
        // below throws KeyNotFoundException if InitDustValue has not run.
        if (dustValue > 151)
        {
            grade = 4;
        }
        else if (dustValue > 81)
        {
            grade = 3;
        }
        else if (dustValue > 31)
        {
            grade = 2;
        }
        else if (dustValue <= 0)
        {
            grade = 0;
        }
        else
        {
            grade = 1;
        }

        GameData.Instance._nowDustGradeValue = GameData.Instance._dustGradeValueDic[grade];

        if (oldGrade != GameData.Instance._nowDustGrade)
        {
            popup = true;
        }

        GameData.Instance._uiMN.UIApplyForMD(popup, true);
    }

    public void SetDustMonitor()
    {
        // A region can be chosen only while _oneDaySelectRegionMicrodust is not 1.
        // SetDustMonitorDone sets it to 1, after which this shows a notice instead.
        if (GameData.Instance._playerData._oneDaySelectRegionMicrodust != 1)
        {
            GameData.Instance._uiMN.PopUpMDLocal();
        }
        else
        {
            string value = Localization.Get("UI_TITLE_251");
            GameData.Instance._uiMN.NoticePopupOpen(0, value, null, "CloseAllNoticePopup");
        }
    }

    /// <summary>
    /// Closes the region popup and records the chosen code before committing, because
    /// SetDustMonitorDone copies _nowDustLocalCode into player data.
    /// </summary>
    public void SetDustLocalChoose(int localCode)
    {
        GameData.Instance._uiMN.PopCloseMDLocal();

        GameData.Instance._nowDustLocalCode = localCode;

        SetDustMonitorDone();
    }

    public void SetDustMonitorDone()
    {
        // Turns monitoring on in both runtime and saved state, so InitMDmonitor restores it on the
        // next start.
        GameData.Instance._nowDustUse = true;
        GameData.Instance._playerData._oneDaySelectRegionMicrodust = 1;
        GameData.Instance._playerData._useMDMonitor = true;
        GameData.Instance._playerData._useMDMonitorLocalCode = GameData.Instance._nowDustLocalCode;

        GameData.Instance._uiMN.UIApplyForMDInit();

        string value = Localization.Get("MICRODUST_RESULT");

        GameData.Instance._uiMN.NoticePopupOpen(0, value, null, "CloseAllNoticePopup");

        // A value of 1800 makes the next Update send a request immediately, provided
        // _timerForMonitorLim is below 1800.
        _timerForMonitor = 1800;

        if (GameData.Instance._playerData._notification == true && GameData.Instance._firebaseMN._tokenResult == true)
        {
            int topic = GameData.Instance._nowDustLocalCode + 1;
            GameData.Instance._firebaseMN.SetLocalTopic(topic);
        }
    }

    /// <summary>
    /// Stops polling and resets to the grade-0 entry. The saved _useMDMonitor flag is not changed
    /// here.
    /// </summary>
    public void SetDustMonitorCancle()
    {
        GameData.Instance._uiMN.PopCloseMDLocal();

        GameData.Instance._nowDustUse = false;

        InitGrade();
    }
}
