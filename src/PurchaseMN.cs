/*
 * Keeps a scrollable list of purchasable fish items and a detail panel for the one selected in
 * GameData.Instance._purchaseObj. Awake registers this instance in GameData so PurchaseObj can
 * call back into it. InitPurchasePopup has each listed PurchaseObj set itself up, and the _type 0
 * entry then selects itself, which in turn calls ShowPurchaseItemInfo. AddOrderObj adds a new item
 * to the list, and ResetScroll re-lays out the grid after either change.
 */
using UnityEngine;
using System.Collections.Generic;


public class PurchaseMN : MonoBehaviour
{
    public SpriteAnim _spriteAnim;

    public GameObject _purhcaseObj;
    public Transform _parent;

    public UIScrollView _scroll;
    public UIGrid _grid;

    public List<GameObject> _currentPurchaseObjList = new List<GameObject>();
    public List<UILabel> _purchaseTopInfoLabel = new List<UILabel>();

    public List<Texture> _fishTexture = new List<Texture>();

    public List<GameObject> _buyBtn = new List<GameObject>();

	// Use this for initialization
	void Awake ()
    {
        GameData.Instance._purchaseMN = this;
	
	}

    public void ShowPurchaseItemInfo(int type)
    {
        // _fishTexture is indexed by the item type, so it needs an entry for every type passed in.
        _spriteAnim._texture = _fishTexture[type];
        _spriteAnim.InitTexture();
        _spriteAnim.InitAnimation(0);

        PurchaseObj p = GameData.Instance._purchaseObj;
        // _purchaseTopInfoLabel must hold four labels, in this order: cost, dust rate, taste rate,
        // title.
        _purchaseTopInfoLabel[0].text = p._cost.ToString();
        // The rate is stored as a fraction, so 0.15 is shown as "15%".
        _purchaseTopInfoLabel[1].text = (p._microDustRate * 100).ToString() + "%";
        _purchaseTopInfoLabel[2].text = "+" + p._tasteRate.ToString();
        _purchaseTopInfoLabel[3].text = p._title;

        // Index 0 of _buyBtn goes to ListOrder when the player can afford the item, index 1 when
        // they can't.
        if (GameData.Instance._playerData.gold >= p._cost)
            GameData.Instance._uiMN.ListOrder(_buyBtn, 0, true);
        else
            GameData.Instance._uiMN.ListOrder(_buyBtn, 1, true);
    }
    public void PurchaseSelectFish()
    {
        PurchaseObj p = GameData.Instance._purchaseObj;
        // Buying goes through the selected item, and that item checks gold itself.
        p.PurhcaseFish();
    }

    //씬오픈시 세팅
    public void InitPurchasePopup()
    {
        for (int i = 0; i < _currentPurchaseObjList.Count; i ++ )
        {
            _currentPurchaseObjList[i].GetComponent<PurchaseObj>().SettingPurchaseObj();
        }
        ResetScroll();
    }
    
    public void AddOrderObj()
    {
        // The new copy is tracked but not set up here; SettingPurchaseObj runs for it on the next
        // InitPurchasePopup.
        GameObject go = Instantiate(_purhcaseObj, new Vector3(0, 0, 0), Quaternion.identity, _parent) as GameObject;
        _currentPurchaseObjList.Add(go);
        ResetScroll();
    }

    public void ResetScroll()
    {
        // The grid is laid out before the scroll view resets, so the reset measures the final
        // child positions.
        _grid.Reposition();
        _scroll.ResetPosition();
    }

}
