/*
 * Manages the kitchen's oven slots and the stack of grilled fish. It registers itself on
 * GameData.Instance and rebuilds oven slots from the saved _ovenSpaceDataDic, or writes six
 * default slots when none is saved. It also reloads saved grilled fish by instantiating prefabs
 * into _grilledFishStack. The purchase panel keeps the chosen oven type in currentSelectOvenItem
 * and shows its stats, and a purchase opens a confirmation popup for the slot picked in
 * GameData.Instance._emptyOvenMN. Other members forward item actions to that slot, empty every
 * oven and hand out pooled Fish objects in turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KitchenMN : MonoBehaviour
{
	/// <summary>
	/// Oven type chosen in the purchase panel: 0 to 2 are ovens and 3 is the air cleaner, used as
	/// the index into _cost, _title and the stat lists.
	/// </summary>
	public int currentSelectOvenItem;
	public List<GameObject> _ovenSpace = new List<GameObject>();
	public List<GameObject> _nullSpace = new List<GameObject>();
	public List<GameObject> _selectOvenPos = new List<GameObject>();
	public List<GameObject> _selectOvenPosList = new List<GameObject>();
	public List<Fish> _grilledFishStack = new List<Fish>();
	public Transform _grilledFishparent;
	
	public List<GameObject> _grilledFishPrefab = new List<GameObject>();
	public UIGrid _recipeGrid;
	public UIScrollView _recipeScroll;
	public List<UIGrid> _grilledFishShow = new List<UIGrid>();

	public List<GameObject> _selectIcon = new List<GameObject>();
	public List<GameObject> _ovenIcon = new List<GameObject>();


	public List<UILabel> _ovenInfoLabel = new List<UILabel>(); 
	
	public List<GameObject> _btnGroup = new List<GameObject>();

	public List<float> _tempRareTimer = new List<float>();
	public List<float> _rareTimer = new List<float>();
	public List<float> _mediumTimer = new List<float>();
	public List<float> _welldoneTimer = new List<float>();

	/// <summary>
	/// _taste, _timer and _microDust are read only for types 0 to 2, while _cost and _title also
	/// need an entry for type 3.
	/// </summary>
	public List<int> _taste = new List<int>();
	public List<int> _timer = new List<int>();
	public List<int> _microDust = new List<int>();
	public List<float> _tasteRate = new List<float>();
	public List<float> _microDustRate = new List<float>();
	public List<float> _microDustDecreaseRate = new List<float>();
	public List<int> _cost = new List<int>();
	
	public List<string> _title = new List<string>();


	public List<int> _ovenPurchaseCost_Gold = new List<int>();
	public List<int> _ovenPurchaseCost_Dia = new List<int>();

	public List<Fish> _fishObjectPool = new List<Fish>();
	public List<Texture> _fishRareTexture = new List<Texture>();
	public List<Texture> _fishMediumTexture = new List<Texture>();
	public List<Texture> _fishWellDoneTexture = new List<Texture>();

	public Transform _fishReadyPos;

	private int buyItemGold;
	
	/// <summary>
	/// Index of the next pool entry that FishPool hands out.
	/// </summary>
	public int nowFish;


	/// <summary>
	/// Registers this instance on GameData.Instance so other components reach it through there once
	/// Awake has run.
	/// </summary>
	void Awake()
	{
		GameData.Instance._kitchenMN = this;
	}

	/// <summary>
	/// Forwards to the slot manager held in GameData.Instance._emptyOvenMN; UpgradeItem works the
	/// same way.
	/// </summary>
	public void DeleteItem()
	{
		GameData.Instance._emptyOvenMN.DeleteItem();
	}
	
	/// <summary>
	/// Halves every _rareTimer entry when direction is true and doubles it when false, leaving the
	/// medium and well-done timers untouched. Calls compound: 10 becomes 5, then 2.5 on a second
	/// true call, and a false call then gives 5.
	/// </summary>
	public void AllOvenGrilledSpeedChange(bool direction)
	{
		for(int i=0;i<_rareTimer.Count;i++)
		{
			if(direction)
				_rareTimer[i] = _rareTimer[i]*0.5f;

			else
				_rareTimer[i] = _rareTimer[i]*2;

		}
	}

	/// <summary>
	/// Clears every oven and the grilled-fish stack. With direction false, each oven that is not an
	/// air cleaner and not idle pays the fame-level sell price. For example, 3 such ovens at 50
	/// give 150 gold.
	/// </summary>
	public void AllOvenEmpty(bool direction = true)
	{
		int outcomeCount = 0;
		int goldGet = 0;
		for(int i=0; i<_ovenSpace.Count; i++)
		{
			// Each oven's state is checked before its ResetOvenItem call, and every oven is reset
			// whatever its state.
			OvenItmeMN oven = _ovenSpace[i].GetComponent<EmptyOvenMN>()._ovenItem;
			
			if(oven._ovenState != OvenItmeMN.OvenState.airClear
			&& oven._ovenState != OvenItmeMN.OvenState.normal) 
			{
				outcomeCount+=1;
			}
			

			oven._staffObjMN.EffectInit();
			oven.ResetOvenItem(false);
		}
		
		_grilledFishStack.Clear();

		
		if(!direction)
		{
			GameData.FameData fameData = GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel];
			int sellPrice = (int)fameData.sellPrice;
			
			for(int i=0;i<outcomeCount;i++)
			{
				goldGet+=sellPrice;
			}
			
			Debug.Log("판매 골드 " + goldGet);
			GameData.Instance._gm.GoldGet(goldGet, true);

		}

	}

	public void UpgradeItem()
	{
		GameData.Instance._emptyOvenMN.UpgradeItem();
	}

	#region OvenPurchase

	public void SelectInfoApply(int type)
	{
		// {0:n0} groups thousands, so 12500 shows as 12,500 in an English culture.
		_ovenInfoLabel[0].text = string.Format("{0:n0}", _cost[type]);
		// Types 0 to 2 are ovens with taste, time and dust stats; type 3 shows dashes and its dust
		// decrease rate with the UI_TITLE_23 unit.
		if(type < 3)
		{
			_ovenInfoLabel[1].text = _taste[type].ToString();
			_ovenInfoLabel[2].text = _timer[type].ToString();
			_ovenInfoLabel[3].text = _microDust[type] + "%";
		}
		else
		{
			_ovenInfoLabel[1].text = "-";
			_ovenInfoLabel[2].text = "-";
			_ovenInfoLabel[3].text = _microDustDecreaseRate[0] + "/" + Localization.Get("UI_TITLE_23");
		}
		_ovenInfoLabel[4].text = Localization.Get(_title[type]);
		
		GameData.Instance._uiMN.ListOrder(_selectIcon, type);
		GameData.Instance._uiMN.ListOrder(_ovenIcon, type);


		// Passes 0 to ListOrder for _btnGroup when gold covers the cost and 1 otherwise; an exact
		// match counts as enough.
		if(GameData.Instance._playerData.gold >= _cost[type])
		{
			GameData.Instance._uiMN.ListOrder(_btnGroup, 0);
		}
		else
		{
			GameData.Instance._uiMN.ListOrder(_btnGroup, 1);
		}
		
	}

	public void Select_1()
	{
		currentSelectOvenItem = 0;
        SelectInfoApply(currentSelectOvenItem);
	}
	public void Select_2()
	{
		currentSelectOvenItem = 1;
        SelectInfoApply(currentSelectOvenItem);

	}
	public void Select_3()
	{
		currentSelectOvenItem = 2; 
        SelectInfoApply(currentSelectOvenItem);
	}
	public void Select_4()
	{
		currentSelectOvenItem = 3; 
        SelectInfoApply(currentSelectOvenItem);
	}
	/// <summary>
	/// Buying works only when the selected slot's _typeOven is 0; any other value opens the
	/// OVEN_INSTALL_ERR0 notice. Each case only opens a confirmation popup and changes no data
	/// here.
	/// </summary>
	public void PurchaseOven()
	{
		if(GameData.Instance._emptyOvenMN._typeOven == 0)
		{
			switch (currentSelectOvenItem)
			{
				case 0:
					AddNewOven();
				break;
				
				case 1:
					AddNewOven2();
				break;

				case 2:
					AddNewOven3();
				break;

				case 3:
					AddNewAirClear();
				break;

			}
		}
		else
		{
			string ment = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_INSTALL_ERR0"));

			GameData.Instance._uiMN.NoticePopupOpen(0, ment);
		}
	}
	/// <summary>
	/// The message shows the slot number as _btnOrder + 1, so slot 0 reads as 1. The other three
	/// Add methods differ only in the title index and the tag string passed to the popup.
	/// </summary>
	public void AddNewOven()
	{
		int currentOrder = GameData.Instance._emptyOvenMN._btnOrder;

		
		string ment = GameData.Instance._localizationBuilder.SentenceBuild(
			Localization.Get("OVEN_PURCHASE"), (GameData.Instance._emptyOvenMN._btnOrder+1).ToString(), Localization.Get(_title[0]));
		

		GameData.Instance._uiMN.NoticePopupOpen(1, ment, _ovenSpace[currentOrder], "NewOven", 0);
		

	}
	public void AddNewOven2()
	{
		int currentOrder = GameData.Instance._emptyOvenMN._btnOrder;

		string ment = GameData.Instance._localizationBuilder.SentenceBuild(
			Localization.Get("OVEN_PURCHASE"), (GameData.Instance._emptyOvenMN._btnOrder+1).ToString(), Localization.Get(_title[1]));

		GameData.Instance._uiMN.NoticePopupOpen(1, ment, _ovenSpace[currentOrder], "NewOven_1", 0);
		

	}
	public void AddNewOven3()
	{
		int currentOrder = GameData.Instance._emptyOvenMN._btnOrder;

		string ment = GameData.Instance._localizationBuilder.SentenceBuild(
			Localization.Get("OVEN_PURCHASE"), (GameData.Instance._emptyOvenMN._btnOrder+1).ToString(), Localization.Get(_title[2]));

		GameData.Instance._uiMN.NoticePopupOpen(1, ment, _ovenSpace[currentOrder],  "NewOven_2", 0);
		

	}
	public void AddNewAirClear()
	{
		int currentOrder = GameData.Instance._emptyOvenMN._btnOrder;

		string ment = GameData.Instance._localizationBuilder.SentenceBuild(
			Localization.Get("OVEN_PURCHASE"), (GameData.Instance._emptyOvenMN._btnOrder+1).ToString(), Localization.Get(_title[3]));
		

		GameData.Instance._uiMN.NoticePopupOpen(1, ment, _ovenSpace[currentOrder], "NewAirClear", 0);
		
	}

	#endregion


	/// <summary>
	/// With saved data, slot i reads entry i, so the dictionary needs keys 0 to _ovenSpace.Count -
	/// 1. InitSpace runs only after the slot's fields are set.
	/// </summary>
	public void InitKitchenData()
	{
		if(GameData.Instance._playerData._ovenSpaceDataDic ==null)
		{
			GameData.Instance._playerData._ovenSpaceDataDic = new Dictionary<int, GameData.OvenSpaceData>();
		}
		
		if(GameData.Instance._playerData._ovenSpaceDataDic.Count != 0)
		{
			for(int i=0;i<_ovenSpace.Count;i++)
			{
				EmptyOvenMN emptyOven = _ovenSpace[i].GetComponent<EmptyOvenMN>();
				
				emptyOven._btnOrder = GameData.Instance._playerData._ovenSpaceDataDic[i].order;
				emptyOven._typeOven = GameData.Instance._playerData._ovenSpaceDataDic[i].type;
				emptyOven._purchased = GameData.Instance._playerData._ovenSpaceDataDic[i].purchased;
				emptyOven._ovenSpaceData = GameData.Instance._playerData._ovenSpaceDataDic[i];
				// A saved level of 0 means unset, so it becomes 1.
				emptyOven._ovenLevel = (GameData.Instance._playerData._ovenSpaceDataDic[i].level == 0)?1:GameData.Instance._playerData._ovenSpaceDataDic[i].level;

				// A saved fish type of 0 is also read as 1, the value new slots get.
				emptyOven.currentMecroFishType = (GameData.Instance._playerData._ovenSpaceDataDic[i].currentMecroFishType == 0)?1:GameData.Instance._playerData._ovenSpaceDataDic[i].currentMecroFishType;
				
				emptyOven.InitSpace();
				_selectOvenPosList[i].GetComponent<OvenSelectPos>().currentPosition = i;

			}
		}
		else
		{
			// With no save, six slots are made: slot 0 has type 1 and slots 1 to 5 type 0, and
			// only slots 0 and 1 start purchased. _ovenSpace and _selectOvenPosList need at least
			// six entries.
			for(int i=0;i<6;i++)
			{
				switch(i)
				{
					case 0:
						GameData.Instance._ovenSpaceData.type = 1;
						GameData.Instance._ovenSpaceData.purchased = true;
					break;
					
					case 1:
						GameData.Instance._ovenSpaceData.type = 0;
						GameData.Instance._ovenSpaceData.purchased = true;
					break;

					default:
						GameData.Instance._ovenSpaceData.type = 0;
						GameData.Instance._ovenSpaceData.purchased = false;
					break;
				}

				// Only type, purchased and order are written to the shared _ovenSpaceData; its
				// other fields keep the values it already held and go into every entry.
				GameData.Instance._ovenSpaceData.order = i;
				
				// _ovenSpaceData is a struct, so each entry is a copy of the values written for it.
				GameData.Instance._playerData._ovenSpaceDataDic.Add(i,GameData.Instance._ovenSpaceData);
				
				EmptyOvenMN emptyOven = _ovenSpace[i].GetComponent<EmptyOvenMN>();
				emptyOven._btnOrder = GameData.Instance._playerData._ovenSpaceDataDic[i].order;
				emptyOven._typeOven = GameData.Instance._playerData._ovenSpaceDataDic[i].type;
				emptyOven._purchased = GameData.Instance._playerData._ovenSpaceDataDic[i].purchased;

				emptyOven.currentMecroFishType = 1;
				
				emptyOven.InitSpace();

				_selectOvenPosList[i].GetComponent<OvenSelectPos>().currentPosition = i;

			}
		}
	}

	#region FishObjectPool

	/// <summary>
	/// Returns entry nowFish and advances it, wrapping to 0 at the end: with three fish, calls
	/// return 0, 1, 2, 0. An object is handed out again after Count more calls, whatever it is
	/// doing.
	/// </summary>
	public GameObject FishPool()
	{
		GameObject go = _fishObjectPool[nowFish].gameObject;
		
		nowFish+=1;

		if(nowFish == _fishObjectPool.Count)
		{
			nowFish=0;
		}
		
		return go;
	}
	#endregion


	public void InitScroll()
	{
	}

	#region 생선 데이터 저장/불러오기

	/// <summary>
	/// All the work runs before the single yield. Entry i is read for i from 0 to Count - 1, so
	/// saved keys must run from 0 without gaps. Each fish is built at the origin, scaled to 0.0015
	/// and stacked with isInit true, so loading does not save again for every fish.
	/// </summary>
	public IEnumerator InitGrilledFish()
	{
		if(GameData.Instance._playerData._grilledFishData ==null)
		{
			GameData.Instance._playerData._grilledFishData = new Dictionary<int, GameData.GrilledFishData>();
		}

		if(GameData.Instance._playerData._grilledFishData.Count !=0)
		{
			for(int i=0;i<GameData.Instance._playerData._grilledFishData.Count;i++)
			{
				GameObject grilledFish = Instantiate(_grilledFishPrefab[Order(GameData.Instance._playerData._grilledFishData[i].grilledState)],new Vector3(0,0,0),Quaternion.identity);
				grilledFish.GetComponent<Fish>().SettingGrilledFish(
				GameData.Instance._playerData._grilledFishData[i].type, 
				GameData.Instance._playerData._grilledFishData[i].grilledState, 
				GameData.Instance._playerData._grilledFishData[i].price, 
				_tasteRate[GameData.Instance._playerData._grilledFishData[i].type],
				_microDustRate[GameData.Instance._playerData._grilledFishData[i].type],
				GameData.Instance._playerData._grilledFishData[i].taste);
				

				grilledFish.transform.localScale = new Vector3(0.0015f,0.0015f,0.0015f);
				GrilledFishAdd(grilledFish.GetComponent<Fish>(), true);
			}
		}
		yield return null;

	}
	/// <summary>
	/// Maps a grilled state to an index into _grilledFishPrefab: -2 and -3 give 1, 0 and -1 give 0,
	/// -4 gives 2, and any other value gives 0.
	/// </summary>
	public int Order(int i)
	{
		int currentOrder=0;
		switch(i)
		{
			case -2: //Rare
			currentOrder = 1;
			break;

			case -3: //Rare_
				
			currentOrder = 1;
			break;

			case 0: //Medium
			currentOrder = 0;
			break;

			case -1: //Medium_
			currentOrder = 0;
			break;

			case -4: //Well_Done
			currentOrder = 2;
			break;
		}
		return currentOrder;
	}
	#endregion


	public void StackGrid(GameObject child)
	{
	}

	public void ReArrangeGrid()
	{
		for(int i=0;i<_grilledFishStack.Count;i++)
		{
			StackGrid(_grilledFishStack[i].gameObject);
			Debug.Log("생선 재배열 " + i);
		}
	}

	/// <summary>
	/// Appends the fish and refreshes the UI; SaveData is skipped when isInit is true, as when
	/// loading saved fish.
	/// </summary>
	public void GrilledFishAdd(Fish fish, bool isInit = false)
	{
		_grilledFishStack.Add(fish);

		if(!isInit)
		{
			GameData.Instance.SaveData();
		}

		GameData.Instance._uiMN.UIApply();

	}

}
