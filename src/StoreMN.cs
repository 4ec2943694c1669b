/*
 * Manages the store skin shop. It loads skin definitions from a JSON text resource into
 * GameData.Instance._storeLoadDataDic, matches them with the player's saved per-skin records, and
 * applies the chosen skin to scene lists, the background gradient and the empty oven colors.
 * LoadStoreData must run first, because InitStoreData, ChangeStoreSkin, ShowStoreInfo and the
 * skill getters all look up skins by index in that dictionary. The skin index (currentStoreTheme,
 * matching a StoreObjMN type) is a key into both dictionaries and a position into the public
 * lists, so those lists must be ordered by skin. The current selection is shared through
 * GameData.Instance._storeObjMN, which StoreObjMN sets when an entry is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class StoreMN : MonoBehaviour
{
    /// <summary>
    /// One object per skin, each carrying a StoreObjMN; InitStoreData pairs list position i with
    /// saved record key i.
    /// </summary>
    public List<GameObject> _storeList = new List<GameObject>();
    public List<GameObject> _showingStoreList = new List<GameObject>();
    public List<GameObject> _showStoreTileList = new List<GameObject>();
    public List<GameObject> _patternList = new List<GameObject>();
    public List<GameObject> _ovenShowGroupList = new List<GameObject>();
    public List<GameObject> _selectOvenPosList = new List<GameObject>();
    public List<GameObject> _buildingList = new List<GameObject>();

    /// <summary>
    /// Indexed by skin index in ChangeStoreSkin, so it needs an entry for every skin.
    /// </summary>
    public List<Color> _emptyOvenColor = new List<Color>();

    /// <summary>
    /// Top and bottom gradient colors, both indexed by skin in SetBackground, so each needs an
    /// entry for every skin.
    /// </summary>
    public List<Color> _backGroundColor_Top = new List<Color>();
    public List<Color> _backGroundColor_Bottom = new List<Color>();

    /// <summary>
    /// ShowStoreInfo writes five labels by position: 0 price, 1 skill, 2 name, 3 skill description,
    /// 4 a copy of the price.
    /// </summary>
    public List<UILabel> _storeItemInfoLabel = new List<UILabel>();
    public List<Texture> _storeTexture = new List<Texture>();
    public List<int> _storeGold = new List<int>();
    /// <summary>
    /// Per-slot counts summed by TotalSlotDataCount.
    /// </summary>
    public List<int> _canUsingSlot = new List<int>();
    public List<int> _slotSkillValue = new List<int>();
    public List<string> _storeTitle = new List<string>();
    /// <summary>
    /// Chosen by the purchase state code from ShowStoreInfo: 0 affordable, 1 already owned, 2 not
    /// enough currency.
    /// </summary>
    public List<GameObject> _purchaseBtn = new List<GameObject>();
    public List<GameObject> _skillIcon = new List<GameObject>();
    /// <summary>
    /// Both purchase icon lists use position 0 for a gold cost and 1 for a diamond cost.
    /// </summary>
    public List<GameObject> _purchaseIcon = new List<GameObject>();
    public List<GameObject> _purchaseIcon_Sec = new List<GameObject>();
    public List<GameObject> _purchaseCostType = new List<GameObject>();

    /// <summary>
    /// Parsed JSON array from the last GetStoreData call, kept after its entries are copied out.
    /// </summary>
    private JsonData _jsonList;
    /// <summary>
    /// Resources path of the text asset read by LoadStoreData.
    /// </summary>
    public string fileName = "StoreData";
    public int _seasonItemCount;

    public UISprite _backGroundSprite;
    public SpriteAnim _storeAnim;
    public UIScrollView _storeScrollView;

    //스태프 버프--------------------------------
    public StaffBuffMN _staffBuffMN;
    //------------------------------------------
    void Awake()
    {
        // Registers this instance on the shared GameData singleton; StoreObjMN reaches
        // ChangeStoreSkin and ShowStoreInfo only through this reference, so it must be set before
        // any entry is clicked.
        GameData.Instance._storeMN = this;
    }

    public void SetBackground(int order)
    {
        // order is used directly as a list position, so it must be a valid index in both gradient
        // lists.
        _backGroundSprite.gradientTop = _backGroundColor_Top[order];
        _backGroundSprite.gradientBottom = _backGroundColor_Bottom[order];
    }

    //스토어 데이터 생성
    public void InitStoreData()
    {
        // Three cases: no saved records yet, a full set matching _storeList, or fewer saved
        // records than skins. The first applies skin 0; the other two apply the saved theme's
        // skin.
        if(GameData.Instance._playerData._storeDataList.Count != 0)
        {
            //스토어 데이터가 모두 있는 경우
            if (GameData.Instance._playerData._storeDataList.Count == _storeList.Count)
            {
                // Saved record i is copied onto the object at list position i, so dictionary keys
                // and list order must agree.
                for (int i = 0; i < GameData.Instance._playerData._storeDataList.Count; i++)
                {
                    StoreObjMN _storeTypeMN = _storeList[i].GetComponent<StoreObjMN>();

                    _storeTypeMN.currentBranch = GameData.Instance._playerData._storeDataList[i].currentBranch;
                    _storeTypeMN.purchasedChk = GameData.Instance._playerData._storeDataList[i].purchased;

                    // ChangeStoreSkin receives the list position i while the match is made on the
                    // object's type, so the two must coincide for the right skin to show.
                    if (GameData.Instance._playerData.currentStoreTheme == _storeTypeMN.type)
                    {
                        ChangeStoreSkin(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameData.Instance._playerData._storeDataList.Count; i++)
                {
                    StoreObjMN _storeTypeMN = _storeList[i].GetComponent<StoreObjMN>();

                    _storeTypeMN.currentBranch = GameData.Instance._playerData._storeDataList[i].currentBranch;
                    _storeTypeMN.purchasedChk = GameData.Instance._playerData._storeDataList[i].purchased;

                    if (GameData.Instance._playerData.currentStoreTheme == _storeTypeMN.type)
                    {
                        ChangeStoreSkin(i);
                    }
                }

                // Only skins past the saved count get new records, taken from each object's
                // inspector values; for example 4 saved records and 6 skins add keys 4 and 5.
                for (int i = GameData.Instance._playerData._storeDataList.Count; i < _storeList.Count; i++)
                {
                    Debug.Log("새로운 스킨 " + i);

                    StoreObjMN _storeTypeMN = _storeList[i].GetComponent<StoreObjMN>();

                    // The shared GameData.Instance._storeData serves as scratch; since StoreData
                    // is a value type, Add stores a copy, so reusing it on the next pass leaves
                    // earlier entries unchanged.
                    GameData.Instance._storeData.type = _storeTypeMN.type;
                    GameData.Instance._storeData.currentBranch = _storeTypeMN.currentBranch;
                    GameData.Instance._storeData.purchased = _storeTypeMN.purchasedChk;

                    GameData.Instance._playerData._storeDataList.Add(i, GameData.Instance._storeData);
                }
            }
        }
        else
        {
            // First run: builds the whole record dictionary from the objects' inspector values.
            GameData.Instance._playerData._storeDataList = new Dictionary<int, GameData.StoreData>();

            for(int i = 0; i < _storeList.Count; i++)
            {
                StoreObjMN _storeTypeMN = _storeList[i].GetComponent<StoreObjMN>();

                GameData.Instance._storeData.type = _storeTypeMN.type;
                GameData.Instance._storeData.currentBranch = _storeTypeMN.currentBranch;
                GameData.Instance._storeData.purchased = _storeTypeMN.purchasedChk;

                GameData.Instance._playerData._storeDataList.Add(i, GameData.Instance._storeData);
            }

            ChangeStoreSkin(0);
        }
    }

    /// <summary>
    /// type is both a key into _storeLoadDataDic and a position into the scene lists, background
    /// colors and _emptyOvenColor; the pattern and building choices come from the loaded skin data,
    /// not from type.
    /// </summary>
    public void ChangeStoreSkin(int type)
    {
        //가게 스킨
        GameData.Instance._uiMN.ListOrder(_showingStoreList, type, true);
        GameData.Instance._uiMN.ListOrder(_showStoreTileList, type, true);

        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[type];
                                GameData.Instance._uiMN.ListOrder(_patternList, _storeData.patternType, true);
                                GameData.Instance._uiMN.ListOrder(_buildingList, _storeData.buildingType, true);
        
        //배경
        SetBackground(type);

        ////빈 오븐 컬러 변환
        KitchenMN _kitchenMN = GameData.Instance._kitchenMN;
        // Every oven space must carry an EmptyOvenMN; each gets the skin's empty-oven color.
        for (int i = 0; i < _kitchenMN._ovenSpace.Count; i++)
        {
            _kitchenMN._ovenSpace[i].GetComponent<EmptyOvenMN>().OvenColorChange(_emptyOvenColor[type]);
        }
    }

    //해금 된 최대 슬롯 갯수
    public int TotalSlotDataCount(int limit = 6)
    {
        // Sums the first limit entries of _canUsingSlot; with {1,1,2,2,3,3,4} and the default 6
        // the result is 12, and a shorter list is summed in full.
        int _totalSkill = 0;
        for(int i = 0; i < _canUsingSlot.Count; i++)
        {
            if(i == limit)
            {
                break;
            }
            _totalSkill += _canUsingSlot[i];
        }

        return _totalSkill;
    }
    public int BranchToOrder(int branch, int ovenOrder)
    {
        // Plain sum; branch 2 and ovenOrder 3 give 5.
        int _order = branch + ovenOrder;
        return _order;
    }
    //스토어 정보 표시
    public void ShowStoreInfo(int type)
    {
        // Falls back to the current theme's object when nothing is selected yet. The purchase
        // state below reads this selected object, not the type argument, so callers select first,
        // as ClickStoreObj does.
        if(GameData.Instance._storeObjMN == null)
        {
            GameData.Instance._storeObjMN = _storeList[GameData.Instance._playerData.currentStoreTheme].GetComponent<StoreObjMN>();
        }

        // Skin index 0 shows a price of 0 and "-" for skill and description; other skins show the
        // gold cost when it is positive, otherwise the diamond cost.
        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[type];
        //가격
        _storeItemInfoLabel[0].text = (_storeData.index != 0 ?(_storeData.goldCost > 0 ? _storeData.goldCost : _storeData.diaCost) : 0).ToString();

        //스킬
        _storeItemInfoLabel[1].text = _storeData.index != 0 ? GameData.Instance._staffMN.SkillType(_storeData.skillType) + " +" + _storeData.skillPoint : "-";

        //이름
        _storeItemInfoLabel[2].text = Localization.Get(_storeData.nameCode);

        //설명
        _storeItemInfoLabel[3].text = _storeData.index != 0 ? GameData.Instance._staffMN.StoreSkillExplain(_storeData.skillType, _storeData.skillPoint * GameData.Instance._staffBuffMN._pointPerValue[_storeData.skillType]) : "-";

        //확정 구매 가격
        _storeItemInfoLabel[4].text = _storeItemInfoLabel[0].text;

        GameData.Instance._uiMN.ListOrder(_skillIcon, _storeData.skillType, true);
        GameData.Instance._uiMN.ListOrder(_buildingList, _storeData.buildingType, true);

        //배경
        SetBackground(type);

        ////재화로 해금 가능 상태
        int _chk = 0;

        //이미 구매한 스킨일 시
        if (GameData.Instance._storeObjMN.purchasedChk)
        {
            // Owned skins skip the balance check and leave the cost icons as they were.
            _chk = 1;
        }
        else
        {
            //골드
            if(_storeData.goldCost > 0)
            {
                if(GameData.Instance._playerData.gold >= _storeData.goldCost)
                {
                    _chk = 0;
                }
                else
                {
                    _chk = 2;
                }
                
                GameData.Instance._uiMN.ListOrder(_purchaseIcon, 0, true);
                GameData.Instance._uiMN.ListOrder(_purchaseIcon_Sec, 0, true);
            }
            //다이아
            else
            {
                // Reached whenever goldCost is not positive, so a skin with both costs at 0 is
                // compared against 0 diamonds here.
                if (GameData.Instance._playerData.diamond >= _storeData.diaCost)
                {
                    _chk = 0;
                }
                else
                {
                    _chk = 2;
                }

                GameData.Instance._uiMN.ListOrder(_purchaseIcon, 1, true);
                GameData.Instance._uiMN.ListOrder(_purchaseIcon_Sec, 1, true);
            }
        }
        
        GameData.Instance._uiMN.ListOrder(_purchaseBtn, _chk, true);

        //좌측 스토어 텍스쳐 변경
        _storeAnim._texture = _storeTexture[type];
        // The texture must be assigned before InitTexture and InitAnimation are called on it.
        _storeAnim.InitTexture();
        _storeAnim.InitAnimation(0);

        GameData.Instance._uiMN.ListOrder(_showingStoreList, type, true);
    }

    public void SelectCurrentStore()
    {
        // Selects the object whose type equals the saved theme and hides the selection marker on
        // all others.
        for(int i = 0; i < _storeList.Count; i++)
        {
            if(_storeList[i].GetComponent<StoreObjMN>().type == GameData.Instance._playerData.currentStoreTheme)
            {
                GameData.Instance._storeObjMN = _storeList[i].GetComponent<StoreObjMN>();
                // ClickStoreObj already shows the info panel; the ShowStoreInfo call at the end
                // runs it again for the same theme.
                GameData.Instance._storeObjMN.ClickStoreObj();
            }
            else
            {
                _storeList[i].GetComponent<StoreObjMN>()._select.SetActive(false);
            }
        }

        float _value = 0.2f;
        // Rounds half the theme index by formatting with N0 and parsing back, then scales it by
        // 0.2 for the horizontal drag amount; theme 4 gives 2 and a drag of 0.4.
        float _point = float.Parse((GameData.Instance._playerData.currentStoreTheme * 0.5f).ToString("N0"));
        _storeScrollView.SetDragAmount(0, _point * _value, false);

        ShowStoreInfo(GameData.Instance._playerData.currentStoreTheme);
    }

    public void StoreSkinSet()
    {
        ShowStoreInfo(GameData.Instance._playerData.currentStoreTheme);
    }

    public void PurchaseStore()
    {
        GameData.Instance._storeObjMN.PurchaseStore();
    }
    public IEnumerator LoadStoreData()
    {
        // Resources.Load gives null when the asset is absent, and the .text access below would
        // then throw.
        TextAsset _storeTextAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // Yielding an object that is not a yield instruction just resumes on the next frame.
        yield return _storeTextAsset;

        // Waits for GetStoreData to finish so that _storeLoadDataDic is filled before
        // InitStoreData looks up skins in it.
        yield return StartCoroutine(GetStoreData(_storeTextAsset.text));
        InitStoreData();
    }
    IEnumerator GetStoreData(string jsonString)
    {
        // Expects a JSON array of objects. Each numeric field is turned into a string and
        // converted, so both numbers and numeric strings are accepted, and non-numeric text
        // throws.
        _jsonList = JsonMapper.ToObject(jsonString);

        for(int i = 0; i < _jsonList.Count; i++)
        {
            GameData.Instance._storeLoadData.index = System.Convert.ToInt32(_jsonList[i]["index"].ToString());
            GameData.Instance._storeLoadData.nameCode = (string)_jsonList[i]["nameCode"];
            GameData.Instance._storeLoadData.goldCost = System.Convert.ToInt32(_jsonList[i]["goldCost"].ToString());
            GameData.Instance._storeLoadData.diaCost = System.Convert.ToInt32(_jsonList[i]["diaCost"].ToString());
            GameData.Instance._storeLoadData.skillType = System.Convert.ToInt32(_jsonList[i]["skillType"].ToString());
            GameData.Instance._storeLoadData.skillPoint = System.Convert.ToInt32(_jsonList[i]["skillPoint"].ToString());
            GameData.Instance._storeLoadData.patternType = System.Convert.ToInt32(_jsonList[i]["patternType"].ToString());
            GameData.Instance._storeLoadData.buildingType = System.Convert.ToInt32(_jsonList[i]["buildingType"].ToString());

            // Entries are keyed by their index field; a repeated index keeps the first entry, and
            // loading again adds nothing new.
            if (!GameData.Instance._storeLoadDataDic.ContainsKey(GameData.Instance._storeLoadData.index))
            {
                GameData.Instance._storeLoadDataDic.Add(GameData.Instance._storeLoadData.index, GameData.Instance._storeLoadData);
            }
        }
        yield return null;
    }

    //스킬 종류별 가게 스킨 스킬 적용
    //스킬 1 -> 배달 비용 증가
    public float StoreSkin_Skill1()
    {
        // Multiplier of 1 unless the current skin's skill type is 1, then 1 plus points times the
        // per-point value; 2 points at 0.05 each give 1.1.
        float _amount = 1.0f;
        int _type = GameData.Instance._playerData.currentStoreTheme;

        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[_type];

        if (_storeData.skillType == 1)
        {
            _amount = 1.0f + (_storeData.skillPoint * _staffBuffMN._pointPerValue[_storeData.skillType]);
        }
        return _amount;
    }
    //스킬 2 -> 배달 쿨타임 감소
    public float StoreSkin_Skill2()
    {
        // Subtracts instead of adding, so 2 points at 0.05 each give 0.9.
        float _amount = 1.0f;
        int _type = GameData.Instance._playerData.currentStoreTheme;

        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[_type];

        if (_storeData.skillType == 2)
        {
            _amount = 1.0f - (_storeData.skillPoint * _staffBuffMN._pointPerValue[_storeData.skillType]);
        }
        return _amount;
    }
    //스킬 0 -> 오븐 제조시간 감소
    public float StoreSkin_Skill0()
    {
        // Same subtractive multiplier, applied for skill type 0.
        float _amount = 1.0f;
        int _type = GameData.Instance._playerData.currentStoreTheme;

        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[_type];

        if (_storeData.skillType == 0)
        {
            _amount = 1.0f - (_storeData.skillPoint * _staffBuffMN._pointPerValue[_storeData.skillType]);
        }
        return _amount;
    }
    //스킬 3 -> 주방 슬롯 갯수 추가
    public int StoreSkin_Skill3()
    {
        // Extra slots, 0 unless the skill type is 3; the cast drops any fraction, so a product of
        // 1.5 yields 1.
        int _amount = 0;
        int _type = GameData.Instance._playerData.currentStoreTheme;

        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[_type];

        if (_storeData.skillType == 3)
        {
            _amount = (int)(_storeData.skillPoint * _staffBuffMN._pointPerValue[_storeData.skillType]);
        }
        return _amount;
    }

    public void AutoStoreSkinPurchase(int index)
    {
        // index is a position in _storeList; that object then makes itself the current theme and
        // records itself as purchased.
        StoreObjMN _storeScript = _storeList[index].GetComponent<StoreObjMN>();
        _storeScript.AutoStoreSkinPurchaseDone();
    }

    public float StoreEffect()
    {
        float _effect = 0;
        switch (GameData.Instance._playerData.currentStoreTheme)
        {
            //봉일천
            case 0:
                break;
            //우동
            case 1:
                
                break;
            //초시계
            case 2:
                break;
            //브레드
            case 3:
                
                break;
            //단쿡
            case 4:
                break;
            //디저트 오아시스
            case 5:
                break;
        }

        return _effect;
    }
}
