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

	public List<TweenPosition> _loadingPanelTween = new List<TweenPosition>();

	public List<GameObject> _fallingFishList = new List<GameObject>();

	public List<GameObject> _loadingClientList = new List<GameObject>();

	public LoadingMN.LoadingState _loadingState;

	private float timer;

	private float fallingFishTimer;

	public float fallingFishTimerLimit;

	private float loadingClientTimer;

	public float loadingClientTimerLimit;

	private void Awake()
	{
		GameData.Instance._loadingMN = this;
	}

	private void Update()
	{
		// Driven by the shared GameData._gameLoadingState rather than _loadingState alone; 0
		// freezes time, 1 fades out, 2 animates, 3 plays the start sequence, 4 and above do
		// nothing here.
		switch (this._loadingState)
		{
		case LoadingMN.LoadingState.logo:
			break;
		case LoadingMN.LoadingState.mainSceneload:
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
							// Timer is zero only on the first frame of state 3, so animation 5
							// starts once.
							if (this.timer == 0f)
							{
								this._startBtnAnim.InitAnimation(5);
							}
							// After 0.4 s, panels slide, tween 3 fades out and tweens 1 and 2 fade
							// back in after a 3 s delay.
							if (this.timer > 0.4f)
							{
								this._startBtnAnim.InitAnimation(2);
								UIMN uimn = GameData.Instance._uiMN;
								for (int i = 0; i < this._loadingPanelTween.Count; i++)
								{
									this._loadingPanelTween[i].enabled = true;
								}
								uimn.TweenAlpha(uimn._uiTweenAlpha, 3, false);
								for (int j = 1; j < 3; j++)
								{
									uimn._uiTweenAlpha[j].delay = 3f;
									uimn.TweenAlpha(uimn._uiTweenAlpha, j, true);
								}
								GameData.Instance._gameLoadingState = 4;
								this.timer = 0f;
							}
							// Unscaled time keeps these timers running while timeScale is 0.
							this.timer += Time.unscaledDeltaTime;
						}
					}
					else
					{
						this.fallingFishTimer += Time.unscaledDeltaTime;
						if (this.fallingFishTimer > this.fallingFishTimerLimit)
						{
							this.SpawnFallingFish();
							this.fallingFishTimer = 0f;
						}
						// The client count doubles as the waiting-point index, so at most five
						// clients use points 0 to 4.
						if (this._loadingClientList.Count < 5)
						{
							this.loadingClientTimer += Time.unscaledDeltaTime;
							if (this.loadingClientTimer > this.loadingClientTimerLimit)
							{
								this.SpawnLoadingClient();
								this.loadingClientTimer = 0f;
							}
						}
					}
				}
				else
				{
					UIMN uimn2 = GameData.Instance._uiMN;
					for (int k = 1; k < 3; k++)
					{
						uimn2.TweenAlpha(uimn2._uiTweenAlpha, k, false);
					}
					GameData.Instance._gameLoadingState = 2;
				}
			}
			else
			{
				// Holds gameplay still until loading advances; Update keeps working on unscaled
				// time.
				Time.timeScale = 0f;
			}
			break;
		}
		}
	}

	public void HideGrilledFish()
	{
		this._startBtnAnim.gameObject.SetActive(false);
		this._startBtn.SetActive(true);
		GameData.Instance._gameLoadingState = 2;
	}

	public void GameStartBtnClick()
	{
		GameData.Instance._firebaseMN.LogEvent("Loggin", string.Empty);
		this._goldFish.SetActive(false);
		this._startBtnAnim.gameObject.SetActive(true);
		GameData.Instance._gameLoadingState = 3;
		// Disabling the collider stops a second click from restarting the sequence.
		this._startBtnCollider.enabled = false;
		GameData.Instance._tutorialMN._tutorialBoxEntire.enabled = true;
		GameData.Instance._soundMN.ClickSound(0);
		this.RemoveClient();
		Debug.Log(Localization.language);
		if (Localization.language == "Korean")
		{
			Debug.Log("Go Bazuka!!");
			GameData.Instance._gm.ChkBazukaAds();
		}
	}

	public void SpawnFallingFish()
	{
		// The integer overload excludes the upper bound, so x falls in -360..359.
		float x = (float)UnityEngine.Random.Range(-360, 360);
		float num = UnityEngine.Random.Range(0f, 1f);
		float num2 = UnityEngine.Random.Range(0.8f, 1.5f);
		float num3 = UnityEngine.Random.Range(2.5f, 3.8f);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._fallingFish);
		gameObject.transform.parent = this._fallingFishParent;
		gameObject.transform.localScale = new Vector3(num2, num2, 1f);
		this._fallingFishList.Add(gameObject);
		TweenPosition component = gameObject.GetComponent<TweenPosition>();
		component.from = new Vector3(x, 100f, 0f);
		component.to = new Vector3(x, -1120f, 0f);
		component.ResetToBeginning();
		component.PlayForward();
		component.enabled = true;
		component.duration = num3;
		FallingFish component2 = gameObject.GetComponent<FallingFish>();
		// About 5% of fish get setting 1; the rest get setting 0.
		if (num < 0.95f)
		{
			component2.FishSetting(0);
		}
		else
		{
			component2.FishSetting(1);
		}
	}

	public void SpawnLoadingClient()
	{
		OrderMN orderMN = GameData.Instance._orderMN;
		int index = UnityEngine.Random.Range(0, GameData.Instance._staffMN._characterTexture.Count);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._loadingClient);
		// Depends on the cap in Update to keep this index within the waiting points.
		gameObject.transform.parent = orderMN._clientWaitingPoint[this._loadingClientList.Count];
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this._loadingClientList.Add(gameObject);
		gameObject.GetComponent<LoadingClient>().SettingClient(index);
	}

	public void EndLoading()
	{
		for (int i = 0; i < this._fallingFishList.Count; i++)
		{
			// Entries can already be destroyed, and Unity's null check skips them.
			if (this._fallingFishList[i] != null)
			{
				UnityEngine.Object.Destroy(this._fallingFishList[i]);
			}
		}
		this._fallingFishList.Clear();
		switch (GameData.Instance._serverLoadState)
		{
		case 0:
			break;
		// Asks for a shop name when it is null or empty, otherwise play starts.
		case 1:
			if (GameData.Instance._storeName != null)
			{
				if (GameData.Instance._storeName.Length > 0)
				{
					this.StartGame();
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
			this.StartGame();
			break;
		case 99:
			break;
		case 990:
			// States 990 and 999 hide the start button; 0 and 99 leave the screen as is.
			this._startBtn.SetActive(false);
			break;
		case 999:
			this._startBtn.SetActive(false);
			break;
		}
	}

	public void StartGame()
	{
		if (GameData.Instance._isNowTutorial)
		{
			GameData.Instance._tutorialMN.InitTutorial();
			// The tutorial runs with time frozen, whereas normal play restores timeScale to 1.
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
		// Disabling this component ends the loading Update loop.
		base.enabled = false;
	}

	public void RemoveClient()
	{
		for (int i = 0; i < this._loadingClientList.Count; i++)
		{
			if (this._loadingClientList[i] != null)
			{
				this._loadingClientList[i].GetComponent<LoadingClient>().QuickRemove();
			}
		}
		// Clearing lets the next spawn start again at waiting point 0.
		this._loadingClientList.Clear();
	}

	public enum LoadingState
	{
		logo,
		mainSceneload
	}
}
