/*
 * Draws staff candidates for the hiring screen by weighted random selection.
 * InitEachGradeGotchaRate must run first: it totals a weight for each grade from every staff
 * member's sense value, then calls GetIndexEachGrade to sort staff IDs into per-grade lists. A
 * draw button goes through GotCha, which checks the staff cap and currency and opens a confirm
 * popup that calls NormalGotcha, PremiumGotcha or UltraGotcha by name. Each of these picks a grade
 * per slot from fixed or server-supplied odds and takes a staff ID from that grade with
 * GotchaResultIndex. Outside the tutorial each builds four distinct IDs, shuffles them and hands
 * them to StaffMN.ViewStaffList.
 */
using UnityEngine;
using System.Collections.Generic;

public class GotChaMN : MonoBehaviour {
    /// <summary>
    /// Raw weights for the C, B, A and S rolls in UltraGotcha, reloaded from server data by
    /// TotalServerRate on every ultra draw.
    /// </summary>
    [HideInInspector]
    public float _cServerRate;
    [HideInInspector]
    public float _bServerRate;
    [HideInInspector]
    public float _aServerRate;
    [HideInInspector]
    public float _sServerRate;

    /// <summary>
    /// Indexed by draw type: 0 and 1 are checked against gold, 2 against diamonds; GotChaCostApply
    /// shows them in UI labels 26 to 28.
    /// </summary>
    public List<int> _gotchaCost = new List<int>();                      //지불 재화

    public List<float> _gradeClassification = new List<float>();         //등급 분류

    /// <summary>
    /// Staff IDs for grades 1 (E) to 6 (S) in ascending ID order. GetIndexEachGrade only appends to
    /// these lists, so it must run once.
    /// </summary>
    public List<int> _gradeE_Asc = new List<int>();                      //E급 배열
    public List<int> _gradeD_Asc = new List<int>();                      //D급 배열 
    public List<int> _gradeC_Asc = new List<int>();                      //C급 배열
    public List<int> _gradeB_Asc = new List<int>();                      //B급 배열
    public List<int> _gradeA_Asc = new List<int>();                      //A급 배열
    public List<int> _gradeS_Asc = new List<int>();                      //S급 배열

    /// <summary>
    /// Element k holds the summed weight for grade k + 1, and GotchaResultIndex uses it as the
    /// ceiling of its roll.
    /// </summary>
    public List<int> _eachGradeGotchaRateValue = new List<int>();        //등급별 가챠 최대값

    public StaffMN _staffMN;                                            

