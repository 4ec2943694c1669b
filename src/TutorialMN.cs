/*
 * Runs the tutorial as a per-frame state machine keyed by _currentTutorialType (the lesson) and
 * _currentTutorialProgress (the step), plus a pointer-and-text explanation sequence used while
 * tutorialExplainInit is set. Each step does a one-time setup while tutorialInit is false (text,
 * clickable colliders, pointer, Time.timeScale). It then either waits for NextTutorialProgress
 * from the next button or polls game state and advances itself. _btnClick locks the next button
 * briefly after each advance. InitTutorial must run first; start and end confirmations save, flip
 * GameData._isNowTutorial and reload through LoadOtherData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialMN : MonoBehaviour
{
	//컴포넌트
	public BoxCollider _entireCollider;
	/// <summary>
	/// Faded by TweenAlphaSingle whenever ObjShowManage is called; its second flag picks the
	/// direction.
	/// </summary>
	public TweenAlpha _blockBgAlpha;
	public GameObject _tutorialPopup;
	/// <summary>
	/// Shown for a guided lesson run and for the default explanation path; hidden whenever the
	/// lesson list is rebuilt by SetTutorialList.
	/// </summary>
	public GameObject _skipBtn;
	/// <summary>
	/// Placed by copying the target button's localPosition, so it lands on that button only when
	/// both share the same parent coordinate space.
	/// </summary>
	public GameObject _pointObj;
	public BoxCollider _tutorialBoxEntire;
	/// <summary>
	/// Its GameObject is switched on and off by the first flag of ObjShowManage; steps that show
	/// speech text turn it on.
	/// </summary>
	public SpriteAnim _spriteAnim;
	
	//변수
	public List<int> _tutorialChk = new List<int>();
	/// <summary>
	/// Parallel to _listClearTutorial and to the saved _tutorialChk, one entry per lesson;
	/// SetTutorialList shows exactly one of each pair.
	/// </summary>
	public List<GameObject> _listTodoTutorial = new List<GameObject>();
	public List<GameObject> _listClearTutorial = new List<GameObject>();
	public 	List<BoxCollider> _todoTutorialEnabel = new List<BoxCollider>();
	/// <summary>
	/// Colliders that ColliderOnOff switches so only the step's target accepts clicks. Steps refer
	/// to them by fixed index (up to 37), so reordering this list changes which control each step
	/// unlocks and where the pointer goes.
	/// </summary>
	public List<BoxCollider> _tutorialBtn = new List<BoxCollider>();
	/// <summary>
	/// Gate for the whole Update body; it stays false until InitTutorial runs.
	/// </summary>
	public bool _tutorialState;
	/// <summary>
	/// Lesson index 0 to 5, read from the saved tutorialStep by InitTutorial and NextTutorialStep.
	/// </summary>
	public int _currentTutorialType;
	/// <summary>
	/// Step within the current lesson; NextTutorialProgress adds one and polling steps assign a
	/// target step directly.
	/// </summary>
	public int _currentTutorialProgress;
	public List<int> _rewardGold = new List<int>();
	/// <summary>
	/// Indexed by lesson number; only used to fill the reward message text in TutorialReward.
	/// </summary>
	public List<int> _rewardDia = new List<int>();
	/// <summary>
	/// Accumulates Time.deltaTime, so it only advances in steps that also set Time.timeScale to 1.
	/// </summary>
	public float _tutorialTimer;
	public float _tutorialTimerLimit;
	public List<Transform> _animParent = new List<Transform>();
	public List<GameObject> _tutorialGroup = new List<GameObject>();
	
	/// <summary>
	/// Pointer targets for the explanation sequence, read by fixed index in Update.
	/// </summary>
	public List<Transform> _pointPos = new List<Transform>();
	
	//컴포넌트
	public LocalizationBuilder lb;
	public UIMN _uiMN;
	private OvenItmeMN ovenItem;

	//간단튜토
	public GameObject _pointObj_Simple;
	public UILabel _mentLabel_Simple;
	
	//버튼 딜레이
	public float _btnDelayTimer;
	public float _btnDelayTimerLimit;
	/// <summary>
	/// While true, NextTutorialProgress ignores presses. Polling steps set it when they advance, so
	/// a press in the same moment cannot skip the step that was just entered.
	/// </summary>
	public bool _btnClick;
	
	/// <summary>
	/// InitTutorial points this at this object and the first step of each lesson sets its function
	/// to NextTutorialProgress.
	/// </summary>
	public UIButtonMessage _nextBtn;
	public UILabel _mentLabel;
	/// <summary>
	/// False means the current step still has to run its setup; true means setup is done and the
	/// step is waiting or polling. Clearing it without changing progress reruns the same step's
	/// setup.
	/// </summary>
	public bool tutorialInit;
	/// <summary>
	/// Selects the explanation sequence instead of the lesson state machine; set by InitTutorial on
	/// the default path and cleared when that sequence ends or is skipped.
	/// </summary>
	public bool tutorialExplainInit;
	/// <summary>
	/// Enabled only during the staff-hiring steps, while the full-screen collider is off, and
	/// turned off again afterwards.
	/// </summary>
	public BoxCollider _topBlockCollider;
	
	/// <summary>
	/// Lets the bankruptcy step set up its pointer once, on the first frame the bankruptcy panel is
	/// active.
	/// </summary>
	private bool bankruptcyChk;
	/// <summary>
	/// Sub-phase counter inside a step: 0 before setup and 1 after, reset by the step before it.
	/// </summary>
	private int progress;
	/// <summary>
	/// Hired-staff count taken when the second hiring step starts, so it can detect one more hire.
	/// </summary>
	private int staffCountBeforeHire;
	
	/// <summary>
	/// Registers this instance on the GameData singleton, which is how other managers and the
	/// reward flow reach it.
	/// </summary>
	void Awake()
	{
		GameData.Instance._tutorialMN = this;
	}
	
	/// <summary>
	/// Prepares the tutorial screen: syncs completion flags with saved data, caches managers,
	/// restores the saved lesson and step, and chooses between the lesson list and the explanation
	/// sequence.
	/// </summary>
	public void InitTutorial ()
	{
		// When the player already has saved flags they overwrite the local list; otherwise the
		// local defaults seed the saved list, so both lists end up the same length on a first run.
		if( GameData.Instance._playerData._tutorialChk.Count > 0 ){
			for( int i=0 ; i<GameData.Instance._playerData._tutorialChk.Count; i++ ){
				// The local list must have at least as many entries as the saved one, or this
				// index throws.
				_tutorialChk[i] = GameData.Instance._playerData._tutorialChk[i];
			}
		}else{
			for( int i=0 ; i<_tutorialChk.Count ;i++){
				GameData.Instance._playerData._tutorialChk.Add( _tutorialChk[i] );
			}
		}

		// Cached here because Update and the step helpers use _uiMN and lb without looking them up
		// again.
		_uiMN = GameData.Instance._uiMN;
		lb = GameData.Instance._localizationBuilder;
		
		// Opens the Update gate and forces the first visited step to run its setup.
		_tutorialState = true;
		tutorialInit = false;
		
		// Resumes from the saved step, so a reloaded game continues the lesson where it stopped.
		_currentTutorialType = GameData.Instance._playerData.tutorialStep;
		_currentTutorialProgress = GameData.Instance._playerData.tutorialProgress;
		_tutorialPopup.SetActive(true);
		//튜토리얼 단축키 옵션이 true일 때
		if( GameData.Instance._playerData._tutorialEasy ){
			// Easy mode goes straight to the lesson list with the explanation off; the list index
			// passed to ListOrder is 1 here and 2 on the default path.
			SetTutorialList();
			_uiMN.ListOrder( _tutorialGroup, 1, true );
			tutorialExplainInit = false;
		}else{
			//기본일 때
			_skipBtn.SetActive(true);
			_uiMN.ListOrder( _tutorialGroup, 2, true );
			// The default path first plays the explanation sequence, which hands over to the list
			// when it reaches its last step.
			tutorialExplainInit = true;
		}
		// NextTutorialProgress is later invoked on this object through the next button.
		_nextBtn.target = gameObject;
	}
	
	/// <summary>
	/// Shows the lesson list: resets the step to 0, clears the click lock, hides the skip button
	/// and top blocker, and marks each lesson as cleared or still to do.
	/// </summary>
	public void SetTutorialList()
	{
		// Lesson-ending steps call this, so the step falls back to 0; the lesson type only changes
		// later through NextTutorialStep reading the saved step.
		_currentTutorialProgress = 0;
		_btnClick = false;
		_skipBtn.SetActive(false);
		_topBlockCollider.enabled = false;
		
		//리스트 체크하면서 완료한 튜토리얼 숨기기
		if( GameData.Instance._playerData._tutorialChk.Count > 0 ){
			// Indexes the saved _tutorialChk and _listClearTutorial with the same i, so both must
			// be at least as long as _listTodoTutorial. With an empty saved list the loop is
			// skipped and the items keep their current visibility.
			for( int i=0; i < _listTodoTutorial.Count; i++ ){
				// A count above 0 means TutorialReward has marked this lesson done at least once,
				// so its cleared item is shown instead of the to-do item.
				if( GameData.Instance._playerData._tutorialChk[i] > 0 ){
					_listTodoTutorial[i].SetActive(false);
					_listClearTutorial[i].SetActive(true);
				}else{
					_listTodoTutorial[i].SetActive(true);
					_listClearTutorial[i].SetActive(false);
				}
			}
		}
		// Turns off the full tutorial box collider so the list itself can be clicked.
		_tutorialBoxEntire.enabled = false;
	}

	/// <summary>
	/// Each frame, releases the click lock when due, forwards to the back-key handler, then runs
	/// the current step of either the explanation sequence or the lesson selected by
	/// _currentTutorialType.
	/// </summary>
	void Update()
	{		
		if( _tutorialState ){
			if( _btnClick ){
				// Uses unscaled time because most steps set Time.timeScale to 0; scaled time would
				// never advance and the lock would never release.
				_btnDelayTimer += Time.unscaledDeltaTime;
				if( _btnDelayTimer > _btnDelayTimerLimit ){
					// Example: with _btnDelayTimerLimit 0.3, presses are ignored until just over
					// 0.3 real seconds after the last advance.
					_btnClick = false;
					_btnDelayTimer = 0.0f;
				}
			}
			
			// Called on every active frame, whatever step is current.
			GameData.Instance._backKeyMN.Tutorial();
			
			// The lesson state machine runs only when the explanation sequence is not active.
			if( !tutorialExplainInit ){
				switch( _currentTutorialType ){
					case 0:
						switch( _currentTutorialProgress ){
							// Steps that only show text pause time and leave just collider 0
							// enabled; the player advances them with the next button.
							case 0://첫 주방장님 설명
								if( !tutorialInit ){
									// ColliderOnOff(0, 1000) shows button 0 and enables only its
									// collider, since no entry has index 1000.
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									tutorialInit = true;
								}else if( tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE0_MENT0");
									_nextBtn.functionName = "NextTutorialProgress";
								}
								break;
							case 1://첫 주방장님 설명
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									tutorialInit = true;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE0_MENT1");
								}
								break;
							case 2:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE0_MENT2");
									tutorialInit = true;
								}
								break;
							// Lets one customer come in: loading state 4 with a 2-second arrival
							// delay and normal time.
							case 3:
								if( !tutorialInit ){
									GameData.Instance._gameLoadingState = 4;
									GameData.Instance._currentClientComeDelay = 2.0f;
									Time.timeScale = 1.0f;
									ColliderOnOff( 1 , 1000 );
									ObjShowManage( false , true, false );
									tutorialInit = true;
								}else if( tutorialInit ){
									// Once an order exists, state 5 and a very long delay hold
									// back further customers; the step waits for the first one to
									// report arrival.
									if( GameData.Instance._orderMN._currentOrderList.Count > 0 ){
										GameData.Instance._gameLoadingState = 5;
										GameData.Instance._currentClientComeDelay = 100000.0f;
										if( GameData.Instance._orderMN._currentOrderList[0].GetComponent<OrderObj>()._arrivedChk ){
											// Pauses the game and jumps straight to step 4 with
											// the click lock set.
											Time.timeScale = 0.0f;
											tutorialInit = false;
											_btnClick = true;
											_currentTutorialProgress = 4;
										}
									}
								}
								break;
							case 4:
								if( !tutorialInit ){
									ObjShowManage( true, false,false );
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE1_MENT0");
									Time.timeScale = 0.0f;
									tutorialInit = true;
								}
								break;
							case 5:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE1_MENT1");
									tutorialInit = true;
								}
								break;
							case 6:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE1_MENT2");
									tutorialInit = true;
								}
								break;
							case 7:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE1_MENT3");
									tutorialInit = true;
								}
								break;
							case 8:
								if( !tutorialInit ){
									ObjShowManage( false, true, true );
									// The pointer sits on button 2, which ColliderOnOff(1, 2)
									// leaves clickable along with button 1; button 0's GameObject
									// is hidden.
									_pointObj.transform.localPosition = _tutorialBtn[2].transform.localPosition;
									ColliderOnOff( 1, 2 );
									tutorialInit = true;
								}else if( tutorialInit ){
									// Advances once the tweened panel at _tweenPos[1] rests
									// exactly at the origin; Unity's Vector3 == allows only a tiny
									// tolerance, so the tween must finish on that point.
									if( _uiMN._tweenPos[1].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 9;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 9:
								if( !tutorialInit ){
									ObjShowManage( true, false, false );
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE2_MENT0");
									tutorialInit = true;
								}
								break;
							case 10:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE2_MENT1");
									tutorialInit = true;
								}
								break;
							case 11:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[3].transform.localPosition;
									ColliderOnOff( 1, 3 );
									ObjShowManage( false, true ,true );
									tutorialInit = true;
									// The oven item is cached here and read by later steps (15 and
									// 20 also use ovenItem). Entering those steps without going through a
									// step that assigns ovenItem would leave it stale or null.
									ovenItem = GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem;
								}else if( tutorialInit ){
									// Polls the cached oven item each frame until a fish has been
									// placed on it.
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishOn ){
										_currentTutorialProgress = 12;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 12:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									ObjShowManage( false, false, false );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE3_MENT0");
									tutorialInit = true;
								}
								break;
							case 13:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE3_MENT1");
									tutorialInit = true;
								}
								break;
							// Runs real gameplay so the fish cooks, then pauses once the cooking
							// time has passed.
							case 14:
								if( !tutorialInit ){
									ColliderOnOff( 1, 1000 );
									ObjShowManage(false, true, false);
									tutorialInit = true;
									Time.timeScale = 1.0f;
									_tutorialTimer = 0.0f;
									// Waits one second longer than the first oven's cook time;
									// with _tempRareTimer[0] at 5 the step ends when the timer
									// passes 6 seconds of game time.
									_tutorialTimerLimit = GameData.Instance._kitchenMN._tempRareTimer[0] + 1.0f;
								}else if( tutorialInit ){
									// Scaled time is right here because this step set
									// Time.timeScale to 1.
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										_currentTutorialProgress = 15;
										tutorialInit = false;
										_btnClick = true;
										Time.timeScale = 0.0f;
										_tutorialTimer = 0.0f;
									}
								}
								break;
							case 15:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[2].transform.localPosition;
									ObjShowManage( false, true ,true );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE4_MENT0");
									ColliderOnOff( 1, 2 );
									Time.timeScale = 0.0f;
									// Re-reads oven 0's item, so this step no longer depends on
									// the value cached by step 11.
									ovenItem = GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem;
									tutorialInit = true;
								}else if( tutorialInit){
									// While the fish is turning, only collider 0 stays enabled
									// among the first three, so no further oven click can be made.
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishRotate ){
										_tutorialBtn[0].enabled = true;
										_tutorialBtn[1].enabled = false;
										_tutorialBtn[2].enabled = false;
									}
									// The grilled-back state ends the step; the turning check
									// above can run on the same frame without harm.
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishGrilledBack ){
										tutorialInit = false;
										_btnClick = true;
										_currentTutorialProgress = 16;
									}
								}
								break;
							case 16:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE5_MENT0");
									ObjShowManage( true, false, false );
									tutorialInit = true;
									ColliderOnOff( 0, 1000 );
								}
								break;
							case 17:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE5_MENT1");
									tutorialInit = true;
									ColliderOnOff( 0, 1000 );
								}
								break;
							case 18:
								if( !tutorialInit ){
									ObjShowManage(false, true, false);
									Time.timeScale = 1.0f;
									ColliderOnOff( 1, 1000 );
									// Same wait as the first cooking step: oven 0's cook time plus
									// one second of game time.
									_tutorialTimerLimit = GameData.Instance._kitchenMN._tempRareTimer[0] + 1.0f;
									_tutorialTimer = 0.0f;
									tutorialInit = true;
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										tutorialInit = false;
										_currentTutorialProgress = 19;
										Time.timeScale = 0.0f;
										_tutorialTimer = 0.0f;
										_btnClick = true;
									}
								}
								break;
							case 19:
								if( !tutorialInit ){
									ObjShowManage( true, false, false );
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE6_MENT0");
									tutorialInit = true;
								}
								break;
							case 20:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[2].transform.localPosition;
									ObjShowManage( false, true ,true );
									ColliderOnOff( 1, 2 );
									_tutorialTimer = 0.0f;
									_tutorialTimerLimit = 1.0f;
									tutorialInit = true;
									Time.timeScale = 0.0f;
									// Called once when the serving step is set up, before time is
									// resumed.
									GameData.Instance._managerMN.CountNeedFish();
								}else if( tutorialInit ){
									// Once the fish is finished the board is unblocked and time
									// resumes; this check repeats on each polling frame.
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishFin ){
										ColliderOnOff( 1, 1000 );
										Time.timeScale = 1.0f;
									}
									//튜토리얼 끝
									if( GameData.Instance._orderMN._currentOrderList.Count == 0 ){
										Time.timeScale = 0.0f;
										tutorialInit = false;
										_btnClick = true;
										_currentTutorialProgress = 21;
										_tutorialTimer = 0.0f;
									}
								}
								break;
							case 21:
								if( !tutorialInit ){
									ObjShowManage( false, true, false );
									ColliderOnOff( 1, 1000 );
									Time.timeScale = 1.0f;
									tutorialInit = true;
									_tutorialTimer = 0.0f;
									// Five seconds of game time at normal speed before the next
									// explanation.
									_tutorialTimerLimit = 5.0f;
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										tutorialInit = false;
										_btnClick = true;
										_currentTutorialProgress = 22;		
									}
								}
								break;
							case 22:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE7_MENT0");
									tutorialInit = true;
								}
								break;
							case 23:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									// Here the key goes through SentenceBuild before
									// Localization.Get, the reverse of the order used for the
									// confirmation popups.
									_mentLabel.text = Localization.Get( lb.SentenceBuild("TUTO_STEP0_TYPE7_MENT1") );
									tutorialInit = true;
								}
								break;
							case 24:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[4].transform.localPosition;
									ObjShowManage( false, true, true );
									ColliderOnOff( 1, 4);
									Time.timeScale = 0.0f;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Waits for the panel at _tweenPos[9] to open; step 29 waits
									// for the same panel to leave the origin, that is to close.
									if( _uiMN._tweenPos[9].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 25;
										_btnClick = true;
										tutorialInit = false;
									}
								}
								break;
							case 25:
								if( !tutorialInit ){
									ObjShowManage( true, false, false );
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE8_MENT0");
									tutorialInit = true;
								}
								break;
							case 26:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE8_MENT1");
									tutorialInit = true;
								}
								break;
							case 27:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE8_MENT2");
									tutorialInit = true;
								}
								break;
							case 28:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE8_MENT3");
									tutorialInit = true;
								}
								break;
							case 29:
								if( !tutorialInit ){
									ObjShowManage( false, true, true );
									_pointObj.transform.localPosition = _tutorialBtn[5].transform.localPosition;
									Time.timeScale = 0.0f;
									ColliderOnOff( 1, 5 );
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[9].transform.localPosition != new Vector3(0,0,0) ){
										_currentTutorialProgress = 30;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 30:
								if( !tutorialInit ){
									// Shows the completion or repeat message for lesson 0 and, on
									// a first clear, records the reward.
									TutorialReward(0); 
									tutorialInit = true;
								}
								break;
							case 31:
								// tutorialInit is not set here, so this block repeats on each
								// frame while the step stays current; SetTutorialList itself moves
								// progress back to 0.
								if( !tutorialInit ){
									_uiMN.ListOrder( _tutorialGroup, 1 , true );
									SetTutorialList();
									_btnClick = true;
								}
								break;
						}
						break;
					case 1:
						switch( _currentTutorialProgress ){
							case 0:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );				
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE0_MENT0");
									tutorialInit = true;
									// The first step of each lesson rebinds the next button, since
									// the explanation sequence or a previous lesson may have left
									// it pointing elsewhere.
									_nextBtn.functionName = "NextTutorialProgress";
								}
								break;
							case 1:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE0_MENT1");
									tutorialInit = true;
								}
								break;
							case 2:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE0_MENT2");
									tutorialInit = true;
								}
								break;
							case 3:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE0_MENT3");
									tutorialInit = true;
								}
								break;
							case 4:
								if( !tutorialInit ){
									ObjShowManage( false, true, true );
									Time.timeScale = 0.0f;
									ColliderOnOff( 1, 6 );
									_pointObj.transform.localPosition = _tutorialBtn[6].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[3].transform.localPosition == new Vector3(0f, 0f, 0f) ){
										_currentTutorialProgress = 5;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 5:
								if( !tutorialInit ){
									ObjShowManage(true ,false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE1_MENT0");
									tutorialInit = true;
								}
								break;
							case 6:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE2_MENT0");
									tutorialInit = true;
								}
								break;
							case 7:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE2_MENT1");
									// Grants 10000 gold so the hiring step that follows can be
									// afforded.
									GameData.Instance._gm.GoldGet(10000, true);
									tutorialInit = true;
								}
								break;
							case 8:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ColliderOnOff( 1, 8 );
									ObjShowManage( false, true, true );
									_pointObj.transform.localPosition = _tutorialBtn[8].transform.localPosition;
									tutorialInit = true;
								}else if(tutorialInit ){
									// The hire button worked once at least one interviewer exists;
									// only collider 1 stays enabled afterwards.
									if( GameData.Instance._staffMN._listInterviewer.Count > 0 ){
										ColliderOnOff( 1, 1000 );
										_currentTutorialProgress = 9;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 9:
								if( !tutorialInit ){
									// This check sits in the setup branch and tutorialInit is
									// never set, so it repeats each frame until the first
									// interviewer stops at (-210, 0, 0) and the step advances.
									if( GameData.Instance._staffMN._listInterviewer[0].transform.localPosition == new Vector3(-210f , 0f, 0f) ){
										_currentTutorialProgress = 10;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 10:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT0");
									tutorialInit = true;
								}
								break;
							case 11:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT1");
									tutorialInit = true;
								}
								break;
							case 12:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT2");
									tutorialInit = true;
								}
								break;
							case 13:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT3");
									tutorialInit = true;
								}
								break;
							case 14:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT4");
									tutorialInit = true;
								}
								break;
							case 15:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT5");
									tutorialInit = true;
								}
								break;
							case 16:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT6");
									tutorialInit = true;
								}
								break;
							case 17:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT7");
									tutorialInit = true;
								}
								break;
							case 18:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT8");
									tutorialInit = true;
								}
								break;
							case 19:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT9");
									tutorialInit = true;
								}
								break;
							case 20:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT10");
									tutorialInit = true;
								}
								break;
							case 21:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT11");
									tutorialInit = true;
								}
								break;
							case 22:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT12");
									tutorialInit = true;
								}
								break;
							case 23:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE3_MENT13");
									tutorialInit = true;
								}
								break;
							case 24:
								if( !tutorialInit ){
									ObjShowManage(false, true, false);
									_pointObj.transform.localPosition = _tutorialBtn[9].transform.localPosition;
									// Hands full control to the player for hiring: the top blocker
									// goes on, every tutorial collider goes off and the
									// full-screen collider is disabled.
									_topBlockCollider.enabled = true;
									ColliderOnOff( 1000, 1000 );
									_entireCollider.enabled = false;
									tutorialInit = true;
									// Emptied so any entry that appears means a hire made during
									// this step.
									GameData.Instance._staffMN._getStaffList.Clear();
								}else if( tutorialInit ){
									// Advances only after a hire and after the panel at
									// _tweenPos[4] is no longer active in the hierarchy.
									if( GameData.Instance._staffMN._getStaffList.Count > 0 ){
										_pointObj.SetActive(false);
										if( !_uiMN._tweenPos[4].gameObject.activeInHierarchy ){
											_currentTutorialProgress = 25;
											_entireCollider.enabled = true;
											tutorialInit = false;
											_btnClick = true;
										}
									}
								}
								break;
							case 25:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_topBlockCollider.enabled = false;
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE4_MENT0");
									tutorialInit = true;
								}
								break;
							case 26:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE4_MENT1");
									tutorialInit = true;
								}
								break;
							case 27:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE4_MENT2");
									tutorialInit = true;
								}
								break;
							case 28:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE5_MENT0");
									tutorialInit = true;
								}
								break;
							case 29:
								if( !tutorialInit ){
									// The key goes through SentenceBuild before lookup, as in
									// lesson 0's step 23.
									_mentLabel.text = Localization.Get( lb.SentenceBuild("TUTO_STEP1_TYPE5_MENT1") );
									tutorialInit = true;
								}
								break;
							case 30:
								if( !tutorialInit ){
									Time.timeScale = 0.0f;
									ObjShowManage( false, true ,true );
									ColliderOnOff( 1, 10 );
									_pointObj.transform.localPosition = _tutorialBtn[10].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[19].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 31;
										Time.timeScale = 0.0f;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 31:
								if( !tutorialInit ){
									ColliderOnOff( 1, 11 );
									_pointObj.transform.localPosition = _tutorialBtn[11].transform.localPosition;
									tutorialInit = true;
									// Marks this step's setup; step 31 sets it to 1 when the panel
									// closes.
									progress = 0;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[19].transform.localPosition != new Vector3(0,0,0) ){
										progress = 1;
										_currentTutorialProgress = 32;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 32:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE6_MENT0");
									tutorialInit = true;
								}
								break;
							case 33:
								if( !tutorialInit ){
									ObjShowManage( false, true, false );
									ColliderOnOff( 1, 1000);
									GameData.Instance._gameLoadingState = 4;
									GameData.Instance._currentClientComeDelay = 2.0f;
									Time.timeScale = 1.0f;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( GameData.Instance._orderMN._currentOrderList.Count > 0 ){
										GameData.Instance._gameLoadingState = 5;
										// Same single-customer setup as lesson 0, with a shorter
										// hold delay for further arrivals.
										GameData.Instance._currentClientComeDelay = 10000.0f;
										if( GameData.Instance._orderMN._currentOrderList[0].GetComponent<OrderObj>()._arrivedChk ){
											_currentTutorialProgress = 34;
											Time.timeScale = 0.0f;
											tutorialInit = false;
											_btnClick = true;
										}
									}
								}
								break;
							case 34:
								if( !tutorialInit ){
									ObjShowManage( false, true, true );
									ColliderOnOff( 1, 2 );
									_pointObj.transform.localPosition = _tutorialBtn[2].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[1].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 35;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 35:
								if( !tutorialInit ){
									ColliderOnOff( 1, 3 );
									_pointObj.transform.localPosition = _tutorialBtn[3].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Waits for the panel at _tweenPos[2] to move away from the
									// origin.
									if( _uiMN._tweenPos[2].transform.localPosition != new Vector3(0,0,0) ){
										Time.timeScale = 0.0f;
										_currentTutorialProgress = 36;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 36:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE7_MENT0");
									tutorialInit = true;
								}
								break;
							case 37:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE7_MENT1");
									tutorialInit = true;
								}
								break;
							case 38:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE7_MENT2");
									tutorialInit = true;
									// Resets the sub-phase counter read by step 39.
									progress = 0;
								}
								break;
							case 39:
								// Sub-phase 0 places the pointer on the oven and pauses; sub-phase
								// 1 polls until a fish is on oven 0, then resumes play and starts
								// a 28-second run.
								if( !tutorialInit ){
									if( progress == 0 ){
										_pointObj.transform.localPosition = _tutorialBtn[3].transform.localPosition;
										ObjShowManage(false, true, true);
										ColliderOnOff( 1, 3 );
										Time.timeScale = 0.0f;
										ovenItem = GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem;
										progress = 1;
									}else if( progress == 1 ){
										if( ovenItem._ovenState == OvenItmeMN.OvenState.fishOn ){
											tutorialInit = true;
											ObjShowManage(false, true, false);
											ColliderOnOff( 1, 1000 );
											Time.timeScale = 1.0f;	
											_tutorialTimer = 0.0f;
											GameData.Instance._managerMN.CountNeedFish();
											// Twenty-eight seconds of game time in which the
											// player handles orders with the board open.
											_tutorialTimerLimit = 28.0f;
										}
									}
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										// Sends every current customer away once the run ends.
										for( int i=0; i < GameData.Instance._orderMN._currentOrderList.Count; i++ ){
											OrderObj order = GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>();
											order.ExitClient();	
										}
										// Re-reads oven 0's item and resets it, clearing the oven
										// before the next explanation.
										ovenItem = GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem;
										ovenItem.ResetOvenItem(false);
										
										_currentTutorialProgress = 40;
										_tutorialTimer = 0.0f;
										Time.timeScale = 0.0f;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 40:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE8_MENT0");
									tutorialInit = true;
								}
								break;
							case 41:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE8_MENT1");
									// Another 10000 gold for the second hire in this lesson.
									GameData.Instance._gm.GoldGet(10000, true);
									tutorialInit = true;
								}
								break;
							case 42:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 6 );
									_pointObj.transform.localPosition = _tutorialBtn[6].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[3].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 43;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 43:
								if( !tutorialInit ){
									ColliderOnOff( 1, 8 );
									ObjShowManage(false, true, true);
									_pointObj.transform.localPosition = _tutorialBtn[8].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( GameData.Instance._staffMN._listInterviewer.Count > 0 ){
										ColliderOnOff( 1, 1000 );
										_currentTutorialProgress = 44;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 44:
								if( !tutorialInit ){
									// Like step 9, this check runs on each frame in the setup
									// branch until the new interviewer reaches (-210, 0, 0); only
									// then does the hire setup run.
									if( GameData.Instance._staffMN._listInterviewer[0].transform.localPosition == new Vector3(-210f , 0f, 0f) ){
										ObjShowManage(false, true, false);
										_pointObj.transform.localPosition = _tutorialBtn[9].transform.localPosition;
										ColliderOnOff( 1000, 1000 );
										_topBlockCollider.enabled = true;
										_entireCollider.enabled = false;
										tutorialInit = true;                        
										staffCountBeforeHire = GameData.Instance._staffMN._getStaffList.Count;
									}
								}else if( tutorialInit ){
									// Waits for one more hire here, however many the earlier free
									// step made.
									if( GameData.Instance._staffMN._getStaffList.Count > staffCountBeforeHire ){
										_pointObj.SetActive(false);
										// The step advances only once the staff panel at
										// _tweenPos[4] has closed, even if the hire already
										// happened.
										if( !_uiMN._tweenPos[4].gameObject.activeInHierarchy ){
											_entireCollider.enabled = true;
											_topBlockCollider.enabled = false;
											_currentTutorialProgress = 45;
											tutorialInit = false;
											_btnClick = true;
										}
									}
								}
								break;
							case 45:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE9_MENT0");
									tutorialInit = true;
								}
								break;
							case 46:
								if( !tutorialInit ){
									ColliderOnOff( 1, 13 );
									ObjShowManage(false, true, true);
									_pointObj.transform.localPosition = _tutorialBtn[13].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									// When the manager is hired, the staff info popup is opened
									// and the game paused before the next explanation.
									if( GameData.Instance._managerMN.isManagerHire ){
										GameData.Instance._managerMN.OpenStaffInfoPopup();
										_currentTutorialProgress = 47;
										Time.timeScale = 0.0f;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 47:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE10_MENT0");
									tutorialInit = true;
								}
								break;
							case 48:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT0");
									tutorialInit = true;
								}
								break;
							case 49:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT1");
									tutorialInit = true;
								}
								break;
							case 50:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT2");
									tutorialInit = true;
								}
								break;
							case 51:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT3");
									tutorialInit = true;
								}
								break;
							case 52:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT4");
									tutorialInit = true;
								}
								break;
							case 53:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT5");
									tutorialInit = true;
								}
								break;
							case 54:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE11_MENT6");
									tutorialInit = true;
								}
								break;
							case 55:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 35 );
									// Button 35 is the target here; the step waits for the panel
									// at _tweenPos[3] to move away from the origin.
									_pointObj.transform.localPosition = _tutorialBtn[35].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[3].transform.localPosition != new Vector3(0,0,0) ){
										_currentTutorialProgress = 56;
										Time.timeScale = 0.0f;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 56:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP1_TYPE12_MENT0");
									tutorialInit = true;
								}							
								break;
							case 57:
								if( !tutorialInit ){
									// Shows the completion or repeat message for lesson 1 and
									// records the reward on a first clear.
									TutorialReward(1);
									tutorialInit = true;
								}
								break;
							case 58:
								if( !tutorialInit ){
									_uiMN.ListOrder( _tutorialGroup, 1, true );
									SetTutorialList();
								}
								break;
						}
						break;
					case 2:
						switch( _currentTutorialProgress ){
							case 0:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE0_MENT0");
									tutorialInit = true;
									_nextBtn.functionName = "NextTutorialProgress";
								}
								break;
							case 1:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE0_MENT1");
									tutorialInit = true;
								}
								break;
							case 2:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE0_MENT2");
									tutorialInit = true;
								}
								break;
							case 3:
								if( !tutorialInit ){
									ObjShowManage( false, true, true );
									ColliderOnOff( 1, 16 );
									// The pointer is rotated about the z axis for this target;
									// step 4 puts the rotation back to 0.
									_pointObj.transform.localRotation=Quaternion.Euler(0, 0, 105.94f);
									_pointObj.transform.localPosition = _tutorialBtn[16].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[12].transform.localPosition == new Vector3(0,0,0)){
										tutorialInit = false;
										_currentTutorialProgress = 4;
										_btnClick = true;
									}
								}
								break;
							case 4:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									_pointObj.transform.localRotation=Quaternion.Euler(0, 0, 0);
									ObjShowManage( true, false, false );
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE1_MENT0");
									tutorialInit = true;
								}
								break;
							case 5:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE1_MENT1");
									tutorialInit = true;
								}
								break;
							case 6:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE1_MENT2");
									tutorialInit = true;
								}
								break;
							case 7:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE1_MENT3");
									tutorialInit = true;
								}
								break;
							case 8:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE2_MENT0");
									_pointObj.SetActive(true);
									// The pointer only marks button 17 while the text is read; the
									// colliders stay as the previous step left them.
									_pointObj.transform.localPosition = _tutorialBtn[17].transform.localPosition;
									tutorialInit = true;
								}
								break;
							case 9:
								if( !tutorialInit ){
									_pointObj.SetActive(false);
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE2_MENT1");
									tutorialInit = true;
								}
								break;
							case 10:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP2_TYPE2_MENT2");
									tutorialInit = true;
								}
								break;
							case 11:
								if( !tutorialInit ){
									ObjShowManage( false, true, true );
									ColliderOnOff( 1, 18 );
									_pointObj.transform.localPosition = _tutorialBtn[18].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Waits for the panel at _tweenPos[12], opened in step 3, to
									// move away from the origin.
									if( _uiMN._tweenPos[12].transform.localPosition != new Vector3(0,0,0)){
										tutorialInit = false;
										_currentTutorialProgress = 12;
										_btnClick = true;
									}
								}
								break;
							case 12:
								if( !tutorialInit ){
									// Shows the completion or repeat message for lesson 2 and
									// records the reward on a first clear.
									TutorialReward(2);
									tutorialInit = true;
								}
								break;
							case 13:
								if( !tutorialInit ){
									_uiMN.ListOrder( _tutorialGroup, 1, true );
									SetTutorialList();
								}
								break;
							
						}
						break;
					case 3:
						switch( _currentTutorialProgress ){
							case 0:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE0_MENT0");
									tutorialInit = true;
									_nextBtn.functionName = "NextTutorialProgress";
								}
								break;
							case 1:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE0_MENT1");
									tutorialInit = true;
								}
								break;
							case 2:
								if( !tutorialInit ){
									_pointObj.SetActive(false);
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE0_MENT2");
									tutorialInit = true;
								}
								break;
							case 3:
								if( !tutorialInit ){
									ColliderOnOff( 0, 1000 );
									ObjShowManage(true , false, false);
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE1_MENT0");
									tutorialInit = true;
								}
								break;
							case 4:
								if( !tutorialInit ){
									ObjShowManage(false , true, true);
									ColliderOnOff( 1, 34 ); 
									// Grants 50000 gold so the oven space can be bought.
									GameData.Instance._gm.GoldGet(50000, true);
									_pointObj.transform.localPosition = _tutorialBtn[34].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Holds the game paused on every polling frame until oven
									// space 2 is recorded as purchased in player data.
									Time.timeScale = 0.0f;
									if( GameData.Instance._playerData._ovenSpaceDataDic[2].purchased ){
										_currentTutorialProgress = 5;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 5:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE2_MENT0");
									tutorialInit = true;
									// The lock is set during setup as well, so the next press
									// waits out the delay after this text appears.
									_btnClick = true;
								}else if( tutorialInit ){
									// Keeps time paused on every frame while this text is shown.
									Time.timeScale = 0.0f;
								}
								break;
							case 6:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE2_MENT1");
									tutorialInit = true;
								}
								break;
							case 7:
								if( !tutorialInit ){
									ObjShowManage(false , true, true);
									ColliderOnOff( 1, 22 ); 
									_pointObj.transform.localPosition = _tutorialBtn[22].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){	
									if( _uiMN._tweenPos[0].transform.localPosition == new Vector3(0f, 0f, 0f) ){
										_currentTutorialProgress = 8;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 8:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE2_MENT2");
									// A second 50000 gold grant for buying the oven item.
									GameData.Instance._gm.GoldGet(50000, true);
									tutorialInit = true;
									_btnClick = true;
								}
								break;
							case 9:
								if( !tutorialInit ){
									ObjShowManage(false , true, true);
									ColliderOnOff( 1, 23 ); 
									_pointObj.transform.localPosition = _tutorialBtn[23].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){	
									// Advances when the kitchen's selected oven item index becomes
									// 1.
									if( GameData.Instance._kitchenMN.currentSelectOvenItem == 1 ){
										_currentTutorialProgress = 10;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 10:
								if( !tutorialInit ){
									ColliderOnOff( 1, 24 ); 
									_pointObj.transform.localPosition = _tutorialBtn[24].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){	
									if( _uiMN._tweenPos[0].transform.localPosition != new Vector3(0f, 0f, 0f) ){
										Time.timeScale = 0.0f;
										_currentTutorialProgress = 11;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 11:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE3_MENT0");
									tutorialInit = true;
								}
								break;
							case 12:
								if( !tutorialInit ){
									ObjShowManage(false , false, false);
									ColliderOnOff( 1, 1000 );
									Time.timeScale = 1.0f;
									GameData.Instance._gameLoadingState = 4;
									GameData.Instance._currentClientComeDelay = 2.0f;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Same single-customer setup as earlier lessons, here waiting
									// for at least one order whose customer has arrived.
									if( GameData.Instance._orderMN._currentOrderList.Count >= 1 ){
										if( GameData.Instance._orderMN._currentOrderList[0].GetComponent<OrderObj>()._arrivedChk ){
											GameData.Instance._currentClientComeDelay = 100000.0f;
											Time.timeScale = 0.0f;
											GameData.Instance._gameLoadingState = 5;
											_currentTutorialProgress = 13;
											tutorialInit = false;
											_btnClick = true;
										}
									}							
								}
								break;
							case 13:
								if( !tutorialInit ){
									ObjShowManage(false , true, true);
									_pointObj.transform.localPosition = _tutorialBtn[36].transform.localPosition;
									ColliderOnOff( 1, 36 );
									tutorialInit = true;
								}else if( tutorialInit ){	
									if( _uiMN._tweenPos[1].transform.localPosition == new Vector3(0f, 0f, 0f) ){
										_currentTutorialProgress = 14;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 14:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[3].transform.localPosition;
									ColliderOnOff( 1, 3 );
									ObjShowManage(false , true, true);
									tutorialInit = true;
									// From here the lesson works with the second oven space.
									ovenItem = GameData.Instance._kitchenMN._ovenSpace[1].GetComponent<EmptyOvenMN>()._ovenItem;
								}else if( tutorialInit ){
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishOn ){
										_currentTutorialProgress = 15;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 15:
								if( !tutorialInit ){
									ColliderOnOff( 1, 1000 );
									ObjShowManage(false , true, false);
									tutorialInit = true;
									Time.timeScale = 1.0f;
									_tutorialTimer = 0.0f;
									// Waits one second longer than the second oven's cook time, in
									// game time.
									_tutorialTimerLimit = GameData.Instance._kitchenMN._tempRareTimer[1] + 1.0f;
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										_currentTutorialProgress = 16;
										tutorialInit = false;
										_btnClick = true;
										Time.timeScale = 0.0f;
										_tutorialTimer = 0.0f;
									}
								}
								break;
							case 16:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[36].transform.localPosition;
									ObjShowManage( false, true ,true );
									// Reuses the flip instruction text from lesson 0.
									_mentLabel.text = Localization.Get("TUTO_STEP0_TYPE4_MENT0");
									ColliderOnOff( 1, 36 );
									Time.timeScale = 0.0f;
									ovenItem = GameData.Instance._kitchenMN._ovenSpace[1].GetComponent<EmptyOvenMN>()._ovenItem;
									tutorialInit = true;
								}else if( tutorialInit){
									// While the fish turns, collider 0 stays enabled, buttons 1
									// and 36 are disabled and time resumes so the turn can finish.
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishRotate ){
										_tutorialBtn[0].enabled = true;
										_tutorialBtn[1].enabled = false;
										_tutorialBtn[36].enabled = false;
										Time.timeScale = 1.0f;
									}
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishGrilledBack ){
										tutorialInit = false;
										_btnClick = true;
										_currentTutorialProgress = 17;
									}
								}
								break;
							case 17:
								if( !tutorialInit ){
									ObjShowManage(false , true, false);
									Time.timeScale = 1.0f;
									ColliderOnOff( 1, 1000 );
									_tutorialTimerLimit = GameData.Instance._kitchenMN._tempRareTimer[1] + 1.0f;
									_tutorialTimer = 0.0f;
									tutorialInit = true;
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										tutorialInit = false;
										_currentTutorialProgress = 18;
										Time.timeScale = 0.0f;
										_tutorialTimer = 0.0f;
										_btnClick = true;
										// Updates the needed-fish count once cooking ends, before
										// serving.
										GameData.Instance._managerMN.CountNeedFish();
									}
								}
								break;
							case 18:
								if( !tutorialInit ){
									_pointObj.transform.localPosition = _tutorialBtn[36].transform.localPosition;
									ObjShowManage( false, true ,true );
									ColliderOnOff( 1, 36 );
									_tutorialTimer = 0.0f;
									// This 4-second limit, with the timer reset here, is what step
									// 19 counts against when entered from this step.
									_tutorialTimerLimit = 4.0f;
									tutorialInit = true;
									Time.timeScale = 0.0f;
									ovenItem = GameData.Instance._kitchenMN._ovenSpace[1].GetComponent<EmptyOvenMN>()._ovenItem;
								}else if( tutorialInit ){
									// Progress moves to 19 while tutorialInit stays true, so step
									// 19's setup is skipped and its waiting branch runs at normal
									// speed on the next frame.
									if( ovenItem._ovenState == OvenItmeMN.OvenState.fishFin ){
										ColliderOnOff( 1, 1000 );
										_currentTutorialProgress = 19;
										Time.timeScale = 1.0f;
									}
								}
								break;
							case 19:
								if( !tutorialInit ){
									ObjShowManage( false, true, false );
									ColliderOnOff( 1, 1000 );
									Time.timeScale = 1.0f;
									tutorialInit = true;
									_tutorialTimer = 0.0f;
									// Applies only when step 19 runs its own setup; entered from
									// step 18 it keeps that step's limit.
									_tutorialTimerLimit = 2.0f;
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if( _tutorialTimer > _tutorialTimerLimit ){
										tutorialInit = false;
										_btnClick = true;
										_currentTutorialProgress = 20;		
									}
								}
								break;
							case 20:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE4_MENT0");
									tutorialInit = true;
								}
								break;
							case 21:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE4_MENT1");
									tutorialInit = true;
								
									// Orders without an OrderObj component are skipped; the list
									// is cleared afterwards either way.
									for( int i=0; i < GameData.Instance._orderMN._currentOrderList.Count; i++ ){
										if( GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>() != null ){
											OrderObj order = GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>();
											order.ResetClient();
										}
									}
									GameData.Instance._orderMN._currentOrderList.Clear();
								}
								break;
							case 22:
								if( !tutorialInit ){
									// Closes any open popups before the explanation resumes.
									GameData.Instance._uiMN.CloseAllPopup();
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE5_MENT0");
									tutorialInit = true;
								}
								break;
							case 23:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE5_MENT1");
									tutorialInit = true;
								}
								break;
							case 24:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE5_MENT2");
									tutorialInit = true;
								}
								break;
							case 25:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE5_MENT3");
									// Gold grant before the upgrade part of this lesson.
									GameData.Instance._gm.GoldGet(10000, true);
									tutorialInit = true;
								}
								break;
							case 26:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 25 );
									_pointObj.transform.localPosition = _tutorialBtn[25].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[0].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 27;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 27:
								if( !tutorialInit ){
									ColliderOnOff( 1, 26 );
									_pointObj.transform.localPosition = _tutorialBtn[26].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Advances when the kitchen's selected oven item index becomes
									// 3.
									if( GameData.Instance._kitchenMN.currentSelectOvenItem == 3 ){
										_currentTutorialProgress = 28;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 28:
								if( !tutorialInit ){
									ColliderOnOff( 1, 24 );
									_pointObj.transform.localPosition = _tutorialBtn[24].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[0].transform.localPosition != new Vector3(0,0,0) ){
										_currentTutorialProgress = 29;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 29:
								if( !tutorialInit ){
									// Reuses the panel-closed check from step 28; it stays
									// satisfied as long as the panel at _tweenPos[0] remains away
									// from the origin.
									ColliderOnOff( 1, 28 );
									_pointObj.transform.localPosition = _tutorialBtn[28].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									if( _uiMN._tweenPos[0].transform.localPosition != new Vector3(0,0,0) ){
										_currentTutorialProgress = 30;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 30:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE5_MENT4");
									tutorialInit = true;
								}
								break;
							case 31:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 28 );
									_pointObj.transform.localPosition = _tutorialBtn[28].transform.localPosition;
									Time.timeScale = 1.0f;
									_tutorialTimer = 0.0f;
									// Five seconds of game time with the pointer on button 28,
									// then the game pauses.
									_tutorialTimerLimit = 5.0f;
									tutorialInit = true;	
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									if(_tutorialTimer > _tutorialTimerLimit ){
										_tutorialTimer = 0.0f;
										Time.timeScale = 0.0f;
										_currentTutorialProgress = 32;
										tutorialInit = false;
										_btnClick = true;	
									}
								}
								break;
							case 32:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE6_MENT0");
									tutorialInit = true;
								}
								break;
							case 33:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 19 );
									_pointObj.transform.localPosition = _tutorialBtn[19].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){
									// Waits for the panel at _tweenPos[2] to reach the origin.
									if( _uiMN._tweenPos[2].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 34;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 34:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE6_MENT1");
									tutorialInit = true;
								}
								break;
							case 35:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE6_MENT2");
									tutorialInit = true;
								}
								break;
							case 36:
								if( !tutorialInit ){
									GameData.Instance._uiMN.CloseAllPopup();
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;	
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE7_MENT0");
									tutorialInit = true;
								}
								break;
							case 37:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP3_TYPE7_MENT1");
									tutorialInit = true;
								}
								break;
							case 38:
								if( !tutorialInit ){
									// Shows the completion or repeat message for lesson 3 and
									// records the reward on a first clear.
									TutorialReward(3);
									tutorialInit = true;
								}
								break;
							case 39:
								if( !tutorialInit ){
									_uiMN.ListOrder( _tutorialGroup, 1, true );
									SetTutorialList();
								}
								break;
							
						}
						break;
					case 4:
						switch( _currentTutorialProgress ){
							case 0:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP4_TYPE0_MENT0");
									tutorialInit = true;
									_nextBtn.functionName = "NextTutorialProgress";
								}
								break;
							case 1:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP4_TYPE0_MENT1");
									tutorialInit = true;
								}
								break;
							case 2:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 29 ); 
									_pointObj.transform.localPosition = _tutorialBtn[29].transform.localPosition;
									tutorialInit = true;
								}else if( tutorialInit ){	
									// Waits for the panel at _tweenPos[13] to reach the origin.
									if(_uiMN._tweenPos[13].transform.localPosition == new Vector3(0,0,0)){
										_currentTutorialProgress = 3;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 3:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									ColliderOnOff( 0, 1000 );
									Time.timeScale = 0.0f;
									_mentLabel.text = Localization.Get("TUTO_STEP4_TYPE1_MENT0");
									tutorialInit = true;
								}
								break;
							case 4:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP4_TYPE1_MENT1");
									tutorialInit = true;
								}
								break;
							case 5:
								if( !tutorialInit ){
									// The text key here is TYPE2_MENT1 and follows TYPE1_MENT1
									// directly.
									_mentLabel.text = Localization.Get("TUTO_STEP4_TYPE2_MENT1");					
									tutorialInit = true;
								}
								break;
							case 6:
								if( !tutorialInit ){
									_uiMN.CloseAllPopup();
									// Popups are closed before the lesson 4 reward message is
									// shown.
									TutorialReward(4);
									tutorialInit = true;
								}
								break;
							case 7:
								if( !tutorialInit ){
									_uiMN.ListOrder( _tutorialGroup, 1, true );
									SetTutorialList();
								}
								break;
							
						}
						break;
						
					
					//튜토리얼 파산제
					case 5:
						// The bankruptcy lesson; its text keys are numbered STEP6 though the
						// lesson index is 5.
						switch( _currentTutorialProgress ){
							case 0:
								if( !tutorialInit ){
									ObjShowManage(true , false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT0");
									tutorialInit = true;
									_nextBtn.functionName = "NextTutorialProgress";
								}
								break;
							case 1:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT1");
									tutorialInit = true;
								}
								break;
							case 2:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT2");
									tutorialInit = true;
								}
								break;
							case 3:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT3");
									tutorialInit = true;
								}
								break;
							case 4:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT4");
									tutorialInit = true;
								}
								break;
							case 5:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT5");
									tutorialInit = true;
								}
								break;
							case 6:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT6");
									tutorialInit = true;
								}
								break;
							case 7:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT7");
									tutorialInit = true;
								}
								break;
							case 8:
								if( !tutorialInit ){
									ObjShowManage(false, true, false);
									ColliderOnOff( 1, 1000 );
									Time.timeScale = 1.0f;
									GameData.Instance._gameLoadingState = 4;
									// The huge delay keeps new customers from arriving while the
									// money runs out.
									GameData.Instance._currentClientComeDelay = 1000000.0f;
									_tutorialTimer = 0.0f;
									_tutorialTimerLimit = 1.0f;
									tutorialInit = true;
									// Gold is set outright so the drain starts from a known
									// balance. If GoldGet adds its argument, 10000 becomes 7000 at
									// once and then 4000, 1000 and -2000 on the next ticks.
									GameData.Instance._playerData.gold = 10000;
									GameData.Instance._gm.GoldGet(-3000, true);
								}else if( tutorialInit ){
									_tutorialTimer += Time.deltaTime;
									// One tick per second of game time; the step ends on the tick
									// that leaves gold at 0 or below.
									if(_tutorialTimer > _tutorialTimerLimit){
										GameData.Instance._gm.GoldGet(-3000, true);
										if(GameData.Instance._playerData.gold <= 0)	{
											_currentTutorialProgress = 9;
											tutorialInit = false;
											_btnClick = true;
										}
										_tutorialTimer = 0.0f;	
									}
								}
								break;
							case 9:
								if( !tutorialInit ){
									ObjShowManage(false, true, false);
									ColliderOnOff( 1, 1000 );
									Time.timeScale = 1.0f;
									GameData.Instance._gameLoadingState = 4;
									// Arms the one-time pointer setup in the polling branch below.
									bankruptcyChk = true;
									tutorialInit = true;
								}else if( tutorialInit ){
									// bankruptcyChk makes the pointer setup run once, at the
									// first frame the bankruptcy panel is active.
									if( _uiMN._tweenPos[20].gameObject.activeInHierarchy && bankruptcyChk ){
										_pointObj.SetActive(true);
										ColliderOnOff( 1, 37 );
										_pointObj.transform.localPosition = _tutorialBtn[37].transform.localPosition;
										bankruptcyChk = false;
									}
									// Jumps from 9 straight to 12 once the panel at _tweenPos[14]
									// reaches the origin; this lesson has no steps 10 or 11.
									if( _uiMN._tweenPos[14].transform.localPosition == new Vector3(0,0,0) ){
										_currentTutorialProgress = 12;
										tutorialInit = false;
										_btnClick = true;
									}
								}
								break;
							case 12:
								if( !tutorialInit ){
									// Turns the timer sound off during setup and again on every
									// later frame of this step.
									GameData.Instance._soundMN.TimerSound(false);
									ObjShowManage(true, false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT9");
									tutorialInit = true;
								}else if( tutorialInit ){
									GameData.Instance._soundMN.TimerSound(false);
								}
								break;
							case 13:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT10");
									tutorialInit = true;
								}	
								break;
							case 14:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT11");
									tutorialInit = true;
								}
								break;
							case 15:
								if( !tutorialInit ){
									ObjShowManage(false, true, true);
									ColliderOnOff( 1, 33 );
									_pointObj.transform.localPosition = _tutorialBtn[33].transform.localPosition;
									// Clears the speech text while the pointer shows the button to
									// press.
									_mentLabel.text = "";
									tutorialInit = true;
								}else if( tutorialInit ){
									// Waits for the panel at _tweenPos[14] to leave the origin,
									// then pauses.
									if( _uiMN._tweenPos[14].transform.localPosition != new Vector3(0,0,0) ){
										_currentTutorialProgress = 16;
										tutorialInit = false;
										_btnClick = true;
										Time.timeScale = 0.0f;
									}
								}
								break;
							case 16:
								if( !tutorialInit ){
									ObjShowManage(true, false, false);
									Time.timeScale = 0.0f;
									ColliderOnOff( 0, 1000 );
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT12");
									tutorialInit = true;
								}
								break;
							case 17:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT13");
									tutorialInit = true;
								}
								break;
							case 18:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT14");
									tutorialInit = true;
								}
								break;
							case 19:
								if( !tutorialInit ){
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT15");
									tutorialInit = true;
								}
								break;
							case 20:
								if( !tutorialInit ){
									// Lesson 5's reward message; a first clear saves tutorialStep
									// as 6, which NextTutorialStep treats as all lessons done.
									TutorialReward(5);
									tutorialInit = true;
								}	
								break;
							case 21:
								if( !tutorialInit ){
									// One more text step follows the reward before returning to
									// the list.
									_mentLabel.text = Localization.Get("TUTO_STEP6_TYPE0_MENT16");
									tutorialInit = true;
								}
								break;
							case 22:
								if( !tutorialInit ){
									_uiMN.ListOrder( _tutorialGroup, 1, true );
									SetTutorialList();
								}
								break;
						}
						break;
				}
			}else if( tutorialExplainInit ){
				// The explanation sequence only shows text and moves _pointObj_Simple; it never
				// changes colliders or game state, and only step 0 pauses time.
				switch( _currentTutorialProgress ){
					case 0:
						if( !tutorialInit ){
							_pointObj_Simple.SetActive(false);
							Time.timeScale = 0.0f;
							_mentLabel_Simple.text = Localization.Get("STOTU_1");
							tutorialInit = true;
						}
						break;
					case 1:
						if( !tutorialInit ){
							_pointObj_Simple.SetActive(false);
							_mentLabel_Simple.text = Localization.Get("STOTU_2");
							tutorialInit = true;
						}
						break;
					case 2:
						if( !tutorialInit ){
							// The simple pointer is rotated for steps 2 to 12; step 13 puts it
							// back to 0.
							_pointObj_Simple.transform.localRotation=Quaternion.Euler(0, 0, 105.94f);
							_pointObj_Simple.transform.localPosition = _pointPos[0].localPosition;
							_pointObj_Simple.SetActive(true);
							_mentLabel_Simple.text = Localization.Get("STOTU_3");
							tutorialInit = true;
						}
						break;
					case 3:
						if( !tutorialInit ){
							_pointObj_Simple.transform.localPosition = _pointPos[1].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_4");
							tutorialInit = true;
						}
						break;
					case 4:
						if( !tutorialInit ){
							_pointObj_Simple.transform.localPosition = _pointPos[2].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_5");
							tutorialInit = true;
						}
						break;
					case 5:
						if( !tutorialInit ){
							_pointObj_Simple.transform.localPosition = _pointPos[3].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_6");
							tutorialInit = true;
						}
						break;
					case 6:
						if( !tutorialInit ){
							_pointObj_Simple.transform.localPosition = _pointPos[4].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_7");
							tutorialInit = true;
						}
						break;
					case 7:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[5].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_8");
							tutorialInit = true;
						}
						break;
					case 8:
						if( !tutorialInit ){
							_pointObj_Simple.transform.localPosition = _pointPos[6].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_9");
							tutorialInit = true;
						}
						break;
					case 9:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[7].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_10");
							tutorialInit = true;
						}
						break;
					case 10:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[8].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_11");
							tutorialInit = true;
						}
						break;
					case 11:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[9].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_12");
							tutorialInit = true;
						}
						break;
					case 12:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[10].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_13");
							tutorialInit = true;
						}
						break;
					case 13:
						if(!tutorialInit){
							_pointObj_Simple.transform.localRotation=Quaternion.Euler(0, 0, 0.0f);
							_pointObj_Simple.transform.localPosition = _pointPos[11].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_14");
							tutorialInit = true;
						}
						break;
					case 14:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[12].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_15");
							tutorialInit = true;
						}
						break;
					case 15:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[13].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_16");
							tutorialInit = true;
						}
						break;
					case 16:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[14].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_17");
							tutorialInit = true;
						}
						break;
					case 17:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[15].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_18");
							tutorialInit = true;
						}
						break;
					case 18:
						if(!tutorialInit){
							// Steps 18 and 19 read _pointPos[17] and then _pointPos[16], so those
							// two entries are used out of list order.
							_pointObj_Simple.transform.localPosition = _pointPos[17].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_19");
							tutorialInit = true;
						}
						break;
					case 19:
						if(!tutorialInit){
							_pointObj_Simple.transform.localPosition = _pointPos[16].localPosition;
							_mentLabel_Simple.text = Localization.Get("STOTU_20");
							tutorialInit = true;
						}
						break;
					case 20:
						if(!tutorialInit){
							_pointObj_Simple.SetActive(false);
							_mentLabel_Simple.text = Localization.Get("STOTU_21");
							tutorialInit = true;
						}
						break;
					case 21:
						if(!tutorialInit){
							// Ends the explanation: the lesson state machine takes over at step 0
							// with tutorialInit already true, and the list index passed to
							// ListOrder is 3.
							_currentTutorialProgress = 0;
							tutorialExplainInit = false;
							tutorialInit = true;
							_uiMN.ListOrder( _tutorialGroup, 3, true );
						}
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the lesson list, using the same calls as the end of each lesson.
	/// </summary>
	public void StartDeepTutorial()
	{
		_uiMN.ListOrder( _tutorialGroup, 1, true );
		SetTutorialList();			
	}
	
	/// <summary>
	/// Abandons the current lesson or the explanation, clears its side effects and returns to a
	/// paused list screen.
	/// </summary>
	public void SkipTutorial()
	{
		// Makes whichever step is entered next run its setup.
		tutorialInit = false;	

		switch( _currentTutorialType ){
			case 0:
				// Lessons 0 and 1 cook on oven 0, so that oven's item is reset.
				GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem.ResetOvenItem(true);	
				break;
			case 1:
				GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem.ResetOvenItem(true);	
				break;
			case 2:
				break;
			case 3:
				// Lesson 3 may have bought ovens 3 and 4; each one with a nonzero type is reset
				// and has its item removed.
				if( GameData.Instance._kitchenMN._ovenSpace[3].GetComponent<EmptyOvenMN>()._typeOven > 0 ){
					GameData.Instance._kitchenMN._ovenSpace[3].GetComponent<EmptyOvenMN>()._ovenItem.ResetOvenItem(true);
					GameData.Instance._kitchenMN._ovenSpace[3].GetComponent<EmptyOvenMN>().DeleteItemDone();
				}
				if( GameData.Instance._kitchenMN._ovenSpace[4].GetComponent<EmptyOvenMN>()._typeOven > 0 ){
					GameData.Instance._kitchenMN._ovenSpace[4].GetComponent<EmptyOvenMN>()._ovenItem.ResetOvenItem(true);
					GameData.Instance._kitchenMN._ovenSpace[4].GetComponent<EmptyOvenMN>().DeleteItemDone();
				}	
				break;
			case 4:
				break;
			case 5:
				break;
		}
		
		//손님나가게
		if( GameData.Instance._orderMN._currentOrderList.Count > 0 ){
			for( int i=0; i<GameData.Instance._orderMN._currentOrderList.Count; i++ ){
				GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>().ResetClient();
			}
			GameData.Instance._orderMN._currentOrderList.Clear();
		}
		_uiMN.CloseAllPopup();
		
		// Skipping the explanation only leaves it; skipping a lesson also saves the next lesson
		// number as the current step.
		if( tutorialExplainInit ){
			_uiMN.ListOrder( _tutorialGroup, 3, true );
			tutorialExplainInit = false;
		}else{
			_uiMN.ListOrder( _tutorialGroup, 1, true );
			// The skipped lesson is not marked in _tutorialChk, so no reward is recorded for it.
			GameData.Instance._playerData.tutorialStep++;
			GameData.Instance._playerData.tutorialProgress = 0;
			GameData.Instance._gameLoadingState = 0;
			SetTutorialList();
		}
		_currentTutorialProgress = 0;
		// The list screen is left paused.
		Time.timeScale = 0.0f;
	}
	
	/// <summary>
	/// Opens a confirmation notice and passes this object with the name TutorialStartDone for the
	/// answer.
	/// </summary>
	public void TutorialStart()
	{
		string s = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("TUTO_PROGRESS_CHK"));
		GameData.Instance._uiMN.NoticePopupOpen(1, s , gameObject, "TutorialStartDone", 0 );		
	}
	
	/// <summary>
	/// Runs after the start confirmation. The live game is saved first, then LoadOtherData reloads
	/// state in tutorial mode, since _isNowTutorial is set beforehand.
	/// </summary>
	public void TutorialStartDone()
	{
		// Hides the god-bless tween object and clears the diamond count carried out of the
		// tutorial.
		GameData.Instance._godBlessMN._godBlessTween[1].gameObject.SetActive(false);
		GameData.Instance._tutorialDia = 0;
		GameData.Instance.SaveData();
		GameData.Instance._isNowTutorial = true;
		GameData.Instance._uiMN.CloseAllPopup();
		GameData.Instance._uiMN.CloseAllNoticePopup();
		GameData.Instance._gm.ResetAllEvent();
		StartCoroutine( LoadOtherData() );
	}
	
	/// <summary>
	/// Puts the game into the tutorial starting state: refreshes the dust label, runs the
	/// bankruptcy reset, saves the tutorial data and grants 20000 gold.
	/// </summary>
	public void InitTutorialData()
	{
		// N1 formats with one decimal and group separators, so 1234.56 shows as 1,234.6 in an
		// invariant-style culture.
		_uiMN._labelList[6].text = GameData.Instance._playerData.microDust.ToString("N1");
		GameData.Instance._taxMN.Bankurupcy();
		GameData.Instance.SaveDataTuto();
		GameData.Instance._gm.GoldGet(20000, true);
		_uiMN.CloseAllPopup();
	}
	
	/// <summary>
	/// Opens a confirmation notice that names EndTutorialDone for the answer.
	/// </summary>
	public void EndTutorial() 
	{
		string s = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("TUTO_END_CHK"));
		_uiMN.NoticePopupOpen(1, s , gameObject, "EndTutorialDone", 0 );	
	}
	
	/// <summary>
	/// Leaves tutorial mode: re-enables the colliders, sends away customers, carries up to 7
	/// diamonds out, restores the scene, saves and reloads.
	/// </summary>
	public void EndTutorialDone()
	{
		_tutorialBoxEntire.enabled = false;
		// Every tutorial collider is switched back on so the restored scene is fully clickable.
		for( int i=0; i<_tutorialBtn.Count; i++ ){
			_tutorialBtn[i].enabled = true;
		}
		Time.timeScale = 0.0f;
		GameData.Instance._gameLoadingState = 0;
		if( GameData.Instance._orderMN._currentOrderList.Count > 0 ){
			for( int i=0; i <GameData.Instance._orderMN._currentOrderList.Count; i++ ){
				GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>().ResetClient();
			}
			GameData.Instance._orderMN._currentOrderList.Clear();
		}

		// The tutorial's diamond balance is read before being reset to 0 below.
		GameData.Instance._tutorialDia = (int)GameData.Instance._playerData.diamond;
		// Earnings above 7 are lowered to 7. For example, 9 diamonds become 7.
		if( GameData.Instance._tutorialDia > 7 ){
			GameData.Instance._tutorialDia = 7;
		}
		GameData.Instance._playerData.diamond = 0;

		// Cleared before the save and reload so they run in normal mode.
		GameData.Instance._isNowTutorial = false;
		GameData.Instance._taxMN.RestoreScene();
		_uiMN.CloseAllPopup();
		GameData.Instance._uiMN.CloseAllNoticePopup();
		GameData.Instance.SaveDataTuto();
		StartCoroutine( LoadOtherData() );		
	}
	
	/// <summary>
	/// Reloads game data behind the loading screen after a short real-time wait.
	/// </summary>
	IEnumerator LoadOtherData()
	{
		// WaitForSecondsRealtime ignores Time.timeScale, so this wait ends even though the game is
		// paused.
		yield return new WaitForSecondsRealtime(0.1f);
		Time.timeScale = 0.0f;
		GameData.Instance._loadingDelay.LoadingOnOff(true);
		// Waits for the game manager's load coroutine to finish before the loading screen is
		// removed.
		yield return StartCoroutine( GameData.Instance._gm.LoadData() );
		// When the god-bless timer object sits at x = -338, its first tween is started once the
		// data is loaded.
		if( GameData.Instance._godBlessMN._godBlessTimerObj.transform.localPosition.x == -338.0f ){
			GameData.Instance._godBlessMN._godBlessTween[0].TweenStart(GameData.Instance._godBlessMN._godBlessTimerObj, false);
		}
		GameData.Instance._loadingDelay.LoadingOnOff(false);
	}
	
	/// <summary>
	/// Oven click handler used in the tutorial; at step 15 it also resumes time, since that step's
	/// setup paused the game.
	/// </summary>
	public void ModakFirstSelect()
	{
		if( _currentTutorialProgress == 15 ){
			Time.timeScale = 1.0f;
		}
		GameData.Instance._kitchenMN._ovenSpace[0].GetComponent<EmptyOvenMN>()._ovenItem.OvenClick();
	}
	
	/// <summary>
	/// Buys and grills the first recipe through the collection manager.
	/// </summary>
	public void FishSelect()
	{
		GameData.Instance._collectionMN._recipeObj[0].GetComponent<RecepiObj>().PurchaseAndGrilled();
	}
	
	/// <summary>
	/// Ends lesson step: logs an analytics event, shows the guide with only collider 0 active, and
	/// either shows a repeat message or records the first clear.
	/// </summary>
	public void TutorialReward( int step )
	{
		// The event name is 1-based: step 2 is logged as tutorial3.
		GameData.Instance._firebaseMN.LogEvent("tutorial"+(step+1), string.Empty );
		ObjShowManage(true, false ,false);
		Time.timeScale = 0.0f;
		ColliderOnOff( 0, 1000 );
		// Already-cleared lessons only get the message with the 1-based lesson number, and the
		// method returns before any state changes.
		if( GameData.Instance._playerData._tutorialChk[step] > 0 ){
			_mentLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_327"), (step+1).ToString() );
			return;
		}else{
			_mentLabel.text = lb.SentenceBuild(Localization.Get("TUTO_REWARD_MENT"), (step+1).ToString(), _rewardDia[step].ToString() );
		}
		// Saving step + 1 is what makes the next NextTutorialStep move on to the following lesson.
		GameData.Instance._playerData.tutorialStep = step+1;
		// Marks the lesson cleared so SetTutorialList shows its cleared item and later runs take
		// the early return above.
		GameData.Instance._playerData._tutorialChk[step]++;
		Debug.Log("튜토리얼 단계완료했을때 튜토리얼 상태 " + GameData.Instance._isNowTutorial );
		GameData.Instance._gm.DiaGet(1);
	}
	
	/// <summary>
	/// Sets the three visual states used by every step: the guide sprite, the background fade
	/// direction and the pointer.
	/// </summary>
	public void ObjShowManage( bool god, bool blockBg, bool point )
	{
		_spriteAnim.gameObject.SetActive(god);
		
		TweenAlphaSingle(_blockBgAlpha, blockBg);
		// Fading the background clears the speech text, so a step that wants text with the
		// background faded sets it after this call.
		if( blockBg ){
			_mentLabel.text = string.Empty;
		}
		_pointObj.SetActive(point);
	}
	
	/// <summary>
	/// Shows button 0's GameObject only when order0 is 0, then enables just the colliders at order0
	/// and order1. Any index outside the list, such as 1000, matches nothing; ColliderOnOff(1000,
	/// 1000) disables them all.
	/// </summary>
	public void ColliderOnOff( int order0, int order1 = 1000 ) 
	{
		if( order0 != 0 ){
			_tutorialBtn[0].gameObject.SetActive(false);
		}else{
			_tutorialBtn[0].gameObject.SetActive(true);
		}
		for( int i=0; i<_tutorialBtn.Count; i++ ){
			if( i == order0 || i == order1 ){
				_tutorialBtn[i].enabled = true;
			}else{
				_tutorialBtn[i].enabled = false;
			}
		}
	}
	
	/// <summary>
	/// true fades the sprite down to nearly clear; false fades it back up only when its current
	/// alpha is under 0.1, so repeated false calls do not restart a fade that has already happened.
	/// </summary>
	public void TweenAlphaSingle(TweenAlpha _tween, bool direction = true) 
	{
		if( direction ){
			_tween.from = 0.7058824f;
			_tween.to = 0.05f;
			// Restarting from the beginning makes each call replay the whole fade from the from
			// value.
			_tween.ResetToBeginning();
			_tween.PlayForward();
			_tween.enabled = true;
		}else{
			if( _tween.GetComponent<UISprite>().alpha < 0.1f ){
				_tween.from = 0.05f;
				_tween.to = 0.7058824f;
				_tween.ResetToBeginning();
				_tween.PlayForward();
				_tween.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Loads the saved lesson into the state machine: a lesson below 6 starts at step 0 with the
	/// skip button and bankruptcy reset, while 6 or more means all lessons are done and the list is
	/// shown instead.
	/// </summary>
	public void NextTutorialStep()
	{
		_currentTutorialType = GameData.Instance._playerData.tutorialStep;
		if( _currentTutorialType < 6){
			_skipBtn.SetActive(true);
			_uiMN.ListOrder(_tutorialGroup, 0, true);
			_currentTutorialProgress = 0;
			tutorialInit = false;
			GameData.Instance._taxMN.Bankurupcy();
		}else{
			_uiMN.ListOrder(_tutorialGroup, 1, true);
			_skipBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each TutorialStep_N saves lesson N at step 0 and starts it through NextTutorialStep.
	/// </summary>
	public void TutorialStep_0()
	{
		GameData.Instance._playerData.tutorialStep = 0;
		GameData.Instance._playerData.tutorialProgress = 0;
		NextTutorialStep();
	}
	public void TutorialStep_1()
	{
		GameData.Instance._playerData.tutorialStep = 1;
		GameData.Instance._playerData.tutorialProgress = 0;
		NextTutorialStep();
	}
	public void TutorialStep_2()
	{
		GameData.Instance._playerData.tutorialStep = 2;
		GameData.Instance._playerData.tutorialProgress = 0;
		NextTutorialStep();
	}
	public void TutorialStep_3()
	{
		GameData.Instance._playerData.tutorialStep = 3;
		GameData.Instance._playerData.tutorialProgress = 0;
		NextTutorialStep();
	}
	public void TutorialStep_4()
	{
		GameData.Instance._playerData.tutorialStep = 4;
		GameData.Instance._playerData.tutorialProgress = 0;
		NextTutorialStep();		
	}
	public void TutorialStep_5()
	{
		GameData.Instance._playerData.tutorialStep = 5;
		GameData.Instance._playerData.tutorialProgress = 0;
		NextTutorialStep();				
	}
	
	/// <summary>
	/// Next button handler; ignored while the click lock is on, otherwise it moves one step
	/// forward, forces that step's setup and arms the lock.
	/// </summary>
	public void NextTutorialProgress()
	{
		if( !_btnClick ){
			tutorialInit = false;
			_currentTutorialProgress++;
			_btnClick = true;		
		}
	}
}
