/*
 * Drives one reopen staff slot: InitReopenStaffGetSlotObj sets its look from the player's
 * _canGetClientSlot flag at index, showing a purchased staff member's animated sprite in place of
 * the empty label. ClickStaffSlot records this slot on GameData, then either opens the reopen
 * staff list and shows the matching entry's info, or starts a purchase chosen by type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReopenStaffGetSlotObj : MonoBehaviour {

	public int index;
	public int type;
	public int productID;
	public bool canGetClientSlot;

	public List<GameObject> _slotType;
	public string cost;
	public string cost_Won;
	public UILabel _costLabel;
	public UILabel _costLabel_Dia;
	public SpriteAnim _anim;
	public GameObject _emptyLabel;

	public void InitReopenStaffGetSlotObj() {
		// Start from the empty state; only a purchased staff member below switches the sprite on.
		_emptyLabel.SetActive(true);
		_anim.gameObject.SetActive(false);

		if(GameData.Instance._playerData._canGetClientSlot[index]) {
			GameData.Instance._uiMN.ListOrder(_slotType, 100, true);
			// Only emptiness is checked, so index must also lie within _reOpenClienIndex when it
			// has entries.
			if(GameData.Instance._playerData._reOpenClienIndex.Count > 0) {
				int staffIndex = GameData.Instance._playerData._reOpenClienIndex[index];
				if(GameData.Instance._playerData._staffDataList.ContainsKey(staffIndex)) {
					GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[staffIndex];
					GameData.StaffLoadData loadData = GameData.Instance._staffLoadDataDic[staffIndex];

					if(saveData.purchased) {
						_anim._texture = GameData.Instance._staffMN._characterTexture[loadData.design];
						_anim.InitTexture();
						_anim.InitAnimation(1);
						_anim.gameObject.SetActive(true);
						_emptyLabel.SetActive(false);
					}
				}
			}
		}
		else {
			GameData.Instance._uiMN.ListOrder(_slotType, type, true);
		}
	}

	public void ClickStaffSlot() {
		// Stored before either branch, so this slot stays reachable through GameData.
		GameData.Instance._reOpenStaffGetSlotObj = this;
		if(GameData.Instance._playerData._canGetClientSlot[index]) {
			GameData.Instance._uiMN.OpenReopenStaffList();

			StaffMN staffMN = GameData.Instance._staffMN;
			for(int i = 0; i < staffMN._getStaffList.Count; i++) {
				if(staffMN._getStaffList[i].GetComponent<StaffListObj>().index == GameData.Instance._playerData._reOpenClienIndex[index]) {
					staffMN._getStaffList[i].GetComponent<StaffListObj>().ShowCharacterInfo();
				}
			}
		}
		else {
			switch(type) {
			case 0:
				GameData.Instance._staffMN.BuySlot_Dia(index);
				break;
			case 1:
				// For example productID 2 passes 8 and 2; types other than 0 and 1 do nothing.
				GameData.Instance._inappPurchaseMN.BuySlot(productID + 6, productID);
				break;
			}
		}
	}
}