    void Awake()
    {
        GameData.Instance._gotchaMN = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    //현재 가챠 코스트 갱신
    public void GotChaCostApply()
    {
        // Label i shows cost index i - 26, so exactly three costs are needed.
        for (int i = 26; i < 29; i++)
        {
            GameData.Instance._uiMN._labelList[i].text = string.Format("{0:n0}", _gotchaCost[i - 26]);
        }
    }

    //일반 가챠 버튼
    public void NormalGotchaBtn()
    {
        GotCha(0);
    }

    //고급 가챠 버튼
    public void PremiumGotchaBtn()
    {
        GotCha(1);
    }

    //최고급 가챠 버튼
    public void UltraGotchaBtn()
    {
        GotCha(2);
    }

    //가챠 분기 함수
    public void GotCha(int type)
    {
        // Blocks every draw type once the owned staff count reaches the research center's limit.
        if(GameData.Instance._staffMN._getStaffList.Count < GameData.Instance._researchCenterMN.StaffLimitCount())
        {
            // Types 0 and 1 are paid in gold and any other type in diamonds; the diamond branch
            // always opens the ultra confirm.
            if (type == 0 || type == 1)
            {
                // This only checks that the player can pay; the cost is taken later, in the
                // confirm callback.
                if (GameData.Instance._playerData.gold >= _gotchaCost[type])
                {
                    string str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_INTERVIEW_GOLD"), _gotchaCost[type].ToString());

                    switch (type)
                    {
                        case 0:
                            // The method name is passed so the confirm button in the popup calls
                            // back by name on this object. Renaming NormalGotcha, PremiumGotcha or
                            // UltraGotcha breaks the confirm button.
                            GameData.Instance._uiMN.NoticePopupOpen(1, str, gameObject, "NormalGotcha", 0);
                            break;
                        case 1:
                            GameData.Instance._uiMN.NoticePopupOpen(1, str, gameObject, "PremiumGotcha", 0);
                            break;
                        case 2:
                            GameData.Instance._uiMN.NoticePopupOpen(1, str, gameObject, "UltraGotcha", 0);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    string str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
                    GameData.Instance._uiMN.NoticePopupOpen(1, str, null, string.Empty, 1);
                }
            }
            else
            {
                if (GameData.Instance._playerData.diamond >= _gotchaCost[type])
                {
                    string str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_INTERVIEW_DIA"), _gotchaCost[type].ToString());
                    GameData.Instance._uiMN.NoticePopupOpen(1, str, gameObject, "UltraGotcha", 0);
                }
                else
                {
                    string str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_LACK"));
                    GameData.Instance._uiMN.NoticePopupOpen(1, str, null, string.Empty, 1);
                }
            }
        }
        else
        {
            string str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_GET_LIMIT"), GameData.Instance._researchCenterMN.StaffLimitCount().ToString());
            GameData.Instance._uiMN.NoticePopupOpen(0, str, null, string.Empty, 1);
        }
    }

    public int NotDuplicatedList(int _index, int i)
    {
        return i;
    }

    //일반 가챠 함수
    public void NormalGotcha()
    {
        GameData.Instance._staffMN._hireBtn.SetActive(false);
        // Destroys the previous candidates before a new draw. The tutorial's 10000 gold is granted
        // only when such candidates existed, and before the cost is subtracted.
        if(GameData.Instance._staffMN._listInterviewer.Count > 0)
        {
            for(int i = 0; i < GameData.Instance._staffMN._listInterviewer.Count ; i++)
            {
                Destroy(GameData.Instance._staffMN._listInterviewer[i]);
            }
            GameData.Instance._staffMN._listInterviewer.Clear();

            //튜토리얼 일때 예외로 금액 획득
            if (GameData.Instance._isNowTutorial)
            {
                GameData.Instance._gm.GoldGet(10000);
            }
        }

        GameData.Instance._firebaseMN.LogEvent("hireGold",string.Empty);
        GameData.Instance._uiMN.ListOrder(_staffMN._gotchaBg, 0, true);

        // The cost is taken by passing a negative amount to GoldGet.
        GameData.Instance._gm.GoldGet(_gotchaCost[0] * -1);

        GameData.Instance._uiMN.CloseAllNoticePopup();

        List<int> list = new List<int>();

        if (!GameData.Instance._isNowTutorial)
        {

            // The 0–100 roll gives grade E up to 50, D up to 80 and C above that, about 50/30/20
            // percent.
            for (int j = 0; j < 4; j++)
            {
                float gradeClassify = Random.Range(0.0f, 100.0f);
                int resultIndex = 0;
                if (gradeClassify <= 50.0f)
                {
                    //E
                    resultIndex = GotchaResultIndex(1);
                }
                else if (gradeClassify > 50.0f && gradeClassify <= 80.0f)
                {
                    //D
                    resultIndex = GotchaResultIndex(2);
                }

                else
                {
                    //C
                    resultIndex = GotchaResultIndex(3);
                }

                //중복 제거
                if (list.Count == 0)
                {
                    list.Add(resultIndex);
                }
                else
                {
                    // A duplicate ID decrements j so the slot is rolled again; the loop ends only
                    // once four distinct IDs are collected.
                    bool isNew = false;
                    for (int _index = 0; _index < list.Count; _index++)
                    {
                        if (list[_index] == resultIndex)
                        {
                            j--;
                            isNew = false;
                            break;
                        }
                        else
                        {
                            isNew = true;
                        }
                    }
                    if (isNew)
                        list.Add(resultIndex);
                }
            }
        }
        else
        {
            // Tutorial draws are fixed: IDs 2, 6, 10 and 14 from progress 43 onward, otherwise 3,
            // 8, 13 and 18. Any other tutorial type gets an empty list.
            if (GameData.Instance._tutorialMN._currentTutorialType == 1)
            {
                if(GameData.Instance._tutorialMN._currentTutorialProgress >= 43)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        list.Add((j * 4) + 2);
                    }
                }
                else
                {
                    for (int j = 0; j < 4; j++)
                    {
                        list.Add((j * 5) + 3);
                    }
                }
            }
        }

        //suffle
        ShuffleList(list);

        //스태프 리스트 보여주기
        GameData.Instance._staffMN.ViewStaffList(list);
    }

