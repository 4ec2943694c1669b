/*
 * Wraps Google Mobile Ads interstitial and rewarded video, loading both when the component starts
 * and loading again after closes and failed loads. Results of a reward video go back to AdsManager
 * through its Callback: code 0 after a close that followed an OnAdRewarded event, code 1 when a
 * video is asked for but none is loaded. _adsLoaded and _rewardSuccess are written by SDK event
 * handlers and read when requesting or closing. Once ShowEndAds sets endChk, closing an
 * interstitial ends the game instead of loading the next one.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsAdmob : MonoBehaviour
{
	/// <summary>
	/// Only index 0 of the interstitial and reward id lists is read in this file; an empty list
	/// makes the matching request throw ArgumentOutOfRangeException.
	/// </summary>
	public List<string> _adBannerId = new List<string>();
	public List<string> _adInterstitialId = new List<string>();
	public List<string> _adRewardId = new List<string>();
	public InterstitialAd interstitial;
	public RewardBasedVideoAd rewardBasedVideo;
	public AdsManager _adsMN;
	/// <summary>
	/// True from a reward video's OnAdLoaded until it opens, fails or CallRewardAds shows it; while
	/// true, RequestRewardBasedVideo skips LoadAd so a ready video is not replaced.
	/// </summary>
	public bool _adsLoaded;
	private bool InterBasedEventHandlersSet;
	private bool rewardBasedEventHandlersSet;
	public bool _rewardSuccess;
	/// <summary>
	/// Set only by ShowEndAds and never cleared here, so every later interstitial close calls
	/// EndGameDone.
	/// </summary>
	private bool endChk;
	private void Start()
	{
		// Relies on AdsManager.Awake having registered itself in GameData; Unity runs Awake before
		// Start.
		_adsMN = GameData.Instance._adsManager;
		InitAd();
	}
	public void InitAd()
	{
		RequestRewardBasedVideo();
		RequestInterstitial();
	}
	/// <summary>
	/// Builds a new InterstitialAd on every request, destroying the previous one, and attaches the
	/// handlers to each new instance.
	/// </summary>
	private void RequestInterstitial()
	{
		Debug.Log("전면배너 광고 호출 시작..");
		string adId = _adInterstitialId[0];
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adId);
		InterBasedEventHandlersSet = false;
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		if (!InterBasedEventHandlersSet)
		{
			InterBasedEventHandlersSet = true;
			interstitial.OnAdClosed += interstitialOnAdClosed;
			interstitial.OnAdFailedToLoad += interstitialOnAdLoadFailed;
			interstitial.OnAdLeavingApplication += interstitialOnAdLeaving;
			interstitial.OnAdLoaded += interstitialOnAdLoaded;
			interstitial.OnAdOpening += interstitialOnAdOpening;
		}
	}
	public void interstitialOnAdClosed(object sender, EventArgs args)
	{
		Debug.Log("전면 팝업 광고 닫힘");
		Debug.Log(args.ToString());
		if (endChk)
		{
			GameData.Instance._gm.EndGameDone();
		}
		else
		{
			// Loading the next interstitial right after a close lets a later CallAds find one
			// ready.
			RequestInterstitial();
		}
	}
	public void interstitialOnAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("전면 팝업 광고 로드 실패함");
		Debug.Log(args.Message);
		// A failed load asks again at once.
		RequestInterstitial();
	}
	public void interstitialOnAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("전면 팝업 광고 로드됨.");
		Debug.Log(args.ToString());
	}
	public void interstitialOnAdOpening(object sender, EventArgs args)
	{
		Debug.Log("전면 팝업 광고 호출됨");
		Debug.Log(args.ToString());
	}
	public void interstitialOnAdLeaving(object sender, EventArgs args)
	{
		Debug.Log("전면 팝업 앱 종료됨.");
		Debug.Log(args.ToString());
	}
	public void RequestRewardBasedVideo()
	{
		Debug.Log(_adsLoaded);
		if (!_adsLoaded)
		{
			string _adId = _adRewardId[0];
			// RewardBasedVideoAd.Instance is one shared object, so handlers added to it stay
			// attached across reloads; rewardBasedEventHandlersSet keeps them from being added a
			// second time.
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			AdRequest request = new AdRequest.Builder().Build();
			rewardBasedVideo.LoadAd(request, _adId);
		}
		if (!rewardBasedEventHandlersSet)
		{
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
			rewardBasedEventHandlersSet = true;
		}
	}
	public void CallAds()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			Debug.Log("Failed to load Admob interstitial ads.");
			RequestInterstitial();
		}
	}
	public void CallRewardAds()
	{
		Debug.Log("Admob Ads Start");
		if (rewardBasedVideo.IsLoaded())
		{
			// Cleared before Show so that the next RequestRewardBasedVideo loads a fresh video.
			_adsLoaded = false;
			rewardBasedVideo.Show();
			Debug.Log("Admob Ads Start Done");
		}
		else
		{
			// Code 1 makes AdsManager show its no-ad notice; a load is then started for the next
			// try.
			_adsMN.Callback(1, "Failed to load Admob ads.");
			RequestRewardBasedVideo();
		}
	}
	public bool ChkAds()
	{
		return interstitial.IsLoaded();
	}
	public bool ChkRewardAds()
	{
		// Loading completes later through HandleRewardBasedVideoLoaded, so the value returned
		// reflects the state when the load was just started.
		if (!rewardBasedVideo.IsLoaded())
		{
			RequestRewardBasedVideo();
		}
		return rewardBasedVideo.IsLoaded();
	}
	public void AdsClose()
	{
		_adsMN.Callback(0, "Sucess shown with Admon ads.");
	}
	public void EventAdClose(object sender, EventArgs args)
	{
		try
		{
			InitAd();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
		}
		finally
		{
			// The finally block reports success to AdsManager even when InitAd throws.
			AdsClose();
		}
	}
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		Debug.Log("애드몹 리워드 광고 로드 성공.");
		_adsLoaded = true;
	}
	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
	{
		_adsLoaded = false;
		Debug.Log("애드몹 리워드 광고 로드 실패.");
	}
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		_adsLoaded = false;
		Debug.Log("애드몹 광고 로드 시작..");
	}
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		Debug.Log("애드몹 광고 플레이 시작..");
	}
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		Debug.Log("애드몹 광고 리워드 받기1");
		_rewardSuccess = true;
	}
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		Debug.Log("애드몹 광고가 닫힘.");
		// Only a close preceded by OnAdRewarded grants the reward; the flag is cleared first so
		// the next video starts from false.
		if (_rewardSuccess)
		{
			_rewardSuccess = false;
			RequestRewardBasedVideo();
			// The realtime wait still advances while ProcessRewardAds holds Time.timeScale at 0,
			// and it puts Callback(0) after this close handler returns.
			StartCoroutine(RequestVideoAdsDone());
		}
		else
		{
			Debug.Log("애드몹 광고가 제대로 처리가 되지 않아 리워드를 받지 못함.");
			// Callback is not called on this path, so no reward is given and _canSpecialPack stays
			// as ProcessRewardAds left it.
			StartCoroutine(CallRewardAgain());
		}
	}
	public IEnumerator CallRewardAgain()
	{
		yield return new WaitForSecondsRealtime(0.5f);
		RequestRewardBasedVideo();
		GameData.Instance._loadingDelay.LoadingOnOff(false);
		string _title = Localization.Get("UI_TITLE_356");
		GameData.Instance._uiMN.NoticePopupOpen(1, _title, null, string.Empty, 1);
	}
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("애드몹 광고 종료.");
		// Leaving the app clears the loading overlay and any notice, then starts the next load.
		GameData.Instance._loadingDelay.LoadingOnOff(false);
		GameData.Instance._uiMN.CloseAllNoticePopup();
		RequestRewardBasedVideo();
	}
	public IEnumerator RequestVideoAdsDone()
	{
		yield return new WaitForSecondsRealtime(0.1f);
		_adsMN.Callback(0, "애드몹 리워드를 받습니다.");
	}
	public IEnumerator RequestVideoAdsCancle()
	{
		yield return new WaitForSeconds(0.1f);
	}
	public void ShowEndAds()
	{
		// If no interstitial is loaded, CallAds only starts a load, so this call does not reach
		// EndGameDone.
		endChk = true;
		CallAds();
	}
}
