/*
 * Fills one row of a staff list from the player's saved staff record with the same index, and
 * tracks which row is selected. InitStaffInfo reads that record, writes the computed total status
 * into the label, toggles the oven and manager markers by working type, and picks the background,
 * grade ribbon and skill icon through the UI manager's ListOrder. ShowCharacterInfo shows the
 * character and moves the selection icon from the row held in the shared GameData._staffListObj to
 * this one.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffListObj : MonoBehaviour
{
    public int index;
    public string staffName;
    public int designType;
    public int grade;
    public int skillType;
    public bool purchased;
    public bool nowWorking;
    public bool firstGetDia;
    public int purchasCost;
    public int totalStatus;
    public int workingType;
    public int currentPosition;
    public List<GameObject> _bgType = new List<GameObject>();
    public List<GameObject> _gradeRibbon = new List<GameObject>();
    public List<GameObject> _skillTypeIcon = new List<GameObject>();
    public List<GameObject> _effectType = new List<GameObject>();
    public GameObject _selectIcon;
    public GameObject _managerSign;
    public GameObject _staffOven;
    public GameObject _reopenStaffSelect;
    public Texture _characterTexture;
    public SpriteAnim _spriteAnim;
    public UILabel _nameLabel;
    public UILabel _ovenPosLabel;

    public void InitStaffInfo()
    {
        _staffOven.SetActive(false);
        _managerSign.SetActive(false);
        // If the saved list has no entry for index, the row only has its oven and manager markers
        // hidden and nothing else changes.
        if (GameData.Instance._playerData._staffDataList.ContainsKey(index))
        {
            var staffSaveData = GameData.Instance._playerData._staffDataList[index];
            // The label gets the computed total status, not the staff name; "N0" adds group
            // separators, so 12345 shows as "12,345".
            _nameLabel.text = GameData.Instance._staffMN.CalculateTotalStatus(
                staffSaveData.sense,
                staffSaveData.exp,
                staffSaveData.crush,
                staffSaveData.fatigue).ToString("N0");
            // Row 1 selects itself whenever it is initialised.
            if (index == 1)
            {
                ShowCharacterInfo();
            }
            if (staffSaveData.purchased)
            {
                if (staffSaveData.workingType == 2)
                {
                    _staffOven.SetActive(false);
                    _managerSign.SetActive(true);
                }
                else if (staffSaveData.workingType == 1)
                {
                    // currentOrder is zero-based, so order 0 is shown as position 1 in the
                    // localized text.
                    _ovenPosLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_142"), (staffSaveData.currentOrder + 1).ToString());
                    _staffOven.SetActive(true);
                }
                else
                {
                    _staffOven.SetActive(false);
                    _managerSign.SetActive(false);
                }
                GameData.Instance._uiMN.ListOrder(_bgType, 0, true);
            }
            else
            {
                _staffOven.SetActive(false);
                _managerSign.SetActive(false);
                // An unpurchased row uses background 0 when oneMorGotchaed is set, otherwise
                // background 1.
                if (staffSaveData.oneMorGotchaed)
                {
                    GameData.Instance._uiMN.ListOrder(_bgType, 0, true);
                }
                else
                {
                    GameData.Instance._uiMN.ListOrder(_bgType, 1, true);
                }
            }

            workingType = staffSaveData.workingType;
            // grade is one-based here: grade 1 picks ribbon 0.
            GameData.Instance._uiMN.ListOrder(_gradeRibbon, grade - 1, true);
            GameData.Instance._uiMN.ListOrder(_skillTypeIcon, skillType, true);
            _characterTexture = GameData.Instance._staffMN._characterTexture[designType];
            _spriteAnim._texture = _characterTexture;
        }
    }

    public void ShowCharacterInfo()
    {
        GameData.Instance._staffMN.ShowCharacter(index);
        // Turning off the previous row's icon first leaves one selection icon visible; if this row
        // was already selected, its icon goes off and then back on.
        if (GameData.Instance._staffListObj != null)
        {
            GameData.Instance._staffListObj._selectIcon.SetActive(false);
        }
        GameData.Instance._staffListObj = this;
        this._selectIcon.SetActive(true);
    }
}
