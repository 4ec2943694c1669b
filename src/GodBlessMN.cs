/*
 * Runs a recurring blessing event as a three-state machine ticked from Update. While waiting, a
 * delay timer kept in the saved player data climbs toward a random limit. Crossing the limit plays
 * the effect tween and opens a ten-second window. GodBlessSetting switches to the selection state,
 * fills the choice popup and starts its own ten-second countdown. The ChoicBlessType methods
 * record a choice and GodBlessApply_Ads grants it; every exit returns to waiting, and most of them
 * save and roll a new limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class GodBlessMN : MonoBehaviour {

    /// <summary>
    /// The usual cycle is waiting, then waitingDelay while the effect is shown, then
    /// buffTypeSelectDelay while the popup is open, then waiting again.
    /// </summary>
    public enum GodBlessState {                     //가호 상태
        waiting,                                    //대기
        waitingDelay,                               //발현 대기
        buffTypeSelectDelay,                        //선택 대기
    };
    
	public GameObject _godBlessEffect;              //가호 이펙트 오브젝트

    public GameObject _godBlessTimerObj;            //가호 타이머 오브젝트
    public float _waitingGodBlessClickTimer;        //가호 클릭 타이머
    public float _selectWaitingTimer;               //선택 대기 타이머

    public float _godBlessPerSec;                           //초당 상승 값

    public float _godBlessTimerLimitValue;                  //가호 버프 시간  
    /// <summary>
    /// Only index 1 is read, by GodBlessApply_Ads, so the list needs at least two entries.
    /// </summary>
    public List<float> _godblessTimerLimit = new List<float>(); //가호 버프 시간 테이블  

    /// <summary>
    /// Default delay range in seconds; GodBlessTimerChk overwrites both values from server data.
    /// </summary>
    public float _godBlessTimerMin = 30.0f;         //가호 발현 최소 시간
    public float _godBlessTimerMax = 120.0f;        //가호 발현 최대 시간

    public UISprite _godBlessTimerGaze;             //가호 시간  게이지
    public UISprite _godBlessPopupTimerGaze;        //가호 선택창 게이지

    public BoxCollider _effectCollider;

    public List<UILabel> _godBlessInfo = new List<UILabel>();       //가호 정보

    public List<UITween> _godBlessTween = new List<UITween>();

    public bool buffApply;                          //가호 적용중
    public int blessType;                           //가호 타입

    public GodBlessState _godBlessState;            //가호 상태

    /// <summary>
    /// Set from outside; Update then adds 100 seconds once through UpTimer, which clears the flag.
    /// </summary>
    public bool up;

    void Awake()
    {
        GameData.Instance._godBlessMN = this;
    }

    //새로고치고 버프 공백 안생기게
    public void InitGodBless()
    {
        // Presets a zero limit to a fixed 60 seconds, so Update's own zero check does not replace
        // it with a random value.
        if (GameData.Instance._playerData.godBlessDelayTimerLimit == 0)
        {
            GameData.Instance._playerData.godBlessDelayTimerLimit = 60.0f;
        }
    }

	// Update is called once per frame
	void Update () {
        // The state machine ticks only at loading state 4, outside the tutorial and while not
        // paused; the up flag below is handled either way.
        if (GameData.Instance._gameLoadingState == 4 && !GameData.Instance._isNowTutorial && !GameData.Instance._iphonePause)
        {
            if (GameData.Instance._playerData.godBlessDelayTimerLimit == 0)
            {
                GameData.Instance._playerData.godBlessDelayTimerLimit = UnityEngine.Random.Range(_godBlessTimerMin, _godBlessTimerMax);
            }
            switch (_godBlessState)
            {
                case (GodBlessState.waiting):
                    // Scaled time accumulates in saved player data; with a limit of 45, the event
                    // fires on the first frame the timer passes 45.
                    GameData.Instance._playerData.godBlessDelayTimer += Time.deltaTime;
                    if (GameData.Instance._playerData.godBlessDelayTimer > GameData.Instance._playerData.godBlessDelayTimerLimit)
                    {
                        GameData.Instance._playerData.nowGodBless = 1;
                        GameData.Instance._playerData.godBlessDelayTimer = 0;
                        _waitingGodBlessClickTimer = 0;
                        _godBlessTween[1].TweenStart(_godBlessEffect, true);
                        _godBlessState = GodBlessState.waitingDelay;

                        GameData.Instance.SaveData();
                    }
                    break;
                case (GodBlessState.waitingDelay):
                    if (!_godBlessTween[1].isActiveAndEnabled)
                        _godBlessTween[1].gameObject.SetActive(true);
                    _waitingGodBlessClickTimer += Time.deltaTime;
                    // If the effect is not tapped within ten seconds, nowGodBless is cleared, the
                    // effect tweens out and a fresh random limit is rolled.
                    if (_waitingGodBlessClickTimer > 10.0f)
                    {
                        GameData.Instance._playerData.nowGodBless = 0;
                        _godBlessTween[1].TweenStart(_godBlessEffect, false);

                        GameData.Instance._playerData.godBlessDelayTimer = 0;
                        GameData.Instance._playerData.godBlessDelayTimerLimit = UnityEngine.Random.Range(_godBlessTimerMin, _godBlessTimerMax);

                        GameData.Instance.SaveData();

                        _godBlessState = GodBlessState.waiting;
                        _waitingGodBlessClickTimer = 0;

                        GameData.Instance._loadingDelay.LoadingOnOff(false);
                    }
                    break;
                case (GodBlessState.buffTypeSelectDelay):
                    // Unscaled time keeps the countdown running regardless of Time.timeScale.
                    _selectWaitingTimer -= Time.unscaledDeltaTime;
                    // Fill runs from 1 with 10 seconds left down to 0; with 2.5 seconds left it is
                    // 0.25.
                    _godBlessPopupTimerGaze.fillAmount = _selectWaitingTimer / 10.0f;
                    // On expiry the popup closes with no blessing granted, and the countdown is
                    // reset to 10 for the next round.
                    if (_selectWaitingTimer < 0)
                    {
                        GameData.Instance._uiMN.CloseAllPopup();
                        GameData.Instance._playerData.godBlessDelayTimer = 0;
                        GameData.Instance._playerData.godBlessDelayTimerLimit = UnityEngine.Random.Range(_godBlessTimerMin, _godBlessTimerMax);
                        
                        GameData.Instance.SaveData();
                        _godBlessState = GodBlessState.waiting;
                        _selectWaitingTimer = 10;
                    }
                    break;
            }
        }
        if (up == true)
            UpTimer();
	}

    public void GodBlessTimerChk()
    {
        // Server keys val10 and val11 are parsed with the invariant culture, so a decimal point
        // reads the same under every device locale.
        _godBlessTimerMin = float.Parse(GameData.Instance._serverDataDic["val10"], System.Globalization.CultureInfo.InvariantCulture);
        _godBlessTimerMax = float.Parse(GameData.Instance._serverDataDic["val11"], System.Globalization.CultureInfo.InvariantCulture);
    }

    public void Up()
    {
        // Brings the next event 10 seconds closer; the click and selection timers are untouched.
        GameData.Instance._playerData.godBlessDelayTimer += 10;
    }

    public void EndSelect()
    {
        // Hides the effect only once its local y has reached 86 or lower.
        if (_godBlessEffect.transform.localPosition.y <= 86)
        {
            _godBlessEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Enters the selection state directly, whatever the current state, and resets the selection
    /// countdown to 10 seconds.
    /// </summary>
    public void GodBlessSetting()
    {
        _godBlessEffect.SetActive(false);
        _godBlessTween[1].TweenStart(_godBlessEffect, false);
        _godBlessState = GodBlessState.buffTypeSelectDelay;
        _selectWaitingTimer = 10.0f;
        _godBlessInfo[1].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOD_BLESS_EFFECT_" + 0));
        // Shows the same gold amount that case 1 of GodBlessApply_Ads grants, 5000 × (fame level +
        // 1); fame level 2 gives 15000.
        _godBlessInfo[5].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOD_BLESS_EFFECT_" + 1), ((5000 * (GameData.Instance._playerData.playerFameLevel + 1)).ToString()));
        _godBlessInfo[6].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOD_BLESS_EFFECT_" + 3));
        _godBlessInfo[7].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOD_BLESS_EFFECT_" + 2));
        _godBlessInfo[0].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOD_BLESS_EX"));
    }

    public void ChoicBlessType_0()
    {
        // blessType is never reset, so GodBlessApply_Ads uses whichever choice was made last, 0 if
        // none.
        blessType = 0;
    }

    public void ChoicBlessType_1()
    {
        blessType = 1;
    }

    public void ChoicBlessType_2()
    {
        blessType = 2;
    }

    public void ChoicBlessType_3()
    {
        blessType = 3;
    }

    public void EndGodBlessWaiting()
    {

    }

    public void UpTimer()
    {
        GameData.Instance._playerData.godBlessDelayTimer += 100;
        up = false;
    }

    /// <summary>
    /// Grants the recorded blessType; a value outside 0 to 3 grants nothing but still returns the
    /// state machine to waiting.
    /// </summary>
    public void GodBlessApply_Ads()
    {
        GameData.Instance._uiMN.CloseAllPopup();
        _godBlessTimerLimitValue = _godblessTimerLimit[1];
        switch (blessType)
        {
            case (0):
                // Passes the negated microDust value, so 37 becomes -37.
                GameData.Instance._taxMN.ApplyTaxData(2, 0, ((float)GameData.Instance._playerData.microDust) * -1);
                break;
            case (1):
                GameData.Instance._gm.GoldGet((5000 * (GameData.Instance._playerData.playerFameLevel + 1)), true);
                break;
            case (2):
                GameData.Instance._gm.DiaGet(1);
                break;
            case (3):
                GameData.Instance._staffMN.ClearFatigue();
                break;
        }

        buffApply = false;
        _godBlessState = GodBlessState.waiting;
        GameData.Instance._backKeyMN.Normal();
        // Only the timer is reset here; the current limit is kept and no save is made, unlike the
        // other exits.
        GameData.Instance._playerData.godBlessDelayTimer = 0;
    }    

    public void CloseGodBless()
    {
        // Uses a fixed 120 to 300 second range rather than the server-driven min and max.
        GameData.Instance._playerData.godBlessDelayTimerLimit = UnityEngine.Random.Range(120.0f, 300.0f);
        _godBlessState = GodBlessState.waiting;
        GameData.Instance._backKeyMN.Normal();

        GameData.Instance.SaveData();
    }
}
