using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row in the reputation list. _type is both the fame level it shows and its key in the saved
/// famous-data table.
/// </summary>
public class FamousObjMN : MonoBehaviour
{
    public int _type;
    public bool _achieveChk;
    public bool _getRewardChk;
    public UILabel _indexLabel;
    public UILabel _titleLabel;
    public UILabel _famouseLabel;
    public UILabel _clientComeTimeLabel;
    public UILabel _sellCostLabel;

    public GameObject _rewardBtn;

    public List<GameObject> _btnList = new List<GameObject>();
    
    public void InitFamouseObj(bool achieveChk = false, bool getRewardChk = false)
    {
        // Throws if no fame data exists for _type, so the fame table must be loaded before rows
        // are set up.
        GameData.FameData tempData = GameData.Instance._fameDataDic[_type];

        _indexLabel.text = _type.ToString();
        _titleLabel.text = tempData.promotionPower.ToString();
        _famouseLabel.text = Localization.Get(tempData.fameTitleCode);
        _clientComeTimeLabel.text = tempData.clientCome.ToString();
        _sellCostLabel.text = tempData.sellPrice.ToString();

        _achieveChk = achieveChk;
        _getRewardChk = getRewardChk;

        ApplyUI();
    }

    public void ApplyUI()
    {
        UIMN tempUIMN = GameData.Instance._uiMN;
        if (!_achieveChk)
        {
            tempUIMN.ListOrder(_btnList, 0, true);
        }
        else
        {
            // Uses ListOrder state 1 for the player's current level, 100 for other achieved
            // levels, and 0 for levels not reached.
            if(GameData.Instance._playerData.playerFameLevel == _type)
            {
                tempUIMN.ListOrder(_btnList, 1, true);
            }
            else
            {
                tempUIMN.ListOrder(_btnList, 100, true);
            }

            if (!_getRewardChk)
            {
                // Level 0 never shows a reward button.
                if (_type != 0)
                    _rewardBtn.SetActive(true);
            }
            else
                _rewardBtn.SetActive(false);
        }
    }

    public void SaveFamousObj(bool achieve)
    {
        _achieveChk = achieve;
        // Reads, changes and writes back the entry, so the edit lands in the dictionary even when
        // FamousData is a struct.
        GameData.FamousData tempData = GameData.Instance._playerData._famousDataList[_type];
        tempData.achieve = _achieveChk;
        GameData.Instance._playerData._famousDataList[_type] = tempData;
        InitFamouseObj(_achieveChk, _getRewardChk);
    }

    public void GetDiaReward()
    {
        // The local flag is set before the row refreshes, and the reward is granted last, after
        // the saved data is updated.
        _getRewardChk = true;
        InitFamouseObj(_achieveChk, _getRewardChk);
        GameData.FamousData tempData = GameData.Instance._playerData._famousDataList[_type];
        tempData.getReward = true;
        GameData.Instance._playerData._famousDataList[_type] = tempData;
        GameData.Instance._gm.DiaGet(_type);
    }
}
