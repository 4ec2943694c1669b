/*
 * Runs a tap-to-earn job with a cooldown. ApplyPartTimeBuff grants the current job's gold, saves
 * and disables tapping. Update then fills _delayShow over _reusingTimer[currentIndex] and
 * re-enables the collider once the time passes. InitPartTime reads the job index from player data
 * and resets the cooldown to ready.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartTimeJobMN : MonoBehaviour
{
    public UILabel _titleLabel;
    public UILabel _explainLabel;
    public UISprite _delayShow;
    public BoxCollider _boxCollider;
    public List<string> _partTimeTitle = new List<string>();
    public List<string> _explain = new List<string>();
    public List<int> _cost = new List<int>();
    public List<float> _reusingTimer = new List<float>();
    public List<int> _goldGet = new List<int>();
    public List<float> _dps = new List<float>();
    public List<GameObject> _partTimeJobObj = new List<GameObject>();
    public int currentIndex;
    private float timer;

    public bool _isCanTap;


    private void Awake()
    {
        GameData.Instance._partTimeJobMN = this;
    }

    private void Update()
    {
        if (!_isCanTap)
        {
            timer += Time.deltaTime;

            // Fill runs from 0 to 1: with a reuse time of 10, after 4 seconds it shows 0.4.
            _delayShow.fillAmount = timer / _reusingTimer[currentIndex];

            if (timer > _reusingTimer[currentIndex])
            {
                timer = 0;
                _boxCollider.enabled = true;
                _isCanTap = true;
            }
        }
    }

    public void InitPartTime(bool clickInit = false)
    {
        _boxCollider.enabled = true;
        _isCanTap = true;
        timer = _reusingTimer[currentIndex];
        _delayShow.fillAmount = 1;


        currentIndex = GameData.Instance._playerData.currentPartTimeJobIndex;


        _titleLabel.text = _partTimeTitle[currentIndex];


        // Only a non-click init registers the current job object in GameData and sets up every job
        // object. _partTimeJobObj needs at least as many entries as _partTimeTitle.
        if(clickInit == false)
        {
            GameData.Instance._partTimeJobObjMN = _partTimeJobObj[currentIndex].GetComponent<PartTimeJobObjMN>();

            for (int i = 0; i < _partTimeTitle.Count; i++)
            {
                _partTimeJobObj[i].GetComponent<PartTimeJobObjMN>().SetPartTimeJobObj(_partTimeTitle[i]);
            }
        }
    }

    public void ApplyPartTimeBuff()
    {
        GameData.Instance._gm.GoldGet(_goldGet[currentIndex], true);
        GameData.Instance.SaveData();
        _isCanTap = false;
        _boxCollider.enabled = false;
        timer = 0;
    }
}