    //고급 가챠 함수
    public void PremiumGotcha()
    {
        // Unlike the other two draws, no currency is subtracted here and there is no tutorial
        // path.
        GameData.Instance._staffMN._hireBtn.SetActive(false);
        if (GameData.Instance._staffMN._listInterviewer.Count > 0)
        {
            for (int i = 0; i < GameData.Instance._staffMN._listInterviewer.Count; i++)
            {
                Destroy(GameData.Instance._staffMN._listInterviewer[i]);
            }
            GameData.Instance._staffMN._listInterviewer.Clear();
        }

        GameData.Instance._firebaseMN.LogEvent("hireAds",string.Empty);
        GameData.Instance._uiMN.ListOrder(_staffMN._gotchaBg, 1, true);

        GameData.Instance._uiMN.CloseAllNoticePopup();

        List<int> list = new List<int>();
        for (int j = 0; j < 4; j++)
        {
            float gradeClassify = Random.Range(0.0f, 100.0f);
            int resultIndex = 0;
            // Odds over the 0–100 roll: E up to 40, D to 70, C to 95, B below 99 and A above that,
            // about 40/30/25/4/1 percent.
            if (gradeClassify <= 40.0f)
            {
                //E
                resultIndex = GotchaResultIndex(1);
            }
            else if (gradeClassify > 40.0f && gradeClassify <= 70.0f)
            {
                //D
                resultIndex = GotchaResultIndex(2);
            }

            else if (gradeClassify > 70.0f && gradeClassify <= 95.0f)
            {
                //C
                resultIndex = GotchaResultIndex(3);
            }
            else if (gradeClassify > 95.0f && gradeClassify < 99.0f)
            {
                //B
                resultIndex = GotchaResultIndex(4);
            }
            else
            {
                //A
                resultIndex = GotchaResultIndex(5);
            }

            //중복 제거
            if (list.Count == 0)
            {
                list.Add(resultIndex);
            }
            else
            {
                bool isNew = false;
                for (int _index = 0; _index < list.Count; _index++)
                {
                    if (list[_index] == resultIndex)
                    {
                        j--;
                        isNew = false;
                        break;
                    }
                    else
                    {
                        isNew = true;
                    }
                }
                if (isNew)
                    list.Add(resultIndex);
            }
        }

        //suffle
        ShuffleList(list);

        //스태프 리스트 보여주기
        GameData.Instance._staffMN.ViewStaffList(list);
    }

    //최고급 가챠 함수
    public void UltraGotcha()
    {
        GameData.Instance._staffMN._hireBtn.SetActive(false);
        if (GameData.Instance._staffMN._listInterviewer.Count > 0)
        {
            for (int i = 0; i < GameData.Instance._staffMN._listInterviewer.Count; i++)
            {
                Destroy(GameData.Instance._staffMN._listInterviewer[i]);
            }
            GameData.Instance._staffMN._listInterviewer.Clear();
        }

        GameData.Instance._firebaseMN.LogEvent("hireDia",string.Empty);
        GameData.Instance._uiMN.ListOrder(_staffMN._gotchaBg, 2, true);

        GameData.Instance._gm.DiaGet(_gotchaCost[2] * -1);

        GameData.Instance._uiMN.CloseAllNoticePopup();

        List<int> list = new List<int>();

        // The four server weights are totalled and the roll is taken over that total, so the rates
        // need not add up to 100.
        float serverValue = TotalServerRate();
        
        for (int j = 0; j < 4; j++)
        {
            float gradeClassify = Random.Range(0.0f, serverValue);
            int resultIndex = 61;
            // The thresholds are cumulative. With weights C 70, B 20, A 8 and S 2 the total is
            // 100; a roll of 85 is above 70 but not above 90, so grade B is drawn.
            if (gradeClassify <= _cServerRate)
            {
                resultIndex = GotchaResultIndex(3);
            }
            else if (gradeClassify > _cServerRate && gradeClassify <= _cServerRate + _bServerRate)
            {
                resultIndex = GotchaResultIndex(4);
            }
            else if (gradeClassify > _cServerRate + _bServerRate && gradeClassify < _cServerRate + _bServerRate + _aServerRate)
            {
                resultIndex = GotchaResultIndex(5);
            }
            else
            {
                resultIndex = GotchaResultIndex(6);
            }

            //중복 제거
            bool isNew = false;
            // On the first slot the list is empty, so this loop is skipped and the check below
            // adds the ID.
            for (int _index = 0; _index < list.Count; _index++)
            {
                if (list[_index] == resultIndex)
                {
                    j--;
                    isNew = false;
                    break;
                }
                else
                {
                    isNew = true;
                }
            }
            if (isNew)
                list.Add(resultIndex);

            if (list.Count == 0)
            {
                list.Add(resultIndex);
            }
        }

        //suffle
        ShuffleList(list);

        //스태프 리스트 보여주기
        GameData.Instance._staffMN.ViewStaffList(list);
    }

