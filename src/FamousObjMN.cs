/*
 * Holds one row of the fame-level list, where _type is both the level number and its key in
 * _fameDataDic and the saved _famousDataList. InitFamouseObj writes that level's data into the
 * labels, stores the achieved and claimed flags and calls ApplyUI to set the buttons.
 * SaveFamousObj and GetDiaReward write the flags back into the saved player data and refresh the
 * row.
 */
using System.Collections.Generic;
using UnityEngine;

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
        GameData.FameData fameData = GameData.Instance._fameDataDic[_type];

        _indexLabel.text = _type.ToString();
        // This label shows the level's promotionPower.
        _titleLabel.text = fameData.promotionPower.ToString();
        _famouseLabel.text = Localization.Get(fameData.fameTitleCode);
        _clientComeTimeLabel.text = fameData.clientCome.ToString();
        _sellCostLabel.text = fameData.sellPrice.ToString();

        _achieveChk = achieveChk;
        _getRewardChk = getRewardChk;

        ApplyUI();
    }

    /// <summary>
    /// Passes 0 to ListOrder when not achieved, 1 for the player's current level and 100 for other
    /// achieved levels. The reward button shows only for an achieved, unclaimed row other than type
    /// 0; while not achieved it is left untouched.
    /// </summary>
    public void ApplyUI()
    {
        UIMN uiMN = GameData.Instance._uiMN;
        if (!_achieveChk)
        {
            uiMN.ListOrder(_btnList, 0, true);
        }
        else
        {
            if(GameData.Instance._playerData.playerFameLevel == _type)
            {
                uiMN.ListOrder(_btnList, 1, true);
            }
            else
            {
                uiMN.ListOrder(_btnList, 100, true);
            }

            if (!_getRewardChk)
            {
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
        // FamousData is a struct, so the entry is read, changed and written back.
        GameData.FamousData famousData = GameData.Instance._playerData._famousDataList[_type];
        famousData.achieve = _achieveChk;
        GameData.Instance._playerData._famousDataList[_type] = famousData;
        // Re-initialising refreshes the labels and buttons with the new achieved flag.
        InitFamouseObj(_achieveChk, _getRewardChk);
    }

    /// <summary>
    /// Marks the reward as claimed, refreshes the row, stores the flag in saved data, then grants
    /// the reward through DiaGet with this row's level.
    /// </summary>
    public void GetDiaReward()
    {
        _getRewardChk = true;
        InitFamouseObj(_achieveChk, _getRewardChk);
        GameData.FamousData famousData = GameData.Instance._playerData._famousDataList[_type];
        famousData.getReward = true;
        GameData.Instance._playerData._famousDataList[_type] = famousData;
        GameData.Instance._gm.DiaGet(_type);
    }
}
