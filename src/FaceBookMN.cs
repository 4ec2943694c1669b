/*
 * Drives the game's Facebook features from UI buttons: SDK start-up, login with publish
 * permission, screenshot capture and photo upload, link and feed sharing, friend requests, and a
 * page visit that gives a one-time reward. Actions that need a session store a pending step in
 * loginNextEvent and call LoginWithPublishPermission; AuthCallback runs that step after a
 * successful login and then resets it to zero. The photo path runs in order: FBSShotAndUpload,
 * then TakeScreenshot, which keeps the PNG bytes and shows a preview popup, then UploadScreenShot,
 * which posts those bytes. After that, HandleResult reads the returned photo id and
 * GetScreenShotPhoto confirms it. Player flags and the invited friend list live on
 * GameData.Instance and are saved after each change.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using LitJson;
using System.IO;

public class FaceBookMN : MonoBehaviour
{
	public string Status;
	public string LastResponse;
	public UITexture _screenShotTexture;
	/// <summary>
	/// PNG bytes of the latest capture. UploadScreenShot sends them, so TakeScreenshot must have
	/// finished before it.
	/// </summary>
	private byte[] screenshot = null;
	public UIInput _message;

	public UILabel _loginState;
	public UILabel _friendCount;
	public UILabel _currentLoginState;
	public UILabel _currentInvitedFriend;
	public UIInput _facebookMent;

	/// <summary>
	/// Action AuthCallback runs after a successful login: 0 means none, 1 means screenshot, 2 means
	/// friend request and 3 means link share.
	/// </summary>
	public int loginNextEvent;

	public GameObject _screenShotResultObj;
	public List<GameObject> _socialList = new List<GameObject>();

	public string jsonTest;

	/// <summary>
	/// Full path under persistent data where TakeScreenshot writes the PNG; every capture
	/// overwrites the same file.
	/// </summary>
	public string destination = string.Empty;

	//TestCode

	public UITexture _uiTexture;
	public byte[] _byteTemp;

	public bool _showImage = false;

	private string _accessToken;
	private string _userID;

	private bool ScreenShotTest;
	/// <summary>
	/// Photo id taken from the upload response by HandleResult and read by GetScreenShotPhoto.
	/// </summary>
	private string _imageUID;

	/// <summary>
	/// Registers this instance on GameData.Instance so other managers can reach it; Awake runs
	/// before any Start.
	/// </summary>
	void Awake()
	{
		GameData.Instance._faceBookMN = this;
	}

	IEnumerator Start()
	{
		loginNextEvent = 0;
		// Downloads without blocking the frame; on a network error _byteTemp stays unset.
		WWW www = new WWW("http://i.imgur.com/WwVQDhe.png");
		yield return www;
		if(string.IsNullOrEmpty(www.error))
		{
			_byteTemp = www.bytes;
		}
	}

	/// <summary>
	/// LoadImage replaces the 100x100 placeholder size with the image's own size, so this needs
	/// Start's download to have succeeded.
	/// </summary>
	public void ApplyImage()
	{
		Texture2D _texture = new Texture2D(100,100);
		_texture.LoadImage(_byteTemp);
		_uiTexture.mainTexture = _texture;
	}

	/// <summary>
	/// The first call starts the SDK and lets OnInitComplete set the labels; later calls only log
	/// an app activation. The friend list is created here so the Count used in the label below is
	/// never taken from null.
	/// </summary>
	public void InitFaceBook()
	{
		if(!FB.IsInitialized)
		{
			FB.Init(OnInitComplete, OnHideUnity, null);
		}
		else
		{
			FB.ActivateApp();
		}

		if(GameData.Instance._playerData._faceBookFriendList == null)
		{
			GameData.Instance._playerData._faceBookFriendList = new List<string>();
		}

		_friendCount.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FACEBOOK_MENT3"), GameData.Instance._playerData._faceBookFriendList.Count.ToString());
	}

	public void LoginState()
	{
		if(FB.IsLoggedIn)
		{
			_loginState.text = Localization.Get("UI_TITLE_195");
			_currentLoginState.text = Localization.Get("UI_TITLE_198");
		}
		else
		{
			_currentLoginState.text = Localization.Get("UI_TITLE_199");
			_loginState.text = Localization.Get("UI_TITLE_193");
		}
	}

	/// <summary>
	/// Runs once the SDK is ready and shows the restored login state, since a session can persist
	/// from an earlier run.
	/// </summary>
	private void OnInitComplete()
	{
		if(FB.IsInitialized)
		{
			FB.ActivateApp();

			if(FB.IsLoggedIn)
			{
				_currentLoginState.text = Localization.Get("UI_TITLE_198");
				_loginState.text = Localization.Get("UI_TITLE_195");
			}
			else
			{
				_currentLoginState.text = Localization.Get("UI_TITLE_199");
				_loginState.text = Localization.Get("UI_TITLE_193");
			}
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// Acts as a toggle: a logged-in user is logged out at once, and anyone else is asked for
	/// publish_actions, with the outcome going to AuthCallback.
	/// </summary>
	public void LoginWithPublishPermission()
	{
		if(FB.IsLoggedIn)
		{
			FB.LogOut();
			_currentLoginState.text = Localization.Get("UI_TITLE_199");
			_loginState.text = Localization.Get("UI_TITLE_193");
			Debug.Log("Logout");
		}
		else
		{
			List<string> _list = new List<string>();
			_list.Add("publish_actions");

			FB.LogInWithPublishPermissions(_list, AuthCallback);
		}
	}

	void AuthCallback(ILoginResult result)
	{
		Debug.Log(result);
		// FBSShotAndUpload sets this flag only after it starts the login, so a pending upload
		// clears it here and sets it again when case 1 calls FBSShotAndUpload.
		GameData.Instance._famousMN.facebookUpload = false;
		if(FB.IsLoggedIn)
		{
			// AccessToken class will have session details
			AccessToken accesstoken = AccessToken.CurrentAccessToken;
			_accessToken = accesstoken.TokenString;
			Debug.Log(accesstoken.UserId);

			_loginState.text = Localization.Get("UI_TITLE_195");
			_currentLoginState.text = Localization.Get("UI_TITLE_198");

			_userID = accesstoken.UserId;

			// Print current access token's granted permissions
			foreach (string perm in accesstoken.Permissions)
			{
				Debug.Log(perm);
			}

			// The flag is saved only the first time, which avoids a save on every login.
			if(!GameData.Instance._playerData.facebookLogin)
			{
				GameData.Instance._playerData.facebookLogin = true;
				GameData.Instance.SaveData();
			}

			// Runs the action that asked for the login. For example, ShareLink while logged out
			// sets 3; after login ShareLink runs again, now takes the logged-in branch, and the
			// reset below stops a later manual login from repeating it.
			switch(loginNextEvent)
			{
			case 1:
				FBSShotAndUpload();
				break;
			case 2:
				FriendList();
				break;
			case 3:
				ShareLink();
				break;
			}

			loginNextEvent = 0;

			GameData.Instance._firebaseMN.LogEvent("FacebookLogin", string.Empty);
		}
		else
		{
			_currentLoginState.text = Localization.Get("UI_TITLE_199");
			_loginState.text = Localization.Get("UI_TITLE_193");
			Debug.Log("User cancelled login");
		}
	}

	public void FaceBookLogin()
	{
		// A manual login clears the pending action; callers that queue one set loginNextEvent
		// before they call LoginWithPublishPermission.
		loginNextEvent = 0;
		LoginWithPublishPermission();
		FB.Mobile.ShareDialogMode = Facebook.Unity.ShareDialogMode.AUTOMATIC;
	}

	/// <summary>
	/// While logged out this only queues action 1 and starts a login, and AuthCallback calls back
	/// here once the session exists.
	/// </summary>
	public void FBSShotAndUpload()
	{
		if(FB.IsLoggedIn)
		{
			StartCoroutine(FaceBookScreenShot());
			loginNextEvent = 0;
		}
		else
		{
			loginNextEvent = 1;
			LoginWithPublishPermission();
		}

		GameData.Instance._famousMN.facebookUpload = true;
	}

	public IEnumerator FaceBookScreenShot()
	{
		yield return StartCoroutine(TakeScreenshot());
	}

	/// <summary>
	/// The loading overlay shown here is hidden by HandleResult. When logged out, no pending action
	/// is queued, so the user has to press upload again after logging in.
	/// </summary>
	public void UploadScreenShot()
	{
		if(FB.IsLoggedIn)
		{
			GameData.Instance._loadingDelay.LoadingOnOff(true);
			StartCoroutine(FaceBookUploadScreenShot());
		}
		else
		{
			LoginWithPublishPermission();
		}
	}

	/// <summary>
	/// Builds a multipart form with the typed message and the PNG; the tick count makes each file
	/// name different. FB.API returns at once and HandleResult gets the reply later.
	/// </summary>
	public IEnumerator FaceBookUploadScreenShot()
	{
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("message", _facebookMent.value);
		wwwForm.AddBinaryData("image", screenshot, "GoFish" + DateTime.Now.Ticks + ".png");
		FB.API("me/photos", HttpMethod.POST, HandleResult, wwwForm);

		yield return null;
	}

	private void OnHideUnity(bool isGameShown)
	{
		Status = "Success - Check log for details";
		LastResponse = string.Format("Success Response: OnHideUnity Called {0}\n", isGameShown);
		Debug.Log("Is game shown: " + isGameShown);
	}

	/// <summary>
	/// Destroys the preview texture because TakeScreenshot creates a new one for each capture.
	/// </summary>
	public void CloseSharePopup()
	{
		_screenShotResultObj.SetActive(false);
		_facebookMent.value = string.Empty;
		Destroy(_screenShotTexture.mainTexture);
		_screenShotTexture.mainTexture = null;
	}

	/// <summary>
	/// The overlay and popup are reset before the null check, so they close even when no result
	/// arrives.
	/// </summary>
	protected void HandleResult(IResult result)
	{
		GameData.Instance._loadingDelay.LoadingOnOff(false);
		_screenShotResultObj.SetActive(false);
		_facebookMent.value = string.Empty;

		if (result == null)
		{
			Debug.Log("Null Response\n");
			return;
		}

		// Some platforms return the empty string instead of null.
		Status = null;
		LastResponse = null;

		if(!string.IsNullOrEmpty(result.Error))
		{
			Status = "Error - Check log for details";
			LastResponse = "Error Response:\n" + result.Error;
		}
		else if(result.Cancelled)
		{
			Status = "Cancelled - Check log for details";
			LastResponse = "Cancelled Response:\n" + result.RawResult;
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Status = "Success - Check log for details";
			LastResponse = "Success Response:\n" + result.RawResult;
		}
		else
		{
			LastResponse = "Empty Response\n";
		}

		Debug.Log(Status);
		Debug.Log(LastResponse);

		// Get API results
		if(!string.IsNullOrEmpty(result.RawResult))
		{
			Dictionary<string, object> _data = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

			if(_data != null && _data.ContainsKey("id"))
			{
				string _photoID = _data["id"].ToString();
				Debug.Log(_photoID);
				_imageUID = _photoID;
				StartCoroutine(GetScreenShotPhoto());
			}
		}
	}

	/// <summary>
	/// WaitForEndOfFrame is needed so ReadPixels copies the fully rendered frame. RGB24 drops
	/// alpha, and the preview is shown at a fixed 400x711.
	/// </summary>
	public IEnumerator TakeScreenshot()
	{
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;

		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		screenshot = tex.EncodeToPNG();
		destination = System.IO.Path.Combine(Application.persistentDataPath, "ScreenShot.png");
		System.IO.File.WriteAllBytes(destination, screenshot);

		// The previous capture's texture is freed before the new one replaces it.
		Destroy(_screenShotTexture.mainTexture);
		_screenShotTexture.mainTexture = tex;
		_screenShotTexture.SetDimensions(400, 711);

		// The realtime waits ignore Time.timeScale, so the short overlay flash before the popup
		// still plays while the game is paused.
		yield return new WaitForSecondsRealtime(0.5f);

		GameData.Instance._loadingDelay.LoadingOnOff(true);
		yield return new WaitForSecondsRealtime(0.5f);
		GameData.Instance._loadingDelay.LoadingOnOff(false);

		_screenShotResultObj.SetActive(true);
	}

	/// <summary>
	/// Asks the Graph API for the uploaded photo's images and polls for up to 5 seconds of frame
	/// time. A timeout or an error only hides the overlay; only a clean reply shows the toast and
	/// calls EndUpload. The response body is not read.
	/// </summary>
	public IEnumerator GetScreenShotPhoto()
	{
		Debug.Log(_imageUID);

		bool _errChk = false;
		string url = string.Format("https://graph.facebook.com/v2.7/{0}?fields=images&access_token={1}", _imageUID, AccessToken.CurrentAccessToken.TokenString);
		WWW www = new WWW(url);
		
		// Wait for download to complete
		float elapsedTime = 0.0f;
		
		// Wait for download to complete and exit out if it takes more than 5 seconds
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 5.0f)
			{
				_errChk = true;
				break;
			}
			yield return null;
		}

		if(!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			_errChk = true;
			print("Error: " + www.error);
			GameData.Instance._loadingDelay.LoadingOnOff(false);
			yield break;
		}

		if(!_errChk)
		{
			GameData.Instance._uiMN.ToastPopup(Localization.Get("FACEBOOK_PIC_SHARE_END"));
			GameData.Instance._famousMN.EndUpload();
			GameData.Instance._loadingDelay.LoadingOnOff(false);
		}
	}

	/// <summary>
	/// Posts a feed story with localized title, caption and description and the given image; new
	/// Uri throws on a malformed address.
	/// </summary>
	public void FeedShare(string _imageURL)
	{
		Debug.Log(_imageURL);
		FB.FeedShare(
			AccessToken.CurrentAccessToken.UserId,
			new System.Uri("http://solvinixs.com/gofish"),
			Localization.Get("UI_TITLE_205"),
			Localization.Get("UI_TITLE_203"),
			Localization.Get("UI_TITLE_204"),
			new System.Uri(_imageURL),
			string.Empty,
			FeedResult);
	}

	/// <summary>
	/// Follows the same status mapping as HandleResult, but only a non-empty success sets
	/// shareFacebookLink, and that flag is saved once.
	/// </summary>
	protected void FeedResult(IResult result)
	{
		if (result == null)
		{
			Debug.Log("Null Response\n");
			return;
		}

		if(!string.IsNullOrEmpty(result.Error))
		{
			Status = "Error - Check log for details";
			LastResponse = "Error Response:\n" + result.Error;
			Debug.Log("FeedResult " + LastResponse);
		}
		else if(result.Cancelled)
		{
			Status = "Cancelled - Check log for details";
			LastResponse = "Cancelled Response:\n" + result.RawResult;
			Debug.Log("FeedResult " + LastResponse);
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Status = "Success - Check log for details";
			LastResponse = "Success Response:\n" + result.RawResult;
			Debug.Log("FeedResult " + LastResponse);
			GameData.Instance._firebaseMN.LogEvent("FacebookShareScreenShot", string.Empty);

			if(!GameData.Instance._playerData.shareFacebookLink)
			{
				GameData.Instance._playerData.shareFacebookLink = true;
				GameData.Instance.SaveData();
			}
		}
		else
		{
			LastResponse = "Empty Response\n";
		}
		
		Debug.Log(Status);
		Debug.Log(LastResponse);
	}

	/// <summary>
	/// When logged out, the share is queued as action 3 and repeated by AuthCallback after login.
	/// </summary>
	public void ShareLink()
	{
		string _appLink = "http://solvinixs.com/gofish";

		if(FB.IsLoggedIn)
		{
			FB.ShareLink(
				new System.Uri(_appLink),
				Localization.Get("UI_TITLE_205"),
				Localization.Get("UI_TITLE_203"),
				new System.Uri("http://solvinixs.com/gofish"),
				ShareCallback);
		}
		else
		{
			loginNextEvent = 3;
			LoginWithPublishPermission();
		}
	}

	/// <summary>
	/// A cancel or an error is only logged; any other reply, with or without a post id, marks the
	/// link as shared, saves it and logs the event.
	/// </summary>
	protected void ShareCallback(IShareResult result)
	{
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("ShareCallback ShareLink Error: " + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.PostId))
		{
			Debug.Log("ShareCallback Result" + result.RawResult);
			Debug.Log("ShareCallback " + result.PostId);
			GameData.Instance._playerData.shareFacebookLink = true;
			GameData.Instance.SaveData();
			GameData.Instance._firebaseMN.LogEvent("FacebookShare", string.Empty);
		}
		else
		{
			GameData.Instance._playerData.shareFacebookLink = true;
			GameData.Instance.SaveData();
			Debug.Log("ShareLink success!");
			GameData.Instance._firebaseMN.LogEvent("FacebookShare", string.Empty);
		}
	}

	public void InviteFriend()
	{
		FB.Mobile.AppInvite(new System.Uri("https://fb.me/APP_LINK_ID"),new System.Uri("http://solvinixs.com/gofish/title.jpg"), AppInviteCallback);
	}

	protected void AppInviteCallback(IAppInviteResult result)
	{
		// Only the number of entries in the result is logged, and nothing is stored.
		Debug.Log(result.ResultDictionary.Count);
	}

	/// <summary>
	/// The filter offers friends who already play and friends who do not; when logged out, the
	/// request is queued as action 2.
	/// </summary>
	public void FriendList()
	{
		if(FB.IsLoggedIn)
		{
			string _message = "Welcome! and Enjoy this game!!";
			List<object> _inviteFilter = new List<object> {"app_non_users", "app_users"};

			FB.AppRequest(_message,
				null,
				_inviteFilter,
				null,
				null,
				null,
				null,
				AppRequestCallback);
		}
		else
		{
			loginNextEvent = 2;
			LoginWithPublishPermission();
		}
	}

	/// <summary>
	/// Reads the "to" field as comma-separated ids and stores only those not already saved. For
	/// example, stored [a,b] and a reply of "b,c" add c, save, show a notice with count 1 and
	/// update the label to 3.
	/// </summary>
	protected void AppRequestCallback(IAppRequestResult result)
	{
		if(result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error) || string.IsNullOrEmpty(result.RawResult))
		{
			return;
		}

		List<string> _newFriendList = new List<string>();

		char[] _commaSeparator = {','};

		JsonData jsonData = JsonMapper.ToObject(result.RawResult);
		List<string> _friendList = new List<string>();

		string[] _friendIds = jsonData["to"].ToString().Split(_commaSeparator);
		for(int i=0;i<_friendIds.Length;i++)
		{
			_friendList.Add(_friendIds[i]);
			Debug.Log("친구초대 결과2 " + _friendList[i]);
		}

		if(GameData.Instance._playerData._faceBookFriendList == null)
		{
			GameData.Instance._playerData._faceBookFriendList = new List<string>();
		}

		for(int i=0;i<_friendList.Count;i++)
		{
			// With nothing stored yet, every id in the reply counts as new.
			if(GameData.Instance._playerData._faceBookFriendList.Count == 0)
			{
				_newFriendList.Add(_friendList[i]);
			}
			else
			{
				bool _addCheck = true;
				for(int j=0;j<GameData.Instance._playerData._faceBookFriendList.Count;j++)
				{
					if(GameData.Instance._playerData._faceBookFriendList[j] == _friendList[i])
					{
						_addCheck = false;
						break;
					}
				}
				if(_addCheck)
				{
					_newFriendList.Add(_friendList[i]);
				}
			}
			Debug.Log("친구 리스트 " + _friendList[i]);
		}

		if(_newFriendList.Count > 0)
		{
			for(int i=0;i<_newFriendList.Count;i++)
			{
				GameData.Instance._playerData._faceBookFriendList.Add(_newFriendList[i]);
			}

			GameData.Instance.SaveData();
			string _strFormat = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FACEBOOK_MENT4"), _newFriendList.Count.ToString());
			GameData.Instance._uiMN.NoticePopupOpen(0, _strFormat, null, "CloseAllNoticePopup", 0);
		}

		_friendCount.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FACEBOOK_MENT3"), GameData.Instance._playerData._faceBookFriendList.Count.ToString());

		GameData.Instance._firebaseMN.LogEvent("FacebookInvite", string.Empty);
	}

	/// <summary>
	/// Rebuilds the friend count label in the current language; this relies on InitFaceBook having
	/// created the list.
	/// </summary>
	public void ChangeFaceBookLanguage()
	{
		_friendCount.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FACEBOOK_MENT3"), GameData.Instance._playerData._faceBookFriendList.Count.ToString());
	}

	/// <summary>
	/// Picks the page by device language. Only the first visit opens a notice whose button calls
	/// LikeResult, and likeChk is saved so the reward is offered once.
	/// </summary>
	public void LikeSend()
	{
		if(Application.systemLanguage.ToString() == "Korean")
		{
			Application.OpenURL("https://m.facebook.com/SolvinixStudio");
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/QualeRel");
		}

		GameData.Instance._firebaseMN.LogEvent("FacebookLike", string.Empty);

		if(!GameData.Instance._playerData.likeChk)
		{
			string _content = Localization.Get("FACEBOOK_LIKE_RESPON");
			GameData.Instance._uiMN.NoticePopupOpen(0, _content, this.gameObject, "LikeResult", 0);
			GameData.Instance._playerData.likeChk = true;
			GameData.Instance.SaveData();
		}
	}

	/// <summary>
	/// Grants 10 through DiaGet, the same number shown in the reward message.
	/// </summary>
	public void LikeResult()
	{
		string _content = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_REWARD_1"), "10");
		GameData.Instance._uiMN.NoticePopupOpen(0, _content, null, "CloseAllNoticePopup", 0);
		GameData.Instance._gm.DiaGet(10);
	}

	void LikeCallback(IResult result)
	{
		Debug.Log("좋아요 결과" + result.RawResult);
	}
}
