/*
 * One fish entry in the purchase list, holding its type, price, amount and rates.
 * SettingPurchaseObj fills its labels and animation, and the _type 0 entry also makes itself the
 * selection. SelectPurchaseItem moves the selection marker onto this entry and asks the manager to
 * show it. PurhcaseFish adds _addCount of this type to the player's collection, records tax and
 * takes the gold. All of these share GameData.Instance._purchaseObj as the current selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseObj : MonoBehaviour
{
    public List<Texture> _purchaseSprite = new List<Texture>();
    public UILabel _purchaseTitle;
    public UILabel _tasteRateLabel;
    public UILabel _microDustRateLabel;

    public GameObject _selectIcon;

    public int _type;
    public int _cost;
    public int _addCount;

    public string _title;

    public float _tasteRate;
    public float _microDustRate;

    public SpriteAnim _spriteAnim;

    public GameData.CollectionData _collectionDataList;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SettingPurchaseObj()
    {
        // Only the type 0 entry selects itself, so each time the popup opens it starts on the
        // first type.
        if (_type == 0) //첫번쨰가 선택
        {
            // The check is needed because on the first opening nothing is selected yet.
            if(GameData.Instance._purchaseObj != null)
                GameData.Instance._purchaseObj._selectIcon.SetActive(false);

            // This is assigned first because SelectPurchaseItem reads _purchaseObj with no null
            // check.
            GameData.Instance._purchaseObj = this;
            SelectPurchaseItem();
        }

        // _purchaseSprite is indexed by _type.
        _spriteAnim._texture = _purchaseSprite[_type];
        _spriteAnim.InitTexture();
        _spriteAnim.InitAnimation(0);


        _purchaseTitle.text = _title;
        _tasteRateLabel.text = "+" + _tasteRate.ToString();
        // A rate of 0.2 is shown as "20%".
        _microDustRateLabel.text = (_microDustRate *100).ToString() + "%" ;

    }

    public void SelectPurchaseItem()
    {
        GameData.Instance._purchaseObj._selectIcon.SetActive(false);
        GameData.Instance._purchaseObj = this;
        _selectIcon.SetActive(true);

        // The manager reads _purchaseObj, which now points at this entry.
        GameData.Instance._purchaseMN.ShowPurchaseItemInfo(_type);


    }

    public void PurhcaseFish(bool managerPurchase = false)
    {

        // If the player lacks gold, nothing happens and no message is shown.
        if (GameData.Instance._playerData.gold >= _cost)
        {
            // The collection entries are copied out, changed and written back, so the list slot
            // must be reassigned for the change to stick; a type never bought starts empty.
            GameData.Instance._playerData._collectionDataList.TryGetValue(_type, out GameData.Instance._collectionData);
            GameData.Instance._collectionData.type = _type;
            GameData.Instance._collectionData.count += _addCount;
            GameData.Instance._playerData._collectionDataList[_type] = GameData.Instance._collectionData;

            // Tax is recorded with the price in the middle argument, before the gold is taken.
            GameData.Instance._taxMN.ApplyTaxData(0, _cost, 0);

            // The price is negated, so a cost of 300 calls GoldGet(-300).
            GameData.Instance._gm.GoldGet(_cost * -1);

        }
    }
}
