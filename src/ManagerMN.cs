/*
 * Runs the hired manager's timed behaviour for the grilling shop. Update waits for loading state 4
 * and turns frame time into fixed ticks. With no manager hired, it places orders on its own timer.
 * With a manager hired, it recounts the fish needed, hands a job to an idle staff member, raises
 * crush over time and cycles a speech dialog. Every crush change goes through CrushChange, which
 * shows a pooled floating label and stores the values through SaveManager into the GameData staff
 * record at index. The stat getters and ManagerStatus need index to point at a hired slot, and
 * RemoveManager resets it to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerMN : MonoBehaviour
{
	/// <summary>
	/// Per-manager bonus tables, read at position index - 1 by the Manager* getters below.
	/// </summary>
	public List<float> _addGrilledSucces = new List<float>();
	public List<int> _addTaste = new List<int>();
	public List<int> _clientCare = new List<int>();
	public List<float> _storeClean = new List<float>();
	public List<float> _reEnterRate = new List<float>();
	public OrderMN _orderMN;
	public StaffMN _stepMN;
	/// <summary>
	/// Slot of this manager in _staffDataList and key into _staffLoadDataDic; the bonus tables
	/// treat it as 1-based, so index 1 reads the first entry.
	/// </summary>
	public int index;
	public int workingType;
	public bool isManagerHire;
	public bool autoGrilledChk;
	public int managerSkillType;
	public int managerSalary;
	public int staffSkillType;
	public float managerSkillValue;
	public string managerName;

	public float exp;
	/// <summary>
	/// Kept within 0 to 100 by the clamps in CrushChange.
	/// </summary>
	public float crush;
	public float sense;
	public float fatigue;
	public float delayTime;
	public float crushIncreaseTimer;
	public float crushIncreaseTimerLimit;
	public float dialogShowTimer;
	public float dialogShowTimerLimit;
	public float dialogShowDelayTimer;
	public float dialogShowDelayTimerLimit;
	public int _mentIndex;
	public GameObject _mentDialogObj;
	public MentState _mentState;
	public Transform _parent;
	public float _choiceTimer;
	public float timer;
	public int totalFishCount;
	public int totalStepCount;
	public int totalNeedCount;
	public int totalGrilledCount;
	public float managerTimer;
	public float managerTimerLimit;
	public float nonManagerTimer;
	public float nonManagerTimerLimit;
	public float totalManagerTimer;
	public float totalManagerTimerLimit;
	/// <summary>
	/// Next entry of the _crushIncreaseShow pool to reuse; it wraps to 0 after the last entry.
	/// </summary>
	private int crushObjectOrder;
	public List<UITween> _crushIncreaseShow = new List<UITween>();

	private void Awake()
    {
		// Registers this instance on the GameData singleton, which is how other managers reach it.
		GameData.Instance._managerMN = this;
	}

    private void Update()
    {
        if(GameData.Instance._gameLoadingState != 4)
        {
            return;
        }

        // Frame time is collected here and processed in ticks of totalManagerTimerLimit. The inner
        // timers below advance by that limit per tick, not by deltaTime.
        totalManagerTimer += Time.deltaTime;
        if (totalManagerTimer > totalManagerTimerLimit)
        {
            if (!isManagerHire)
            {
                // With totalManagerTimerLimit 0.5 and nonManagerTimerLimit 2, the strict >
                // comparison fires on the fifth tick (2.5), after which the timer restarts at 0.
                nonManagerTimer += totalManagerTimerLimit;
                if(nonManagerTimer > nonManagerTimerLimit)
                {
                    GameData.Instance._uiMN.ListOrder(GameData.Instance._staffMN._effectType, 100, true);
                    CountNeedFish();
                    nonManagerTimer = 0;
                }

            }
            else if (isManagerHire == true)
            {
                // The need count is refreshed on every tick before the auto-grill check compares
                // it with _nowGrilledCount.
                CountNeedFish();
                if (GameData.Instance._orderMN._currentOrderList.Count > 0)
                {
                    if (timer > delayTime)
                    {
                        // Auto-grilling runs only when the toggle is on, no challenge is active
                        // and fewer fish are grilled than the orders need. timer is reset either
                        // way, so the next try waits delayTime again.
                        if (autoGrilledChk == true && (GameData.Instance._orderMN._nowChallengeMode == false) && GameData.Instance._totalNeedFishCount > GameData.Instance._nowGrilledCount)
                        {
                            ReChoicClient();
                        }
                        timer = 0;
                    }
                    else
                    {
                        timer += totalManagerTimerLimit;
                    }
                }

                if (GameData.Instance._totalNeedFishCount < 0)
                {
                    GameData.Instance._totalNeedFishCount = 0;
                }


                // Passive gain: one point per crushIncreaseTimerLimit. It stops at 90, matching
                // the limitChk branch of CrushChange.
                if (crush < 90)
                {
                    crushIncreaseTimer += totalManagerTimerLimit;
                    if (crushIncreaseTimer > crushIncreaseTimerLimit)
                    {
                        CrushChange(1);
                        crushIncreaseTimer = 0;
                    }
                }

                managerTimer += totalManagerTimerLimit;
                if (managerTimer > managerTimerLimit)
                {
                    // Dialog cycle: wait, show, pick a line on the next manager tick, then hide
                    // after a delay. Each cycle ends with a one-point crush loss that ignores the
                    // 90 cap.
                    switch (_mentState)
                    {
                        case MentState.showingWait:
                            // These nested timers advance by managerTimerLimit, because they are
                            // only reached once per manager tick.
                            dialogShowTimer += managerTimerLimit;
                            if (dialogShowTimer > dialogShowTimerLimit)
                            {
                                ShowMentDialog();
                                dialogShowTimer = 0;
                                _mentState = MentState.mentSelect;
                            }
                            break;
                        case MentState.mentSelect:


                            // Range with int bounds excludes the max, so the bound is count + 1;
                            // keys are assumed to start at 1.
                            _mentIndex = UnityEngine.Random.Range(1, GameData.Instance._staffMentDataDic.Count + 1);

                            _mentState = MentState.showingHideDely;
                            break;
                        case MentState.waitFeedBack:
                            break;

                        case MentState.showingHideDely:
                            dialogShowDelayTimer += managerTimerLimit;
                            if (dialogShowDelayTimer > dialogShowDelayTimerLimit)
                            {
                                SwitchMentDialog(false);
                                CrushChange(-1, false);
                                _mentState = MentState.showingWait;
                                dialogShowDelayTimer = 0;
                            }
                            break;
                    }

                    managerTimer = 0;
                }
            }
            totalManagerTimer = 0;

        }
    }
    /// <summary>
    /// direction true scales and fades the dialog in from zero, and false plays the reverse. Each
    /// tweened call also draws a fresh 60 to 120 second wait for the next showing. tutorial true
    /// skips the tweens and deactivates the dialog at once.
    /// </summary>
    public void SwitchMentDialog(bool direction, bool tutorial = false)
    {
        if (!tutorial)
        {
            // The object stays active while hiding, so the shrink-and-fade can play out.
            _mentDialogObj.SetActive(true);
            TweenScale tweenScale = _mentDialogObj.GetComponent<TweenScale>();
            if (direction)
            {
                tweenScale.from = new Vector3(0f, 0f, 0f);
                tweenScale.to = new Vector3(1f, 1f, 1f);
            }
            else
            {
                tweenScale.from = new Vector3(1f, 1f, 1f);
                tweenScale.to = new Vector3(0f, 0f, 0f);
            }
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
            tweenScale.enabled = true;

            TweenAlpha tweenAlpha = _mentDialogObj.GetComponent<TweenAlpha>();
            if (direction)
            {
                tweenAlpha.from = 0;
                tweenAlpha.to = 1;
            }
            else
            {
                tweenAlpha.from = 1;
                tweenAlpha.to = 0;
            }
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();

            tweenAlpha.enabled = true;

            dialogShowTimerLimit = UnityEngine.Random.Range(60f, 120f);
        }
        else
        {
            _mentDialogObj.SetActive(false);
        }
    }

    /// <summary>
    /// Returns 1 with no manager. Otherwise it returns 1 - 0.003 × the total status of the saved
    /// record; a total of 100 gives 0.7. It reads the saved record, so live changes count only
    /// after SaveManager.
    /// </summary>
    public float ManagerStatus()
    {
        float value = 1;
        if (isManagerHire)
        {
            GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[index];
            value = GameData.Instance._staffMN.CalculateTotalStatus
                (saveData.sense, saveData.exp, saveData.crush, saveData.fatigue);
            value = 1f - 0.003f * value;
        }

        return value;
    }

    public void ChkAnswer(int answer)
    {
        // A correct answer gives 5 crush through the uncapped path, which can reach 100.
        if (GameData.Instance._staffMentDataDic[_mentIndex].answer == answer)
        {
            CrushChange(5, false);
        }
    }

    void ShowMentDialog()
    {
        int tempMycode = UnityEngine.Random.Range(1, GameData.Instance._staffMentDataDic.Count + 1);

        SwitchMentDialog(true);
    }

    /// <summary>
    /// OnClick MentDialog
    /// </summary>
    public void ClickStaffMentDialog()
    {
        GameData.Instance._staffObjMN = null;
        GameData.Instance._currentMentIndex = _mentIndex;

        GameData.Instance._uiMN.ShowStaffMent(_mentIndex, false);
    }

    /// <summary>
    /// limitChk true applies the change silently and only below 90. limitChk false applies it while
    /// crush is at most 100 and also shows a toast. Either way the result is clamped to 0 to 100,
    /// the label pool advances and the data is saved, even when the change was skipped.
    /// </summary>
    public void CrushChange(int changeValue, bool limitChk = true)
    {

        if (limitChk)
        {
            if (crush < 90)
            {
                crush += changeValue;
                // The reused label is reset to full scale and parented under _parent before its
                // tween restarts.
                _crushIncreaseShow[crushObjectOrder].transform.localScale = new Vector3(1f, 1f, 1f);
                _crushIncreaseShow[crushObjectOrder].GetComponent<UILabel>().text = changeValue.ToString();
                _crushIncreaseShow[crushObjectOrder].transform.parent = _parent;

                _crushIncreaseShow[crushObjectOrder].TweenStart(_crushIncreaseShow[crushObjectOrder].gameObject);
            }
        }
        else
        {
            if (crush <= 100)
            {
                crush += changeValue;
                _crushIncreaseShow[crushObjectOrder].transform.localScale = new Vector3(1f, 1f, 1f);
                _crushIncreaseShow[crushObjectOrder].GetComponent<UILabel>().text = changeValue.ToString();
                _crushIncreaseShow[crushObjectOrder].transform.parent = _parent;

                GameData.StaffLoadData loadData = GameData.Instance._staffLoadDataDic[index];

                string message = string.Empty;


                // A zero change takes the "down" message.
                if (changeValue > 0)
                {
                    message = GameData.Instance._localizationBuilder.SentenceBuild(
                        Localization.Get("STAFF_CRUSH_UP"),
                        Localization.Get(loadData.nameCode),
                        changeValue.ToString()
                        );

                }
                else
                {
                    message = GameData.Instance._localizationBuilder.SentenceBuild(
                        Localization.Get("STAFF_CRUSH_DOWN"),
                        Localization.Get(loadData.nameCode),
                        changeValue.ToString()
                        );
                }
                GameData.Instance._uiMN.ToastPopup(message);

                _crushIncreaseShow[crushObjectOrder].TweenStart(_crushIncreaseShow[crushObjectOrder].gameObject);


            }
        }

        if (crush < 0)
        {
            crush = 0;
        }

        // For example, 98 plus 5 gives 103, which is stored as 100.
        if (crush > 100)
        {
            crush = 100;
        }

        crushObjectOrder++;
        // With three labels, the order runs 0, 1, 2, 0.
        if (crushObjectOrder == _crushIncreaseShow.Count)
        {
            crushObjectOrder = 0;
        }

        SaveManager();
    }

    /// <summary>
    /// Starts auto-grilling for at most one staff member: the first one that is not grilling, not
    /// showing a result and has a type above 0. That staff member's oven fish type, minus 1,
    /// selects the recipe object.
    /// </summary>
    public void ReChoicClient()
    {
        for (int i = 0; i < _stepMN._staffList.Count; i++)
        {
            StaffObjMN staffObj = _stepMN._staffList[i].GetComponent<StaffObjMN>();

            if (!staffObj._nowGrilled && staffObj._endResultShow == false && staffObj.type > 0)
            {
                GameData.Instance._collectionMN._recipeObj[staffObj._emptyOvenMN.currentMecroFishType - 1].AutoFishReady(true, i);
                break;
            }

        }
    }

    public bool chk()
    {
        return true;
    }
    /// <summary>
    /// exp is capped at 100 both in the live field and in the record. The record is written back to
    /// the same slot before GameData saves.
    /// </summary>
    public void SaveManager(bool remove = false)
    {
        GameData.StaffSaveData staffSaveData =
              GameData.Instance._playerData._staffDataList[index];

        staffSaveData.workingType = workingType;

        if (exp > 100)
        {
            exp = 100;
        }
        staffSaveData.exp = exp;
        staffSaveData.crush = crush;
        staffSaveData.sense = sense;
        staffSaveData.currentCrushChkTimer = crushIncreaseTimer;

        GameData.Instance._playerData._staffDataList[index] = staffSaveData;
        GameData.Instance.SaveData();

        // Removal happens after the save, so the stored record keeps the values from before they
        // are zeroed.
        if (remove)
        {
            RemoveManager();
        }
    }

    /// <summary>
    /// Clears the hire and its stats, resets the auto label and hides the dialog at once through
    /// the tutorial path.
    /// </summary>
    public void RemoveManager()
    {
        this.index = 0;
        isManagerHire = false;
        managerSkillType = 0;
        staffSkillType = 0;
        managerSalary = 0;
        exp = 0.0f;
        crush = 0.0f;
        sense = 0.0f;
        fatigue = 0.0f;

        GameData.Instance._staffBuffMN._autoChk.text = Localization.Get("UI_TITLE_6");
        SwitchMentDialog(false, true);
    }
    public int ManagerAddTaste()
    {
        // Needs index to be at least 1; after RemoveManager sets it to 0, these getters would read
        // position -1.
        return _addTaste[index - 1];
    }
    public float ManagerAddAccuracy()
    {
        return _addGrilledSucces[index - 1];
    }
    public int ManagerClientCare()
    {
        return _clientCare[index - 1];
    }
    public float ManagerClean()
    {
        return _storeClean[index - 1];
    }
    public float ManagerReenter()
    {
        return _reEnterRate[index - 1];
    }

    /// <summary>
    /// Sums purchaseCount over non-null orders that are not special guests; orders of 2, 3 and a
    /// special 4 give 5. An empty order list leaves the previous total unchanged.
    /// </summary>
    public void CountNeedFish()
    {
        int needFish = 0;
        if (GameData.Instance._orderMN._currentOrderList.Count > 0)
        {
            for (int i = 0; i < GameData.Instance._orderMN._currentOrderList.Count; i++)
            {
                if (GameData.Instance._orderMN._currentOrderList[i] != null && GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>()._specialGuest == false)
                {
                    needFish += GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>().purchaseCount;
                }
            }
            GameData.Instance._totalNeedFishCount = needFish;
        }
    }

    public void OpenStaffInfoPopup()
    {

        // Staff placement is turned off before the popup opens, then the entry for this manager is
        // selected.
        GameData.Instance._staffMN._canPositionStaff = false;
        GameData.Instance._uiMN.OpenStaffPopup();
        GameData.Instance._staffMN.SelectStaffListObjFromIndex(index);
    }

    public enum MentState
    {
        /// <summary>
        /// delay ~ appearMent -> select -> hide 
        /// </summary>
        showingWait,
        /// <summary>
        /// Picks a random line in a single manager tick, then moves on to the hide delay.
        /// </summary>
        mentSelect,
        waitFeedBack,
        /// <summary>
        /// The dialog stays visible until dialogShowDelayTimerLimit passes, then hides.
        /// </summary>
        showingHideDely
    }

}
