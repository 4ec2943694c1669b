/*
 * Central ad controller for the game: it registers itself in GameData on Awake, keeps a bottom
 * smart banner hidden until BannerAdsInit shows it, and rolls against _admobRate before showing an
 * interstitial. The Popup methods check that a reward video is ready, record the reward kind in
 * rewardType and open a notice that is given this gameObject and the name ProcessRewardAds.
 * ProcessRewardAds hands off to AdsAdmob, which reports back through Callback; Callback grants the
 * reward chosen by rewardType on code 0 or shows a notice on code 1, and on both paths clears the
 * loading overlay and calls the sound manager's InitOption.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public AdsAdmob _admobMN;
	public AdsDaySeven _adsDaySeven;
	public int rewardCoin;
	public int rewardType;
	public List<int> _rewardAvailableList = new List<int>();
	public int _adsType;
	public int _adsMode;
	public float _vungleRate;
	public float _unityAdsRate;
	public float _applovinRate;
	public float _tnkRate;
	public float _admobRate;
	public bool testAds;
	/// <summary>
	/// Public, so a value set in the Inspector replaces the 5000 default.
	/// </summary>
	public int adsDailyGold = 5000;
	private BannerView bannerView;
	/// <summary>
	/// Starts false, so the first eligible CallInterAds only sets it and shows no ad; later calls
	/// go to the roll.
	/// </summary>
	public bool _showInterAds;
	public bool RewardAdsAvailable;
	public int _rewardType;
	public StringBuilder sb = new StringBuilder();
	public List<string> _bannerIdList = new List<string>();
	private void Awake()
	{
		GameData.Instance._adsManager = this;
	}
	private void Start()
	{
		// The banner is requested at start and hidden at once, so BannerAdsInit only has to show
		// it.
		string adId = _bannerIdList[0];
		bannerView = new BannerView(adId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.Hide();
	}
	public void InitAds()
	{
		ChkRewardAds();
	}
	public void CallAdMobAds()
	{
	}
	public void GetRate()
	{
		// The invariant culture makes a server value such as "0.3" parse the same on devices whose
		// locale writes decimals with a comma.
		_admobRate = float.Parse(GameData.Instance._serverDataDic["val15"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
	}
	public void CallInterAds()
	{
		if (!GameData.Instance._isNowTutorial)
		{
			Debug.Log(_showInterAds + " : " + _admobRate.ToString());
			if (_showInterAds)
			{
				// With _admobRate 0.3, a roll of 0.25 shows the interstitial and 0.31 does not; a
				// rate of 0 never shows one.
				float _roll = UnityEngine.Random.Range(0f, 1f);
				if (_roll < _admobRate)
				{
					_admobMN.CallAds();
				}
			}
			else
			{
				_showInterAds = true;
			}
		}
	}
	public void BannerAdsInit()
	{
		Debug.Log(bannerView);
		if (bannerView != null)
		{
			Debug.Log("Banner In!!");
			bannerView.Show();
		}
	}
	public void RemoveBannerAds()
	{
		Debug.Log(bannerView);
		if (bannerView != null)
		{
			Debug.Log("Banner Out!!");
			bannerView.Hide();
		}
	}
	public void PopupGotchaAds()
	{
		// With a limit of 10, a player holding 9 staff may watch; at 10 the limit message is shown
		// instead.
		if (GameData.Instance._staffMN._getStaffList.Count < GameData.Instance._researchCenterMN.StaffLimitCount())
		{
			if (ChkRewardAds())
			{
				string _adsMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_GOTCHA"));
				GameData.Instance._uiMN.NoticePopupOpen(1, _adsMessage, gameObject, "ProcessRewardAds", 0);
				rewardType = 0;
			}
			else
			{
				string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
				GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
			}
		}
		else
		{
			string _staffLimitMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_GET_LIMIT"), GameData.Instance._researchCenterMN.StaffLimitCount().ToString());
			GameData.Instance._uiMN.NoticePopupOpen(0, _staffLimitMessage, null, string.Empty, 1);
		}
	}
	public void PopupDecreaseMicrodust()
	{
		if (ChkRewardAds())
		{
			// The shown percentage is 20 plus the research decrease times 100: a decrease of 0.05
			// shows "25", matching the factor -0.2 - 0.05 = -0.25 that Callback case 1 applies.
			string _adsMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_DC_MICRODUST"), (20f + GameData.Instance._researchCenterMN.AdsMicrodustDecrease() * 100f).ToString());
			GameData.Instance._uiMN.NoticePopupOpen(1, _adsMessage, gameObject, "ProcessRewardAds", 0);
			rewardType = 1;
		}
		else
		{
			string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
			GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
		}
	}
	public void PopupSponcerAds()
	{
		// The daily counter is decreased only in Callback case 2, after a completed video.
		if (GameData.Instance._playerData.dailyFreeAdsCount > 0)
		{
			if (ChkRewardAds())
			{
				// The message promises adsDailyGold plus the research bonus, which reward case 2 in
				// Callback grants.
				string _adsMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_SPONCER_GOLD"), (adsDailyGold + GameData.Instance._researchCenterMN.AdsGodBlessUp()).ToString());
				GameData.Instance._uiMN.NoticePopupOpen(1, _adsMessage, gameObject, "ProcessRewardAds", 0);
				rewardType = 2;
			}
			else
			{
				string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
				GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
			}
		}
		else
		{
			string _dailyLimitMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_SPONCER_GOLD_END"));
			GameData.Instance._uiMN.NoticePopupOpen(0, _dailyLimitMessage, null, string.Empty, 1);
		}
	}
	public void PopupSponcerAds_Dia()
	{
		if (GameData.Instance._playerData.dailyFreeAdsDiaCount > 0)
		{
			if (ChkRewardAds())
			{
				// This message is shown as read from Localization, without SentenceBuild.
				string _adsMessage = Localization.Get("ADS_SPONCER_DIA");
				GameData.Instance._uiMN.NoticePopupOpen(1, _adsMessage, gameObject, "ProcessRewardAds", 0);
				rewardType = 6;
			}
			else
			{
				string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
				GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
			}
		}
		else
		{
			string _dailyLimitMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_SPONCER_GOLD_END"));
			GameData.Instance._uiMN.NoticePopupOpen(0, _dailyLimitMessage, null, string.Empty, 1);
		}
	}
	public void PopupGodBlessAds()
	{
		if (ChkRewardAds())
		{
			ProcessRewardAds();
		}
		else
		{
			string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
			GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
		}
		// Set after ProcessRewardAds returns, which still precedes Callback because Callback is
		// reached only from the video's later close event.
		rewardType = 3;
	}
	public void PopupAdsBankurupcy()
	{
		// The bankruptcy timer check and its sound are stopped before the ad, on both the ready
		// and not-ready paths.
		GameData.Instance._gm._bankurupcySelectTimerChk = false;
		GameData.Instance._soundMN.TimerSound(false);
		if (ChkRewardAds())
		{
			ProcessRewardAds();
		}
		else
		{
			string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
			GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
		}
		rewardType = 4;
	}
	public void PopupSpecailPackage()
	{
		if (ChkRewardAds())
		{
			string _adsMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_SPECIALPACK"));
			GameData.Instance._uiMN.NoticePopupOpen(1, _adsMessage, gameObject, "ProcessRewardAds", 0);
			// The analytics event is logged only when a video is ready; reward case 5 in Callback
			// grants nothing beyond the shared restore steps.
			GameData.Instance._firebaseMN.LogEvent("special1Click", string.Empty);
		}
		else
		{
			string _adsEndMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_END"));
			GameData.Instance._uiMN.NoticePopupOpen(0, _adsEndMessage, null, string.Empty, 1);
		}
		rewardType = 5;
	}
	public void CallPopUpAds()
	{
	}
	public void CallRewardAds()
	{
		Debug.Log("광고 호출");
		// Sets rewardCoin only; no ad is shown from here.
		if (RewardAdsAvailable)
		{
			rewardCoin = 100;
		}
	}
	/// <summary>
	/// Pauses the game (timeScale 0, music off) and blocks special packs until Callback restores
	/// them; with no video loaded they are restored at once, and the notice's close resumes time.
	/// </summary>
	public void ProcessRewardAds()
	{
		GameData.Instance._loadingDelay.LoadingOnOff(true);
		GameData.Instance._soundMN._bgm.enabled = false;
		Time.timeScale = 0f;
		GameData.Instance._gm._canSpecialPack = false;
		// AdsAdmob.ChkRewardAds starts a new load when none is ready, so this check can also
		// trigger loading.
		if (_admobMN.ChkRewardAds())
		{
			_admobMN.CallRewardAds();
		}
		else
		{
			string _adsEndMessage = Localization.Get("ADS_END");
			GameData.Instance._uiMN.NoticePopupOpen(1, _adsEndMessage, null, string.Empty, 1);
			GameData.Instance._gm._canSpecialPack = true;
			GameData.Instance._loadingDelay.LoadingOnOff(false);
			GameData.Instance._soundMN.InitOption();
		}
	}
	public void Callback(int err, string _msg)
	{
		// _iphonePause and _canSpecialPack are reset on every call, whatever the code.
		GameData.Instance._iphonePause = false;
		sb = new StringBuilder();
		GameData.Instance._gm._canSpecialPack = true;
		switch (err)
		{
		case 0:
			switch (rewardType)
			{
			case 0:
				GameData.Instance._gotchaMN.PremiumGotcha();
				break;
			case 1:
				GameData.Instance._firebaseMN.LogEvent("dustAds", string.Empty);
				// The tax data amount is microDust times (-0.2 - decrease): 1000 dust with a
				// decrease of 0.05 gives -250.
				GameData.Instance._taxMN.ApplyTaxData(2, 0, (float)GameData.Instance._playerData.microDust * (-0.2f - GameData.Instance._researchCenterMN.AdsMicrodustDecrease()));
				GameData.Instance._uiMN.CloseAllNoticePopup();
				GameData.Instance.SaveData();
				break;
			case 2:
				GameData.Instance._playerData.dailyFreeAdsCount--;
				GameData.Instance._bankMN.InitSponcerTap();
				GameData.Instance._gm.GoldGet(adsDailyGold + GameData.Instance._researchCenterMN.AdsGodBlessUp(), true);
				GameData.Instance._uiMN.CloseAllNoticePopup();
				break;
			case 3:
				GameData.Instance._godBlessMN.GodBlessApply_Ads();
				break;
			case 4:
				GameData.Instance._taxMN.BankurupcyAdsRivival();
				break;
			case 5:
				break;
			case 6:
				GameData.Instance._bankMN.InitSponcerTap();
				GameData.Instance._playerData.dailyFreeAdsDiaCount--;
				GameData.Instance._gm.DiaGet(1L);
				GameData.Instance._uiMN.CloseAllNoticePopup();
				break;
			}
			break;
		case 1:
			Debug.Log(_msg);
			sb.Append("Failed to show ads");
			sb.Append("(Err Msg : ");
			sb.Append(_msg);
			sb.Append(" )");
			GameData.Instance._loadingDelay.LoadingOnOff(true);
			string _noAdMessage = Localization.Get("UI_TITLE_356");
			GameData.Instance._uiMN.NoticePopupOpen(1, _noAdMessage, null, string.Empty, 1);
			break;
		}
		// Shared tail for codes 0 and 1 and any other value, which the outer switch ignores.
		GameData.Instance._loadingDelay.LoadingOnOff(false);
		GameData.Instance._soundMN.InitOption();
	}
	public bool ChkRewardAds()
	{
		// Caches the answer in RewardAdsAvailable, which CallRewardAds reads.
		if (_admobMN.ChkRewardAds())
		{
			RewardAdsAvailable = true;
		}
		else
		{
			RewardAdsAvailable = false;
			_admobMN.RequestRewardBasedVideo();
		}
		return RewardAdsAvailable;
	}
	public void LoadingOn()
	{
		// LoadingOn and LoadingOff change only Time.timeScale.
		Time.timeScale = 0f;
	}
	public void LoadingOff()
	{
		Time.timeScale = 1f;
	}
	public void RewardProcess()
	{
		Debug.Log("전면 보상");
	}
	/// <summary>
	/// These set rewardType, which Callback reads.
	/// </summary>
	public void RewardCoin()
	{
		// The numbers follow Callback's switch, so RewardRebirth (1) takes the microdust branch,
		// RewardMegaMon (2) the sponsor-gold branch and RewardSpecailPackage (3) the god-bless
		// branch.
		rewardType = 0;
		ProcessRewardAds();
	}
	public void RewardRebirth()
	{
		rewardType = 1;
		ProcessRewardAds();
	}
	public void RewardMegaMon()
	{
		rewardType = 2;
		ProcessRewardAds();
	}
	public void RewardSpecailPackage()
	{
		rewardType = 3;
		ProcessRewardAds();
	}
}
