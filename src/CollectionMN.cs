/*
 * Loads the fish table from a JSON text asset in Resources into the shared GameData fish
 * dictionary. It merges that table with the player's saved per-fish progress. It also runs paid
 * random fish draws and diamond direct purchases that raise saved fish levels. LoadFishData is the
 * entry coroutine: it parses the table, adds missing save entries when the save and table counts
 * differ, resets the scroll view, refreshes the recipe items and leaves fish-select mode. The
 * parsing, draw and save loops look up both dictionaries by keys 1 to Count. Fish-select mode
 * switches a selector object and _fishStoreMode, and MecroFishDone applies the chosen fish to the
 * label, the sprite and a notice popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

//도감관리

public class CollectionMN : MonoBehaviour {
    /// <summary>
    /// Path handed to Resources.Load; if no TextAsset exists there, Resources.Load returns null and
    /// reading fishTable.text in LoadFishData throws.
    /// </summary>
    public string fileName;
    /// <summary>
    /// Sum of every fish's getRate, rounded to two decimals after loading; the draw picks a number
    /// in [0, totalGetRate). Each load sums it afresh.
    /// </summary>
    public float totalGetRate;
    /// <summary>
    /// Parsed root of the table, read as an array of fish records by position and Count.
    /// </summary>
    private JsonData _jsonList;

    public UIScrollView _scroll; //왼쪽에서 오른쪽으로 휙휙 넘어가게 하는 애들 
    public UIPanel _panel;
    public UIGrid _grid; //full과 half 판단.

    /// <summary>
    /// purchase is the state EndMecroFishMode restores; mecroFishSelect is set only by
    /// StartMecroFishMode.
    /// </summary>
    public enum FishStoreMode {
        purchase = 0, mecroFishSelect = 1
    };
    public GameObject _nowSelectMecroMode;
    public UILabel _mecroFishType;
    public SpriteAnim _spriteAnim;
    public FishStoreMode _fishStoreMode;

    public List<RecepiObj> _recipeObj = new List<RecepiObj>();                      // 도감에 있는 각각의 아이템 정보
    public List<Texture> _recipeTexture = new List<Texture>();                      // 조리법 아이콘
    public List<Texture> _fishTexture = new List<Texture>();                            // 어종 아이콘

    private int searchType;
    public bool canBuy;
    public int needForSearchFishGold;
    private int selectFish;
    /// <summary>
    /// Table indexes in file order, cleared and rebuilt on every GetFishData, with one entry per
    /// JSON record.
    /// </summary>
    public List<int> _fishIndexList = new List<int>();

    /// <summary>
    /// Registering here lets other code, and MecroFishDone itself, reach this component through
    /// GameData.Instance._collectionMN.
    /// </summary>
    void Awake() {
        GameData.Instance._collectionMN = this;
    }


    /// <summary>
    /// Must be started with StartCoroutine; GetFishData has to finish first because SetSaveFishData
    /// reads the dictionary it fills.
    /// </summary>
    public IEnumerator LoadFishData() {
        TextAsset fishTable = (TextAsset)Resources.Load(fileName, typeof(TextAsset));

        yield return fishTable;
        yield return StartCoroutine(GetFishData(fishTable.text));

        // Save entries are created only when the counts differ, for example a table of 10 fish
        // against a save of 8 adds the 2 missing keys; equal counts add nothing.
        if (GameData.Instance._playerData._fishDataList.Count != GameData.Instance._fishLoadDataList.Count)
            yield return StartCoroutine(SetSaveFishData());

        // Zeroing both the scroll transform and the panel clip offset returns the list to its
        // start before the items are refreshed.
        _scroll.transform.localPosition = new Vector3(0, 0, 0);
        _panel.clipOffset = new Vector2(0, 0);
        ApplyFishData();
        EndMecroFishMode();
    }

    /// <summary>
    /// Copies each JSON record into the shared GameData._fishLoadData and adds it under its index.
    /// A duplicate index keeps the first record but is still added to _fishIndexList and still
    /// counted in totalGetRate.
    /// </summary>
    private IEnumerator GetFishData(string jsonString) {

        _jsonList = JsonMapper.ToObject(jsonString);
        // JsonData를 이용하여 Json 파싱
        _fishIndexList.Clear();
        totalGetRate = 0;
        for (int i = 0; i < _jsonList.Count; i++) {
            // Each field is read through ToString and then converted, so a value stored as a JSON
            // number or as a numeric string goes through the same parse.
            GameData.Instance._fishLoadData.index = System.Convert.ToInt32(_jsonList[i]["index"].ToString());
            GameData.Instance._fishLoadData.name = (string)_jsonList[i]["name"];
            GameData.Instance._fishLoadData.nameCode = (string)_jsonList[i]["nameCode"];
            GameData.Instance._fishLoadData.explain = (string)_jsonList[i]["explain"];
            GameData.Instance._fishLoadData.explainCode = (string)_jsonList[i]["explainCode"];
            GameData.Instance._fishLoadData.level = System.Convert.ToInt32(_jsonList[i]["level"].ToString());
            GameData.Instance._fishLoadData.getRate = float.Parse(_jsonList[i]["getRate"].ToString());
            GameData.Instance._fishLoadData.diaCost = System.Convert.ToInt32(_jsonList[i]["diaCost"].ToString());
            GameData.Instance._fishLoadData.goldCost = System.Convert.ToInt32(_jsonList[i]["goldCost"].ToString());
            GameData.Instance._fishLoadData.tasteExp = float.Parse(_jsonList[i]["tasteExp"].ToString());
            GameData.Instance._fishLoadData.microdust = float.Parse(_jsonList[i]["microdust"].ToString());
            GameData.Instance._fishLoadData.microdustDC = float.Parse(_jsonList[i]["microdustDC"].ToString());
            GameData.Instance._fishLoadData.fameExpUp = float.Parse(_jsonList[i]["fameExpUp"].ToString());
            GameData.Instance._fishLoadData.goldAdd = float.Parse(_jsonList[i]["goldAdd"].ToString());
            GameData.Instance._fishLoadData.expRate = float.Parse(_jsonList[i]["expRate"].ToString());
            // Example: getRates of 50, 30 and 20 give a totalGetRate of 100.
            totalGetRate += GameData.Instance._fishLoadData.getRate;
            if (!GameData.Instance._fishLoadDataList.ContainsKey(GameData.Instance._fishLoadData.index)) {
                GameData.Instance._fishLoadDataList.Add(GameData.Instance._fishLoadData.index, GameData.Instance._fishLoadData);
            }
            _fishIndexList.Add(GameData.Instance._fishLoadData.index);
        }

        // Walks saved keys 1 to Count and looks up the same key in the loaded table; a key absent
        // from either dictionary throws KeyNotFoundException.
        for (int i = 1; i < GameData.Instance._playerData._fishDataList.Count + 1; i++) {//디비 저장된 것 불러오기
            GameData.FishSaveData fishSaveData = GameData.Instance._playerData._fishDataList[i];
            GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[i];


            // The table's microdust always wins over the saved value.
            if (fishSaveData.microdust != fishLoadData.microdust) {//도감 미세조절로 변경있을시 바로 적용
                fishSaveData.microdust = fishLoadData.microdust; 
                GameData.Instance._playerData._fishDataList[i] = fishSaveData;
            }


            // tasteExp is rebuilt from the table on every load instead of kept from the save: base
            // 10, expRate 2 and level 3 give 16.
            fishSaveData.tasteExp = fishLoadData.tasteExp + (fishLoadData.expRate * fishSaveData.level);
            GameData.Instance._playerData._fishDataList[i] = fishSaveData;
        }
        // Rounds through the "N2" string format, so a sum of 99.999 becomes "100.00" and then 100.
        string floatToStr = totalGetRate.ToString("N2");
        totalGetRate = float.Parse(floatToStr);
        yield return null;
    }
    /// <summary>
    /// Adds a save entry, initialised from the table, for each table key 1 to Count that the save
    /// lacks; entries already saved are left unchanged.
    /// </summary>
    private IEnumerator SetSaveFishData() {
        for (int i = 1; i < GameData.Instance._fishLoadDataList.Count + 1; i++) {
            GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[i];            

            GameData.FishSaveData fishSaveData = new GameData.FishSaveData();
            int index = fishLoadData.index;
            if (!GameData.Instance._playerData._fishDataList.ContainsKey(index)) { //처음엔 비어있음.
                fishSaveData.index = index;
                fishSaveData.level = fishLoadData.level;
                fishSaveData.tasteExp = fishLoadData.tasteExp;
                fishSaveData.microdust = fishLoadData.microdust;

                GameData.Instance._playerData._fishDataList.Add(index, fishSaveData);
            }

        }
        yield return null;
    }


    /// <summary>
    /// Refreshes every recipe item; the sprite texture changes only when an empty-oven manager is
    /// registered.
    /// </summary>
    public void ApplyFishData() {
        for (int i = 0; i < _recipeObj.Count; i++) {
            _recipeObj[i].SettingRecipe();
        }

        if (GameData.Instance._emptyOvenMN != null) {
            int mecroFishType = GameData.Instance._emptyOvenMN.currentMecroFishType;
            // currentMecroFishType is 1-based while _recipeTexture is 0-based, so type 1 uses
            // element 0.
            _spriteAnim._texture = _recipeTexture[mecroFishType - 1];
            _spriteAnim.InitTexture();
        }
    }

    /// <summary>
    /// Cost is the saved base scaled by the research discount and truncated by the int cast: a base
    /// of 1000 with a factor of 0.9 gives 900.
    /// </summary>
    public void SearchFish_Gold() {
        needForSearchFishGold = (int)(GameData.Instance._playerData.needForSearchFishGold * GameData.Instance._researchCenterMN.CoinCostDecrease());
        searchType = 0;
        SearchFish();
    }

    /// <summary>
    /// A diamond draw checks for at least one diamond and deducts exactly one.
    /// </summary>
    public void SearchFish_Dia() {
        searchType = 1;
        SearchFish();
    }

    /// <summary>
    /// Reads the searchType set by the two entry methods above; canBuy starts false, so a failed
    /// payment skips the draw.
    /// </summary>
    public void SearchFish() {
        canBuy = false;
        switch (searchType) {
            case 0:
                needForSearchFishGold = (int)(GameData.Instance._playerData.needForSearchFishGold * GameData.Instance._researchCenterMN.CoinCostDecrease());
                if (GameData.Instance._playerData.gold >= needForSearchFishGold) {
                    canBuy = true;
                    GameData.Instance._firebaseMN.LogEvent("findWithGold","");
                    GameData.Instance._gm.GoldGet(needForSearchFishGold * -1);
                    // The base gold cost rises by 100 after each paid gold draw, so with a factor
                    // of 0.9 the next draw costs 1100 × 0.9 = 990.
                    GameData.Instance._playerData.needForSearchFishGold += 100;
                }
                else {
                    string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
                    GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, null, "", 1);
                    canBuy = false;
                }
                break;
            case 1:
                if (GameData.Instance._playerData.diamond > 0) {
                    GameData.Instance._firebaseMN.LogEvent("findWithDia", "");
                    canBuy = true;
                    GameData.Instance._gm.DiaGet(-1);
                }
                else {
                    string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_LACK"));
                    GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, null, "", 1);
                    canBuy = false;
                }
                break;
        }

        if (canBuy) {
            GameData.Instance._playerData.searchFishCount++;
            // Weighted draw walking keys from highest to lowest, with rates 50, 30 and 20 for keys
            // 1 to 3 and a total of 100. The thresholds become 80, 50 and 0, so a roll of 85 picks
            // key 3, a roll of 60 picks key 2 and a roll of 10 picks key 1.
            float randomValue = Random.Range(0f, totalGetRate);
            float nextValue = 0;
            int result = 1;
            // Key 1 is the result and the entry to update if the loop reaches no threshold.
            GameData.FishSaveData fishSaveData = GameData.Instance._playerData._fishDataList[1];
            GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[1];

            for (int i = GameData.Instance._fishLoadDataList.Count; i > 0; i--) {
                fishLoadData = GameData.Instance._fishLoadDataList[i];
                nextValue += fishLoadData.getRate;
                if (randomValue >= totalGetRate - nextValue) {
                    fishSaveData = GameData.Instance._playerData._fishDataList[i];
                    result = fishSaveData.index;
                    break;
                }
            }

            // fishLoadData is the last record the loop read, which is the matched fish when the
            // loop breaks; a draw adds one level plus that fish's expRate and resyncs microdust.
            fishSaveData.level++;
            fishSaveData.tasteExp += fishLoadData.expRate;
            fishSaveData.microdust = fishLoadData.microdust;

            // Written back under result before SaveData, so the saved data holds the new level.
            GameData.Instance._playerData._fishDataList[result] = fishSaveData;
            GameData.Instance.SaveData();
            // Labels 50 and 51 get the current diamond cost and the discounted gold cost, which
            // already includes the +100 increase.
            GameData.Instance._uiMN._labelList[50].text = GameData.Instance._playerData.needForSearchFishDia.ToString();
            GameData.Instance._uiMN._labelList[51].text = ((int)(GameData.Instance._playerData.needForSearchFishGold * GameData.Instance._researchCenterMN.CoinCostDecrease())).ToString();
            ApplyFishData();
            GameData.Instance._uiMN.ShowSearchFishResult(result);
            GameData.Instance._uiMN.CloseAllNoticePopup();
        }

    }

    /// <summary>
    /// The chosen type is kept in selectFish because the confirm popup gets only this object and
    /// the name DirectPurchaseNewFishDone to call back.
    /// </summary>
    public void DirectPurchaseNewFish(int type) {
        selectFish = type;
        GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[type];
        string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FISH_DIRECT_GET"), Localization.Get(fishLoadData.nameCode), fishLoadData.diaCost.ToString());
        GameData.Instance._uiMN.NoticePopupOpen(1, noticeText, gameObject, "DirectPurchaseNewFishDone");
    }

    public void DirectPurchaseNewFishDone() {
        GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[selectFish];
        // Diamonds are checked when the player confirms, not when the popup opens.
        if (GameData.Instance._playerData.diamond >= fishLoadData.diaCost) {
            GameData.FishSaveData fishSaveData = GameData.Instance._playerData._fishDataList[selectFish];
            // Direct purchase sets level to 1; it does not add a level. tasteExp rises by expRate
            // as on a draw.
            fishSaveData.level = 1;
            fishSaveData.tasteExp += fishLoadData.expRate;
            GameData.Instance._gm.DiaGet(fishLoadData.diaCost * -1);
            GameData.Instance._playerData._fishDataList[selectFish] = fishSaveData;
            GameData.Instance.SaveData();
            GameData.Instance._uiMN.CloseAllNoticePopup();
            GameData.Instance._uiMN.ShowSearchFishResult(fishSaveData.index);
            ApplyFishData();
        }
        else { //금액 모자람
            string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, null, "", 1);
        }
    }

    /// <summary>
    /// Turns the grilled-state display off while the selector is shown.
    /// </summary>
    public void StartMecroFishMode() {
        GameData.Instance._uiMN.ChkNowGrilledState(false);
        _nowSelectMecroMode.SetActive(true);
        _fishStoreMode = FishStoreMode.mecroFishSelect;
    }

    /// <summary>
    /// Sets the label from the type argument, but the sprite texture uses the empty-oven manager's
    /// currentMecroFishType.
    /// </summary>
    public void MecroFishDone(int type) {
        GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[type];
        _mecroFishType.text = Localization.Get(fishLoadData.nameCode);
        GameData.Instance._collectionMN.EndMecroFishMode();
        // _btnOrder plus one makes the oven number in the message start at 1 when _btnOrder is 0.
        int mecroOrder = GameData.Instance._emptyOvenMN._btnOrder + 1;
        string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FISH_MECRO_CHANGE"), mecroOrder.ToString(), Localization.Get(fishLoadData.nameCode));
        GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, gameObject, "EndChangeFishMode");
        _spriteAnim._texture = _recipeTexture[GameData.Instance._emptyOvenMN.currentMecroFishType - 1]; //인덱스 보정
        _spriteAnim.InitTexture();
        // The grilled-state display comes back on only when the oven is not in the normal state.
        if (GameData.Instance._emptyOvenMN._ovenItem._ovenState != OvenItmeMN.OvenState.normal)
            GameData.Instance._uiMN.ChkNowGrilledState(true);
        else
            GameData.Instance._uiMN.ChkNowGrilledState(false);
    }

    public void EndMecroFishMode() {
        _nowSelectMecroMode.SetActive(false);
        _fishStoreMode = FishStoreMode.purchase;
    }


    /// <summary>
    /// Callback for the fish-change popup; it closes the notices and replays the sprite's scale
    /// tween from its start.
    /// </summary>
    public void EndChangeFishMode() {
        GameData.Instance._uiMN.CloseAllNoticePopup();
        TweenScale ts = _spriteAnim.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.enabled = true;
    }

}
