using UnityEngine;

public class RewardObj : MonoBehaviour {

    public int _index;                          // 해당 객체 인덱스
    public int _originIndex;                    // 해당 객체 오리진 인덱스
    public int _rewardType;                     // 보상타입
    public int _rewardValue;                    // 보상값    
    public UILabel _indexLabel;                 // 인덱스라벨
    public UILabel _rewardExplain;              // 보상설명
    
    // 보상리스트를 초기화
    public void InitRewardObj(int index,int rewardType,int rewardValue,int originIndex, string text = "")
    {
        _index = index;
        _originIndex = originIndex;
        _rewardType = rewardType;
        _rewardValue = rewardValue;
        _indexLabel.text = _index.ToString();
        // An empty text means the description is built from the reward type and value.
        if(text.Length == 0)
        {
            _rewardExplain.text = GameData.Instance._couponMN.RewardExplain(rewardType, rewardValue);           // 보상설명
        }
        else
        {
            _rewardExplain.text = text;
        }
    }

    // 보상획득 버튼을 누름 - 보상 타입과 보상값을 보낸다.
    public void GetReward()
    {
        // The selected entry is stored globally so the coupon flow can find it and call Done after
        // the claim.
        GameData.Instance._rewardObj = this;                                                                // 선택한 객체 저장
        GameData.Instance._couponMN.ConfirmCouponUse(_rewardType, _rewardValue,true);                       // 보상획득
    }

    /// <summary>
    /// Reports the claim: a non-negative origin index goes to the server, a negative one marks the
    /// reward done in local storage.
    /// </summary>
    public void Done()
    {
        // 서버쪽에 보상획득한 객체 인덱스를 보낸다.     원본 인덱스가 0보다 작다면 로컬 스토리지 
        if(_originIndex >= 0)
        {
            StartCoroutine(GameData.Instance._serverMN.GetReward(_originIndex));                            // 원본 인덱스보낸다.
        }
        else
        {
            GameData.Instance._serverMN.GetRewardLocalDone();
        }        
    }

}