    //서버 데이터 토탈 계산
    public float TotalServerRate()
    {
        // All four weights come from server keys val3 to val6, parsed with the invariant culture.
        _cServerRate = float.Parse(GameData.Instance._serverDataDic["val3"], System.Globalization.CultureInfo.InvariantCulture);
        _bServerRate = float.Parse(GameData.Instance._serverDataDic["val4"], System.Globalization.CultureInfo.InvariantCulture);
        _aServerRate = float.Parse(GameData.Instance._serverDataDic["val5"], System.Globalization.CultureInfo.InvariantCulture);
        _sServerRate = float.Parse(GameData.Instance._serverDataDic["val6"], System.Globalization.CultureInfo.InvariantCulture);

        float totalValue = _cServerRate + _bServerRate + _aServerRate + _sServerRate;

        return totalValue;
    }

    //등급별 배열
    public void GetIndexEachGrade()
    {
        //loadDataTable ID값은 1부터 시작
        for (int i = 1; i < GameData.Instance._staffLoadDataDic.Count + 1; i++)
        {
            // An ID whose grade is outside 1 to 6 lands in no list and can never be drawn.
            switch (GameData.Instance._staffLoadDataDic[i].grade)
            {
                case 1:
                    _gradeE_Asc.Add(i);
                    break;
                case 2:
                    _gradeD_Asc.Add(i);
                    break;
                case 3:
                    _gradeC_Asc.Add(i);
                    break;
                case 4:
                    _gradeB_Asc.Add(i);
                    break;
                case 5:
                    _gradeA_Asc.Add(i);
                    break;
                case 6:
                    _gradeS_Asc.Add(i);
                    break;
            }
        }
    }

    //등급 별 가챠 최대값 계산
    public void InitEachGradeGotchaRate()
    {
        // Each ID range is summed into one slot. The later calls add more ranges into slots 3 to
        // 5: IDs 116–126 and 132–139 join 81–100 in slot 3, which GotchaResultIndex uses for grade
        // 4.
        _eachGradeGotchaRateValue.Add(CalculateTotalRange(1, 30));
        _eachGradeGotchaRateValue.Add(CalculateTotalRange(31, 60));
        _eachGradeGotchaRateValue.Add(CalculateTotalRange(61, 80));
        _eachGradeGotchaRateValue.Add(CalculateTotalRange(81, 100));
        _eachGradeGotchaRateValue.Add(CalculateTotalRange(101, 110));
        _eachGradeGotchaRateValue.Add(CalculateTotalRange(111, 115));
        _eachGradeGotchaRateValue[3] += CalculateTotalRange(116, 126);
        _eachGradeGotchaRateValue[4] += CalculateTotalRange(127, 130);
        _eachGradeGotchaRateValue[5] += CalculateTotalRange(131, 131);
        _eachGradeGotchaRateValue[3] += CalculateTotalRange(132, 139);
        _eachGradeGotchaRateValue[4] += CalculateTotalRange(140, 142);
        _eachGradeGotchaRateValue[5] += CalculateTotalRange(143, 143);
        // Sorting IDs by grade happens here, so this method also has to run only once.
        GetIndexEachGrade();
    }

    //등급 별 가챠 최대 범위 계산
    public int CalculateTotalRange(int minIndex, int maxIndex)
    {
        int value = 0;

        // Both bounds are inclusive.
        for (int i = minIndex; i < maxIndex + 1; i++)
        {
            // The weight is (101 − sense) cubed. Sense 91 gives 10³ = 1000 and sense 81 gives 20³
            // = 8000, so staff with lower sense are drawn far more often.
            float rate = 101 - GameData.Instance._playerData._staffDataList[i].sense;

            //값을 3제곱한 실수값이므로 int로 변경
            value += (int)Mathf.Pow(rate, 3);
        }

        return value;
    }

