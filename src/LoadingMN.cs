/*
 * Runs the loading screen by polling GameData.Instance._gameLoadingState in Update while
 * _loadingState is mainSceneload. State 0 freezes time. State 1 fades out UI alpha entries 1 and 2
 * and moves to state 2. State 2 spawns falling fish and up to five waiting clients on timers.
 * State 3, entered from GameStartBtnClick, plays the start animation and then starts the panel
 * tweens and fades before moving to state 4. EndLoading clears the fish and picks StartGame or a
 * name popup from _serverLoadState; StartGame then disables this component so Update stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadingMN : MonoBehaviour
{
	public SpriteAnim _startBtnAnim;

	public GameObject _startBtn;

	public BoxCollider _startBtnCollider;

	public GameObject _fallingFish;

	public Transform _fallingFishParent;

	public GameObject _loadingClient;

	public GameObject _goldFish;

	/// <summary>
	/// These are all enabled together once the start sequence passes 0.4 seconds.
	/// </summary>
	public List<TweenPosition> _loadingPanelTween = new List<TweenPosition>();

	public List<GameObject> _fallingFishList = new List<GameObject>();

	public List<GameObject> _loadingClientList = new List<GameObject>();

	public LoadingState _loadingState;

	/// <summary>
	/// Seconds spent in state 3; it is zero on the first frame of that state, so animation 5 is set
	/// once before the threshold.
	/// </summary>
	private float timer;

	private float fallingFishTimer;

	public float fallingFishTimerLimit;

	private float loadingClientTimer;

	public float loadingClientTimerLimit;

	private void Awake()
	{
		// Registers this instance so other managers can reach it through GameData.
		GameData.Instance._loadingMN = this;
	}

	private void Update()
	{
		switch (_loadingState)
		{
		case LoadingState.logo:
			break;
		case LoadingState.mainSceneload:
		{
			int gameLoadingState = GameData.Instance._gameLoadingState;
			if (gameLoadingState != 0)
			{
				if (gameLoadingState != 1)
				{
					if (gameLoadingState != 2)
					{
						if (gameLoadingState == 3)
						{
							if (timer == 0f)
							{
								_startBtnAnim.InitAnimation(5);
							}
							// The timer is added to after this check, so a frame sees only the
							// total of earlier frames: with 0.25s frames it crosses 0.4 on the
							// third frame.
							if (timer > 0.4f)
							{
								_startBtnAnim.InitAnimation(2);
								UIMN uimn = GameData.Instance._uiMN;
								for (int i = 0; i < _loadingPanelTween.Count; i++)
								{
									_loadingPanelTween[i].enabled = true;
								}
								// Entry 3 fades out at once, while entries 1 and 2 fade back in
								// after a three-second delay.
								uimn.TweenAlpha(uimn._uiTweenAlpha, 3, false);
								for (int j = 1; j < 3; j++)
								{
									uimn._uiTweenAlpha[j].delay = 3f;
									uimn.TweenAlpha(uimn._uiTweenAlpha, j, true);
								}
								GameData.Instance._gameLoadingState = 4;
								timer = 0f;
							}
							timer += Time.unscaledDeltaTime;
						}
					}
					else
					{
						// Unscaled time is used because state 0 sets timeScale to zero, and scaled
						// timers would never advance.
						fallingFishTimer += Time.unscaledDeltaTime;
						if (fallingFishTimer > fallingFishTimerLimit)
						{
							SpawnFallingFish();
							fallingFishTimer = 0f;
						}
						// A client's waiting point is indexed by the current list count, so this
						// cap keeps the index between 0 and 4.
						if (_loadingClientList.Count < 5)
						{
							loadingClientTimer += Time.unscaledDeltaTime;
							if (loadingClientTimer > loadingClientTimerLimit)
							{
								SpawnLoadingClient();
								loadingClientTimer = 0f;
							}
						}
					}
				}
				else
				{
					UIMN uimn = GameData.Instance._uiMN;
					for (int k = 1; k < 3; k++)
					{
						uimn.TweenAlpha(uimn._uiTweenAlpha, k, false);
					}
					GameData.Instance._gameLoadingState = 2;
				}
			}
			else
			{
				// The loading timers use unscaled time, so they still run while the game is
				// frozen.
				Time.timeScale = 0f;
			}
			break;
		}
		}
	}

	public void HideGrilledFish()
	{
		// Replaces the animation object with the real start button and moves to the spawning
		// state.
		_startBtnAnim.gameObject.SetActive(false);
		_startBtn.SetActive(true);
		GameData.Instance._gameLoadingState = 2;
	}

	public void GameStartBtnClick()
	{
		GameData.Instance._firebaseMN.LogEvent("Loggin", string.Empty);
		_goldFish.SetActive(false);
		_startBtnAnim.gameObject.SetActive(true);
		GameData.Instance._gameLoadingState = 3;
		// Disabling the collider keeps further clicks from re-entering state 3.
		_startBtnCollider.enabled = false;
		GameData.Instance._tutorialMN._tutorialBoxEntire.enabled = true;
		GameData.Instance._soundMN.ClickSound(0);
		RemoveClient();
		Debug.Log(Localization.language);
		if (Localization.language == "Korean")
		{
			Debug.Log("Go Bazuka!!");
			GameData.Instance._gm.ChkBazukaAds();
		}
	}

	public void SpawnFallingFish()
	{
		// The integer overload excludes its maximum, so x is a whole number from -360 to 359.
		float x = UnityEngine.Random.Range(-360, 360);
		float settingRoll = UnityEngine.Random.Range(0f, 1f);
		float scale = UnityEngine.Random.Range(0.8f, 1.5f);
		float duration = UnityEngine.Random.Range(2.5f, 3.8f);
		GameObject fish = Instantiate(_fallingFish);
		fish.transform.parent = _fallingFishParent;
		fish.transform.localScale = new Vector3(scale, scale, 1f);
		_fallingFishList.Add(fish);
		TweenPosition fallTween = fish.GetComponent<TweenPosition>();
		// Each fish falls 1220 units, from 100 to -1120, over 2.5 to 3.8 seconds.
		fallTween.from = new Vector3(x, 100f, 0f);
		fallTween.to = new Vector3(x, -1120f, 0f);
		fallTween.ResetToBeginning();
		fallTween.PlayForward();
		fallTween.enabled = true;
		fallTween.duration = duration;
		FallingFish fallingFish = fish.GetComponent<FallingFish>();
		// About 95% of fish get setting 0 and the rest get setting 1.
		if (settingRoll < 0.95f)
		{
			fallingFish.FishSetting(0);
		}
		else
		{
			fallingFish.FishSetting(1);
		}
	}

	public void SpawnLoadingClient()
	{
		OrderMN orderMN = GameData.Instance._orderMN;
		// The integer overload excludes its maximum, so the index always fits _characterTexture;
		// an empty list gives 0.
		int index = UnityEngine.Random.Range(0, GameData.Instance._staffMN._characterTexture.Count);
		GameObject client = Instantiate(_loadingClient);
		client.transform.parent = orderMN._clientWaitingPoint[_loadingClientList.Count];
		client.transform.localScale = new Vector3(1f, 1f, 1f);
		_loadingClientList.Add(client);
		client.GetComponent<LoadingClient>().SettingClient(index);
	}

	public void EndLoading()
	{
		// Destroyed Unity objects compare equal to null, so this skips fish that are already gone.
		for (int i = 0; i < _fallingFishList.Count; i++)
		{
			if (_fallingFishList[i] != null)
			{
				Destroy(_fallingFishList[i]);
			}
		}
		_fallingFishList.Clear();
		// State 1 starts only when a non-empty store name exists and otherwise asks for one; 2
		// starts directly; 990 and 999 hide the start button; 0 and 99 do nothing.
		switch (GameData.Instance._serverLoadState)
		{
		case 0:
			break;
		case 1:
			if (GameData.Instance._storeName != null)
			{
				if (GameData.Instance._storeName.Length > 0)
				{
					StartGame();
				}
				else
				{
					GameData.Instance._uiMN.OpenInputNamePopup();
				}
			}
			else
			{
				GameData.Instance._uiMN.OpenInputNamePopup();
			}
			break;
		case 2:
			StartGame();
			break;
		case 99:
			break;
		case 990:
			_startBtn.SetActive(false);
			break;
		case 999:
			_startBtn.SetActive(false);
			break;
		}
	}

	public void StartGame()
	{
		if (GameData.Instance._isNowTutorial)
		{
			GameData.Instance._tutorialMN.InitTutorial();
			// In the tutorial path time stays frozen; the other path resumes it at 1.
			Time.timeScale = 0f;
			GameData.Instance._bankMN.SettingBottomAds(false);
			GameData.Instance._backKeyMN.Tutorial();
		}
		else
		{
			Debug.Log("게임시작");
			GameData.Instance._tutorialMN._tutorialBoxEntire.enabled = false;
			GameData.Instance._bankMN.SetBottomAds();
			Time.timeScale = 1f;
			GameData.Instance._noticeMN.ShowNoticePopup();
		}
		GameData.Instance._uiMN._labelList[58].text = GameData.Instance._playerData._titleName;
		GameData.Instance._uiMN._entireCollider.enabled = true;
		// Stops Update, so the loading state machine no longer runs.
		enabled = false;
	}

	public void RemoveClient()
	{
		for (int i = 0; i < _loadingClientList.Count; i++)
		{
			if (_loadingClientList[i] != null)
			{
				_loadingClientList[i].GetComponent<LoadingClient>().QuickRemove();
			}
		}
		// Clearing the list resets the count that picks the next waiting point back to zero.
		_loadingClientList.Clear();
	}

	public enum LoadingState
	{
		logo,
		mainSceneload
	}
}
