/*
 * Fills one leaderboard row. It stores the given values in its properties and writes each label
 * that is assigned. It looks up the fame title for the player's level, then chooses a background
 * and a label shadow colour by rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankObj : MonoBehaviour
{
    public List<GameObject> _btnBg = new List<GameObject>();
    public List<Color> _labelShadow = new List<Color>();

    public UILabel _index;
    public UILabel _nickName;
    public UILabel _gold;
    public UILabel _gradeTitle;

    public int UserId { get; set; }
    public int index { get; set; }
    public long Gold { get; set; }
    public int Rank { get; set; }
    public string nickname { get; set; }
    public int Level { get; set; }

    /// <summary>
    /// The parameters have the same names as the properties, so "this." is needed to set the
    /// properties.
    /// </summary>
    public void InitRank(int UserId, int index, long Gold, int Rank, int Level, string nickname)
    {
        this.UserId = UserId;
        this.index = index;
        this.Gold = Gold;
        this.Rank = Rank;
        this.nickname = nickname;
        this.Level = Level;

        // A label left unassigned is skipped, so the same component works for rows that show fewer
        // fields.
        if (_index != null)
        {
            _index.text = Rank.ToString();
        }

        if (_nickName != null)
        {
            _nickName.text = nickname;
        }

        if (_gold != null)
        {
            // The "#,#" format adds thousands separators, so 12345 becomes "12,345K"; a value of 0
            // gives an empty number, so only "K" is shown.
            _gold.text = string.Format( "{0}K", Gold.ToString("#,#"));
        }

        //랭커 정보
        if (_gradeTitle != null)
        {
            // Level must be a key in _fameDataDic, because the dictionary indexer throws if it is
            // missing.
            GameData.FameData fd = GameData.Instance._fameDataDic[Level];
            _gradeTitle.text = Localization.Get(fd.fameTitleCode);
        }

        // Ranks 1, 2 and 3 use styles 0, 1 and 2; every other rank uses style 3. Both _btnBg and
        // _labelShadow therefore need at least four entries.
        if (Rank == 1)
        {
            GameData.Instance._uiMN.ListOrder(_btnBg, 0, true);
            _index.effectColor = _labelShadow[0];
        }
            
        else if(Rank == 2)
        {
            GameData.Instance._uiMN.ListOrder(_btnBg, 1, true);
            _index.effectColor = _labelShadow[1];
        }
            
        else if(Rank == 3)
        {
            GameData.Instance._uiMN.ListOrder(_btnBg, 2, true);
            _index.effectColor = _labelShadow[2];
        }
        else
        {
            GameData.Instance._uiMN.ListOrder(_btnBg, 3, true);
            _index.effectColor = _labelShadow[3];
        }
    }
}
