/*
 * Flies a gold or reputation reward from the selected client's waiting point to a UI point, then
 * pays it out and destroys itself. SetObj stores the amount and hides the object, and StartAnim
 * shows it and starts its tweens. A gold coin lands near the first result point and bobs there
 * until GoldClick runs, either from a click or from the timeout in Update. GoldClick then sends it
 * to the third point, where GoldGet pays it out. A reputation reward flies straight to the second
 * point and pays out in ReputationObjArrive.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultObjMN : MonoBehaviour
{
    public enum ObjType {gold, raputation};                             // 보상오브젝트 타입
    public ObjType _objType;                                            // 보상오브젝트 타입

    public TweenPosition _tp_X;                                         // 보상 오브젝트 X이동 트윈
    public TweenPosition _tp_Y;                                         // 보상 오브젝트 Y이동 트윈
    /// <summary>
    /// Stored as a float but cast to int at payout, which truncates: 12.9 pays 12.
    /// </summary>
    public float _sendValue;                                            // 보낼 값 

    /// <summary>
    /// Only gold objects count this up in Update; once it passes _waitTimerLimit the coin collects
    /// itself as if clicked.
    /// </summary>
    public float _waitTimer;
    public float _waitTimerLimit;

    public GameObject _effect;                                          // 이펙트  
    
    public List<GameObject> _objIcon = new List<GameObject>();          // 아이템 오브젝트 리스트

    void Update ()
    {
        switch (_objType)
        {
            case ObjType.gold:
                _waitTimer += Time.deltaTime;
                if(_waitTimer > _waitTimerLimit)
                {
                    GoldClick();                                                       
                    // Resetting matters only if GoldClick leaves this component enabled, which it
                    // does not for gold.
                    _waitTimer = 0;
                }
                break;
        }
    }

    // 보상오브젝트 세팅 - 실질적으로 날려보낼 값 변경
    public void SetObj(float getValue)
    {
        _sendValue = getValue;
        // Zero scale keeps the reward invisible until StartAnim restores scale 1.
        transform.localScale = new Vector3(0, 0, 0);
    }

    // 애니메이션 시작 
    public void StartAnim()
    {
        transform.localScale = new Vector3(1, 1, 1);                                // 오브젝트 활성화 
        switch (_objType)
        {
            case ObjType.gold:                                                      // 골드                                
 
                _objIcon[0].SetActive(true);

                // The start point is the waiting spot of the client picked by
                // _currentSelectClientOrder.
                _tp_X.from = GameData.Instance._orderMN._clientWaitingPoint[GameData.Instance._currentSelectClientOrder].transform.localPosition;
                // A random spread of ±35 on x keeps several coins from stacking: a result point at
                // x 100 gives a landing x from 65 to 135.
                float setPointX_gold = GameData.Instance._uiMN._resultObjPoint[0].localPosition.x + Random.Range(-35f, 35f);
                _tp_X.to = new Vector3(setPointX_gold, 0, 0);
                _tp_X.ResetToBeginning();
                _tp_X.PlayForward();
                // AddOnFinished adds to the tween's callbacks rather than replacing them; a callback
                // already there is not added again.
                _tp_X.AddOnFinished(ArriveStorePoint);
                _tp_X.enabled = true;
                _tp_Y.enabled = true;
                break;        
            case ObjType.raputation:                                                // 명성                                
                _tp_X.from = GameData.Instance._orderMN._clientWaitingPoint[GameData.Instance._currentSelectClientOrder].transform.localPosition;
                _tp_X.to = GameData.Instance._uiMN._resultObjPoint[1].localPosition;
                _tp_X.ResetToBeginning();
                _tp_X.PlayForward();
                _tp_X.enabled = true;
                _tp_X.AddOnFinished(ReputationObjArrive);
                _tp_Y.from = new Vector3(0, 0, 0);
                _tp_Y.to = new Vector3(0, GameData.Instance._uiMN._resultObjPoint[1].localPosition.y, 0);
                _tp_Y.ResetToBeginning();
                _tp_Y.PlayForward();
                _tp_Y.enabled = true;
                _objIcon[1].SetActive(true);

                break;
        }
    }

   public void ArriveStorePoint()
    {
        // The bob starts from the current height and rises a random 15 to 30 units. PingPong
        // repeats it until GoldClick disables _tp_Y.
        _tp_Y.from = new Vector3(0,transform.localPosition.y,0);
        float setPointY = Random.Range(15f, 30f);
        _tp_Y.to = new Vector3(0, setPointY, 0);
        _tp_Y.style = UITweener.Style.PingPong;
        _tp_Y.ResetToBeginning();
        _tp_Y.PlayForward();
        _tp_Y.enabled = true;
    }

    // 골드 클릭했음
    public void GoldClick()
    {
        switch (_objType)
        {
            case ObjType.gold:
                // Starting from the current local position makes the coin fly on from where it was
                // resting.
                _tp_X.from = transform.localPosition;                
                _tp_X.to = GameData.Instance._uiMN._resultObjPoint[2].localPosition;

                _tp_X.ResetToBeginning();
                _tp_X.PlayForward();
                _tp_X.enabled = true;
                _tp_X.AddOnFinished(GoldGet);
                // Zeroing the bobbing transform and disabling _tp_Y drops the bob offset, so the
                // coin keeps a fixed height during the final flight.
                _tp_Y.transform.localPosition = new Vector3(0, 0, 0);
                _tp_Y.enabled = false;
                // The coin is on its way, so the timeout in Update stops.
                enabled = false;
                break;    
        }
    }

    // 골드 획득시 
    public void GoldGet()
    {
        GameObject go = Instantiate(_effect, new Vector3(0, 0, 0), Quaternion.identity);            // 획득시 이펙트
        // Scale is set before reparenting here, and assigning transform.parent keeps the world
        // scale, so the final local scale depends on the new parent.
        go.transform.localScale = new Vector3(0.0015625f, 0.0015625f, 0.0015625f);
        go.transform.parent = transform.parent;                                                     // 부모의 존을 지정
        go.transform.localPosition = transform.localPosition;                                       // 그위치로 이동
        // The effect outlives this object by 0.4 seconds because it is parented to this object's
        // parent, not to this object.
        Destroy(go, 0.4f);                                                                          // 이펙트 삭제
        GameData.Instance._gm.GoldGet((int)_sendValue, true);                                       // 골드획득
        GameData.Instance._soundMN.ClickSound(13);                                                  // 클릭사운드 (명성획득 점수획득 사운드)
        // Destroying the object ends the reward, so each object pays out at most once through this
        // path.
        Destroy(gameObject);                                                                        // 오브젝트 삭제
    }

    // 명성 오브젝트 도착한 이벤트
    public void ReputationObjArrive()
    {
        GameObject go = Instantiate(_effect, new Vector3(0, 0, 0), Quaternion.identity);            // 획득시 이펙트
        // Parenting first means the scale and position below are taken in the parent's space as
        // given.
        go.transform.parent = transform.parent;                                                     // 부모의 존을 지정
        go.transform.localScale = new Vector3(0.0015625f, 0.0015625f, 0.0015625f);
        go.transform.localPosition = transform.localPosition;                                       // 그위치로 이동
        Destroy(go, 0.4f);                                                                          // 이펙트 삭제
        // The truncated amount is passed to the fame calculation, and this object is then
        // destroyed.
        GameData.Instance._famousMN.CalculatePlayerFameous((int)_sendValue);                       // 점수계산
        Destroy(gameObject);                                                                        // 오브젝트 삭제
    }
}
