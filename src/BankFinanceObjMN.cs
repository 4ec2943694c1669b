/*
 * Turns a shop entry into a purchase: type 0 buys diamonds through the in-app purchase manager,
 * and type 1 buys gold with diamonds through the bank manager. InitBankFinanceObj sets up the
 * entry before any purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class BankFinanceObjMN : MonoBehaviour {
	public int type;
	public int index;
	public int tempIndex;

	public List<GameObject> _iconGroup = new List<GameObject>();
	public List<GameObject> _btnIconGroup = new List<GameObject>();
	public List<UILabel> _costLabelGroup = new List<UILabel>();

	public bool onePlusOn;

	public bool newChk;
	public List<GameObject> _explainLabelGroup = new List<GameObject>();

	public bool decreaseRate;
	public GameObject _decreaseRateObj;
	public UILabel _decreaseRateLabel;
	public int _decreaseRateValue;

	public UILabel _title;

	public void InitBankFinanceObj(){
		if(type == 0){
			if(!onePlusOn){//원하는 개수
				// For example, a tempIndex of 7 gives index 2.
				index = tempIndex - 5;
			} else {
				// Here index is used as already set, and the entry stays visible only while the
				// player's flag at that index is true.
				gameObject.SetActive(GameData.Instance._playerData._onePlusOneDia[index]);
			}
		}	
	}

	public void PurchaseDiaOrGold(){
		switch (type) {
		case (0):
			//다이아 구매
			GameData.Instance._inappPurchaseMN._disOnePlusOne = onePlusOn;
			if (onePlusOn) {
				GameData.Instance._inappPurchaseMN.BuyDiaOnePlus (index, index);
			} else {
				GameData.Instance._inappPurchaseMN.BuyDia (index, index, newChk);
			}
			break;
		case (1):
			//골드 구매
			GameData.Instance._bankMN.PurchaseGoldToDia (index);
			break;
		}
	}
}