    //인덱스 반환
    public int GotchaResultIndex(int grade)
    {
        // grade is 1-based: 1 to 6 select E to S, and the roll range is 0 up to, but not
        // including, that grade's total.
        int totalValue = _eachGradeGotchaRateValue[grade - 1];
        // The upper bound is exclusive, so the roll stays below the grade's total weight.
        int probabilityValue = Random.Range(0, totalValue);


        //이전 확률값
        int totalProbabilityValue = 0;
        //이전 누적 확률값
        int oriProbabilityValue = 0;

        int resultIndex = 0;

        List<int> gradeArrays = new List<int>();
        switch (grade)
        {
            case 1:
                gradeArrays = _gradeE_Asc;
                break;
            case 2:
                gradeArrays = _gradeD_Asc;
                break;
            case 3:
                gradeArrays = _gradeC_Asc;
                break;
            case 4:
                gradeArrays = _gradeB_Asc;
                break;
            case 5:
                gradeArrays = _gradeA_Asc;
                break;
            case 6:
                gradeArrays = _gradeS_Asc;
                break;
        }

        // Walks the grade's IDs, building a running weight total; an ID wins when the roll falls
        // in its slice. With weights 1000 then 8000 and a total of 9000, a roll of 500 picks the
        // first ID and 4000 the second.
        for (int i = 0; i < gradeArrays.Count; i++)
        {
            float rate = 101 - GameData.Instance._playerData._staffDataList[gradeArrays[i]].sense;

            //값을 3제곱한 실수값이므로 int로 변경
            totalProbabilityValue += (int)Mathf.Pow(rate, 3);

            // A roll lands on an ID only when the stored total matches the sum of this list's
            // weights. If no slice contains the roll, or the list is empty, resultIndex stays 0.
            if (probabilityValue >= oriProbabilityValue && probabilityValue < totalProbabilityValue)
            {
                resultIndex = gradeArrays[i];
                break;
            }
            oriProbabilityValue = totalProbabilityValue;
        }

        return resultIndex;
    }

    //List 랜덤 배치
    public List<int> ShuffleList(List<int> list)
    {
        int temp = 0;
        // Swaps each position with a randomly chosen one anywhere in the list, in place; the same
        // list is also returned.
        for (int i = 0; i < list.Count; i++)
        {
            int randomIndex = Random.Range(0, list.Count);
            temp = list[i];
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }

        return list;
    }

    //스태프 뽑기 인덱스 반환
    public void GetStaff_Index(int grade)
    {
        // Draws one staff member of the given grade and grants it at once, without the cap and
        // currency checks that GotCha performs.
        int staffIndex = GotchaResultIndex(grade);
        GameData.Instance._staffMN.GetStaff(staffIndex);
    }

    //B급 스태프 지급 이벤트
    public void GetBStaff()
    {
        GameData.Instance._staffMN.GetStaff(GotchaResultIndex(4));
    }
    //A급 스태프 지급 이벤트
    public void GetAStaff()
    {
        GameData.Instance._staffMN.GetStaff(GotchaResultIndex(5));
    }
    //S급 스태프 지급 이벤트
    public void GetSStaff()
    {
        GameData.Instance._staffMN.GetStaff(GotchaResultIndex(6));
    }

    /// <summary>
    /// Returns the first S-grade ID, in ascending order, whose oneMorGotchaed flag is unset. Once
    /// every flag is set, it picks a random S-grade ID instead.
    /// </summary>
    public int NotSameStaffIndex()
    {
        List<int> undrawnStaff = new List<int>();
        for (int i = 0; i < _gradeS_Asc.Count;i++)
        {
            if (GameData.Instance._staffLoadDataDic[_gradeS_Asc[i]].grade == 6)
            {
                if (!GameData.Instance._playerData._staffDataList[_gradeS_Asc[i]].oneMorGotchaed)
                {
                    undrawnStaff.Add(_gradeS_Asc[i]);
                }
            }
        }

        int resultIndex = 1;
        if (undrawnStaff.Count > 0)
        {
            resultIndex = undrawnStaff[0];
        }
        else
        {
            int _index = Random.Range(0, _gradeS_Asc.Count);
            resultIndex = _gradeS_Asc[_index];
        }
        return resultIndex;
    }

    //업적 S급 스태프 지급 이벤트
    public void NotSameSStaff()
    {
        GameData.Instance._staffMN.GetStaff(NotSameStaffIndex());
    }
}
