/*
 * Wraps Unity's Social API and the Google Play Games plugin for sign-in, leaderboards,
 * achievements, outbound links, a support email and a cloud saved game named "GoFishSave". Sign-in
 * runs either at start-up (SocialChk) or on demand. The on-demand path records the requested
 * method in _targetMethod and replays it with SendMessage once authentication succeeds. Saving
 * serialises the player data with BinaryFormatter, stashes the bytes in static fields, then opens
 * and commits the snapshot through chained static callbacks. Loading opens the snapshot with
 * manual conflict resolution and hands the bytes to GameData.ConfirmCloudData. A silent "Confirm"
 * read chain only writes a status message into _cloudSaveMsg, which CloudSaveInfo shows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LitJson;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class SocialMN : MonoBehaviour {
	/// <summary>
	/// Set to false when a save starts and back to true on every save completion or failure path;
	/// it is static so the static plugin callbacks can reach it.
	/// </summary>
	static bool _cloudSaveChk = true;

	public AdsAdmob						_admobMN;

	public List<string>					_leaderBoardIos 	= new List<string> ();
	public List<string>					_leaderBoardAndroid = new List<string> ();

	public List<string>					_achievementIos 	= new List<string> ();
	public List<string>					_achievementAndroid	= new List<string> ();

	public string						_facebookURL		= "";
	public string						_tweeterURL			= "";
	public string						_instaURL           = "";
    public string						_solvinixUrl        = "";

    /// <summary>
    /// Holds the result of the last start-up authentication from ProcessAuthentication; the other
    /// methods check Social.localUser.authenticated instead.
    /// </summary>
    public bool                         _socialLogin { get; set; }

	/// <summary>
	/// Name of a method on this GameObject to re-run through SendMessage after on-demand sign-in
	/// succeeds; an empty string means nothing is pending.
	/// </summary>
	public string _targetMethod = string.Empty;

	/// <summary>
	/// Static so the static callbacks can reset it; GoogleCloudSaveProcess skips saving while it is
	/// true, and OnSavedGameWritten clears it.
	/// </summary>
	public static bool _cloudSaveNow = false;

	/// <summary>
	/// Serialised player data passed from SaveFile to OnSavedGameOpenedToSave, because the plugin's
	/// open callback only receives a status and metadata.
	/// </summary>
	public static byte[] 					_saveByteData = null;
	/// <summary>
	/// Set just before SaveGame and cleared only in OnSavedGameWritten, so a second open that
	/// succeeds while a commit is pending takes the failure branch instead of committing again.
	/// </summary>
	public static bool						_saveUse = false;

	void Awake() {
		// Registers this instance in the GameData singleton so other managers can call it.
		GameData.Instance._socialMN = this;
	}

	/*@==========================================================
		SOCIAL CHECK
	==========================================================@*/
	public void SocialChk() {
		Debug.Log("클라우드 세이브 사용 여부 체크 : " + GameData.Instance._playerData._cloudSaveUse);
		// With _oneStore set, Play Games is configured with saved games and activated before
		// authenticating. Otherwise only iPhone authenticates here, without activating Play Games,
		// and every other platform waits for the on-demand flow.
		if(GameData.Instance._inappPurchaseMN._oneStore){
			//원스토어 전용
			PlayGamesClientConfiguration config = new
				PlayGamesClientConfiguration.Builder()
					.EnableSavedGames()
					.Build();
			
			// InitializeInstance must run before Activate so the saved-games configuration is in
			// place when the platform becomes active.
			PlayGamesPlatform.InitializeInstance (config);
			// recommended for debugging:
			PlayGamesPlatform.DebugLogEnabled = true;
			// Activate the Google Play Games platform
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate(ProcessAuthentication);
		}else{
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				Social.localUser.Authenticate(ProcessAuthentication);
			}
		}
	}

	/// <summary>
	/// Runs after start-up sign-in whether it succeeded or not; GoogleCloudLoadConfirm then either
	/// probes the cloud snapshot or records a failure message.
	/// </summary>
	public void ProcessAuthentication (bool success) {
		_socialLogin = success;
		Debug.Log("ProcessAuthentication " + success);
		GoogleCloudLoadConfirm ();
	}

	//로컬 소셜 로그인 체크
	public void SocialChkLocalStart(string method = "") {
		if(GameData.Instance._inappPurchaseMN._oneStore){return;}
		Time.timeScale = 0f;
		_targetMethod = method;
		string noticeStr = Localization.Get("SOCIAL_USE_CHK");
		GameData.Instance._uiMN.NoticePopupOpen(1, noticeStr, this.gameObject, "SocialChkLocal");
	}

	public void SocialChkLocal() {
		if(GameData.Instance._inappPurchaseMN._oneStore){return;}
		GameData.Instance._uiMN.CloseAllNoticePopup();
		// Shows the loading overlay while authentication runs; ProcessAuthForLocal hides it
		// whatever the outcome.
		GameData.Instance._loadingDelay.LoadingOnOff(true);

		PlayGamesClientConfiguration config = new
			PlayGamesClientConfiguration.Builder()
				.EnableSavedGames()
				.Build();

		PlayGamesPlatform.InitializeInstance (config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate ();
		PlayGamesPlatform.Instance.Authenticate(ProcessAuthForLocal);
	}

	public void ProcessAuthForLocal(bool success) {
		GameData.Instance._loadingDelay.LoadingOnOff(false);
		// On success, stores _googleSocialChk, saves, and shows a notice whose confirm calls
		// ProcessAuthForLocalDone. On failure, it unpauses and drops the pending method so it is
		// never replayed.
		if (success) {
			string txtStr = Localization.Get ("CLOUD_SAVE_SUCCESS");
			GameData.Instance._uiMN.NoticePopupOpen (0, txtStr, this.gameObject, "ProcessAuthForLocalDone");
			GameData.Instance._playerData._googleSocialChk = true;
			GameData.Instance.SaveData ();
		}
		else {
			Time.timeScale = 1f;
			_targetMethod = string.Empty;
			string txtStr = Localization.Get ("CLOUD_SAVE_FAIL");
			GameData.Instance._uiMN.NoticePopupOpen (0, txtStr, null, "CloseAllNoticePopup");
		}
	}

	/// <summary>
	/// Unpauses and replays the pending method once, then clears it. The replayed method now sees
	/// an authenticated user, so it does not loop back into SocialChkLocalStart.
	/// </summary>
	public void ProcessAuthForLocalDone() {
		Time.timeScale = 1f;
		GameData.Instance._uiMN.CloseAllNoticePopup();
		if(_targetMethod != string.Empty){ 
			SendMessage(_targetMethod);
			_targetMethod = string.Empty;
		}
	}

	// Social Functions ---------------
	public void ShowLeaderBoard() {
		// Signed out, this starts the on-demand sign-in and is replayed afterwards.
		if(Social.localUser.authenticated){
            //원스토어, 구글
            if (GameData.Instance._inappPurchaseMN._oneStore){
            }
            else{ // 구글
                Debug.Log(_leaderBoardAndroid[0]);
                // Only the first Android leaderboard ID is used, so the list needs at least one
                // entry.
                PlayGamesPlatform.Instance.ShowLeaderboardUI(_leaderBoardAndroid[0]);
            }
		}else{
			SocialChkLocalStart("ShowLeaderBoard");
		}
	}

	public void UpdateLeaderBoard(long score) {
		// Unlike the Show methods, reporting while signed out is skipped instead of prompting
		// sign-in.
		if(Social.localUser.authenticated){
            //원스토어, 구글
            if (GameData.Instance._inappPurchaseMN._oneStore){
            }
            else{ // 구글
                string leaderBoardStr = _leaderBoardAndroid[0];
			    Social.ReportScore(score, leaderBoardStr, (bool success) => {
					if(success){
						Debug.Log("Update Score Success");
					}else{
						Debug.Log("Update Score Fail");
					}
				});
            }
      }
	}

	public void ShowAchievements() {
		if(Social.localUser.authenticated){
            //원스토어, 구글
            if (GameData.Instance._inappPurchaseMN._oneStore){
            }
            else{ // 구글
                Social.ShowAchievementsUI();
            }
        }else{
			SocialChkLocalStart("ShowAchievements");
		}
	}

	public void AchievementsRecord(string code) {
		if(Social.localUser.authenticated){
            //원스토어, 구글
            if (GameData.Instance._inappPurchaseMN._oneStore){
            }
            else{ // 구글
                // Reporting 100.0 percent completes the achievement in one call instead of
                // tracking partial progress.
                Social.ReportProgress(code, 100.0, (bool result) => {
                    Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                });
            }
		}
	}

	public void FaceBookLink() {
		Debug.Log("개발사 페이스북 열기");
		// Length > 1 treats an empty or one-character URL as unset, so nothing is opened.
		if(_facebookURL.Length > 1)Application.OpenURL(_facebookURL);	
	}

	public void TweeterLink() {
		Debug.Log("개발사 트위터 열기");
		if(_tweeterURL.Length > 1)Application.OpenURL(_tweeterURL);	
	}
  
  public void SolvinixLink() {
		Debug.Log("개발사 트위터 열기");
		if(_solvinixUrl.Length > 1)Application.OpenURL(_solvinixUrl);	
	}

	public void PostEmail() {
		// The version string is the Android one, which is used on every platform.
		string versionStr = GameData.Instance._serverMN._gameVersion_And;
		
		// The body appends player name, game version, device model and OS below a separator line,
		// giving support diagnostic details.
		string to = "support@studio.example",
		subject = EscapeURL (Localization.Get("UI_TITLE_337") + " / " + Localization.Get("UI_TITLE_338")),
		body = EscapeURL (Localization.Get("UI_TITLE_339")
			+ "\n\n\n\n________" 
			+ "\nUser Name : " + GameData.Instance._playerData._titleName
			+ "\nGame Version : " + versionStr
			+ "\nDevice Model : " + SystemInfo.deviceModel 
			+ "\nDevice OS : " + SystemInfo.operatingSystem 
			+ "\n________");
		
		Application.OpenURL("mailto:" + to + "?subject=" + subject + "&body=" + body);
	}

	private string EscapeURL (string url)
	{
		return WWW.EscapeURL (url).Replace ("+","%20");
	}  

	/*@==========================================================
		CloudData
	==========================================================@*/
	public void GoogleCloudSave() {
		GoogleCloudSaveProcess();
	}

	public void GoogleCloudSaveProcess() {
		// Saves only when signed in, not on _oneStore, and with no save flagged by _cloudSaveNow.
		if(Social.localUser.authenticated  && !GameData.Instance._inappPurchaseMN._oneStore && _cloudSaveNow == false){
			Debug.Log("구글 클라우드 세이브를 시도합니다..");
			SaveFile(GameData.Instance._playerData);
		}
	}

	public void SaveFile (GameData.PlayerData _data) {
		if (Social.localUser.authenticated) {
			_cloudSaveChk = false;
			// BinaryFormatter needs PlayerData to be serialisable; this same byte format is what
			// the load path hands to GameData.ConfirmCloudData.
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms, _data);
			byte[] bytedata = ms.ToArray();

			// Opens the snapshot for writing; the bytes reach the open callback through
			// _saveByteData.
			OpenSavedGame ("GoFishSave", true, bytedata);
		}
	}

	public void GoogleCloudLoadFile() {
		string noticeStr = Localization.Get("CLOUD_LOAD");
		// Asks for confirmation first; confirming calls GoogleCloudLoadProccess.
		GameData.Instance._uiMN.NoticePopupOpen(1, noticeStr, this.gameObject, "GoogleCloudLoadProccess");
	}

	public void GoogleCloudLoadProccess() {
		GameData.Instance._uiMN.CloseAllNoticePopup();
		if (Social.localUser.authenticated) {
			if(!GameData.Instance._inappPurchaseMN._oneStore){
				// Pauses and shows the loading overlay while the read chain runs; each failure
				// branch in that chain unpauses and hides the overlay.
				Time.timeScale = 0f;
				Debug.Log("Cloud data load start...");
				OpenSavedGame ("GoFishSave", false);
				Time.timeScale = 0f;
				GameData.Instance._loadingDelay.LoadingOnOff(true);
			}
		} else {
			// Signed out, this starts sign-in, and the load is replayed after it succeeds.
			SocialChkLocalStart("GoogleCloudLoadProccess");
		}
	}

	public void GoogleCloudLoadConfirm() {
			// Probes the cloud snapshot at start-up and leaves only a status text in
			// _cloudSaveMsg, with no popup or pause.
			if (Social.localUser.authenticated) {
				Debug.Log("Cloud data load start...");
				OpenSavedGameConfirm ("GoFishSave", false);
			} else {
			GameData.Instance._playerData._cloudSaveMsg = Localization.Get("SOCIAL_USE_FAIL");
			}
	}

	/// <summary>
	/// Saves resolve conflicts automatically, keeping the unmerged copy. Reads use manual
	/// resolution so CallConflict can inspect the unmerged bytes first. The true argument asks the
	/// plugin to prefetch both versions' data on conflict.
	/// </summary>
	public static void OpenSavedGame (string filename, bool bSave, byte[] bdata = null) {
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		if(bSave){
		  savedGameClient.OpenWithAutomaticConflictResolution(
		      filename,
		      DataSource.ReadCacheOrNetwork,
		      ConflictResolutionStrategy.UseUnmerged,
		      OnSavedGameOpenedToSave);
			_saveByteData = bdata;

		}else{
			savedGameClient.OpenWithManualConflictResolution(
				filename, DataSource.ReadCacheOrNetwork,
				true, CallConflict, OnSavedGameOpenedToRead);
		}
	}

	public static void OpenSavedGameConfirm (string filename, bool bSave, byte[] bdata = null) {
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		// Runs the same read open as OpenSavedGame, but routes conflicts and completion to the
		// Confirm callbacks.
		savedGameClient.OpenWithManualConflictResolution(
			filename, DataSource.ReadCacheOrNetwork,
			true, CallConflictConfirm, OnSavedGameOpenedToReadConfirm);
	}

	static void OnSavedGameOpenedToSave(SavedGameRequestStatus status, ISavedGameMetadata game) {
		// Commits only when the open succeeded, the stashed bytes are non-empty and no commit is
		// pending. Every other path sets _cloudSaveChk back to true.
		if (status == SavedGameRequestStatus.Success) {
			byte[] savedData = _saveByteData;
            if (savedData.Length > 0 && !_saveUse){
				_saveUse = true;
				// Passes the time since midnight as the played-time metadata; for example, a save
				// at 14:30 records 14 hours 30 minutes.
				SaveGame (game, savedData, System.DateTime.Now.TimeOfDay); 
				Debug.Log("save succesing...");
			}else{
				
				string txtStr = Localization.Get ("CLOUD_SAVE_FAIL_NET");
				Debug.Log(txtStr);
				_cloudSaveChk = true;
			}
		}else{
			string txtStr = Localization.Get ("CLOUD_SAVE_FAIL_NET");
			Debug.Log(txtStr);

			Debug.Log("save error...");
			_cloudSaveChk = true;

		}
	}

	/// <summary>
	/// Builds metadata with the played time and a timestamped description, then commits the bytes;
	/// OnSavedGameWritten receives the result.
	/// </summary>
	static void SaveGame (ISavedGameMetadata game, byte[] savedData, System.TimeSpan totalPlaytime) {
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		var builder = new SavedGameMetadataUpdate.Builder ();
		builder = builder
			.WithUpdatedPlayedTime(totalPlaytime)
			.WithUpdatedDescription ("Saved game at " + DateTime.Now);

		SavedGameMetadataUpdate updatedMetadata = builder.Build ();

		savedGameClient.CommitUpdate (game, updatedMetadata, savedData, OnSavedGameWritten);
	}

	static void OnSavedGameWritten(SavedGameRequestStatus status,ISavedGameMetadata game) {
		// All save flags are cleared before the status check, so a failed write also frees the
		// next save.
		_saveUse = false;
		_cloudSaveNow = false;
		_cloudSaveChk = true;
		if (status == SavedGameRequestStatus.Success) {
			Debug.Log("save file success");

			// Formats the snapshot's modification time, in local time, into the message that
			// CloudSaveInfo later displays.
			string txtStr = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get ("CLOUD_LOAD_DATA"), game.LastModifiedTimestamp.ToLocalTime().ToString());
  			GameData.Instance._playerData._cloudSaveMsg =  txtStr;
		} else {
			Debug.Log("save error...");
		}
	}

	static void OnSavedGameOpenedToRead(SavedGameRequestStatus status, ISavedGameMetadata game) {
		// On success, the pause and overlay stay in place while the bytes are read. On failure,
		// they are cleared and a connection-failure notice appears.
		if (status == SavedGameRequestStatus.Success) {
			Debug.Log("클라우드 서버 접속에 성공하였습니다..");
			LoadGameData (game);
		} else {
			Time.timeScale = 1f;
			GameData.Instance._loadingDelay.LoadingOnOff(false);
      
			string txtStr = Localization.Get ("CLOUD_SERVER_CONNTECT_FAIL");
      
			GameData.Instance._uiMN.NoticePopupOpen(0, txtStr, null, "CloseAllNoticePopup");
		}
	}
	
	static void OnSavedGameOpenedToReadConfirm(SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status == SavedGameRequestStatus.Success) {
			Debug.Log("클라우드 서버 접속에 성공하였습니다..");
			LoadGameDataConfirm (game);
		} else {
			GameData.Instance._playerData._cloudSaveMsg = Localization.Get ("CLOUD_DATA_NOT_EXIST");
		}
	}

	static void LoadGameData (ISavedGameMetadata game) {
    // Stores the snapshot's local modification time before reading, so later messages can quote
    // it.
    GameData.Instance._saveFileDataLog = game.LastModifiedTimestamp.ToLocalTime().ToString();
    Debug.Log("클라우드 서버에서 데이터 로드를 시작합니다...");
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
	}
	
	static void LoadGameDataConfirm (ISavedGameMetadata game) {
    GameData.Instance._saveFileDataLog = game.LastModifiedTimestamp.ToLocalTime().ToString();
		Debug.Log("클라우드 서버에서 데이터 로드를 시작합니다...");
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData(game, OnSavedGameDataReadConfirm);
	}

	static void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data) {
    Debug.Log("데이터 리드 완료.");
  
    Debug.Log(status);
    
		// Only non-empty data from a successful read reaches GameData.ConfirmCloudData. Empty data
		// and failures both unpause, hide the overlay and show the same invalid-data notice.
		if (status == SavedGameRequestStatus.Success) {
      if(data.Length > 0){
        Debug.Log("클라우드 데이터 로드에 성공했습니다..");
				Debug.Log("클라우드 데이터를 이용하여 세이브를 시도합니다.");
        GameData.Instance.ConfirmCloudData(data);

      }else{
        Time.timeScale = 1f;
        
        GameData.Instance._loadingDelay.LoadingOnOff(false);
        
        string txtStr = Localization.Get ("CLOUD_DATA_NOT_VALID");
        GameData.Instance._uiMN.NoticePopupOpen(0, txtStr, null, "CloseAllNoticePopup");
      }
    }else{
			Debug.Log("클라우드 데이터 로드에 실패했습니다. 로컬 데이터를 불러옵니다.");
			Time.timeScale = 1f;
			GameData.Instance._loadingDelay.LoadingOnOff(false);
			string txtStr = Localization.Get ("CLOUD_DATA_NOT_VALID");
			GameData.Instance._uiMN.NoticePopupOpen(0, txtStr, null, "CloseAllNoticePopup");
    }
	}
	
	static void OnSavedGameDataReadConfirm(SavedGameRequestStatus status, byte[] data) {
    Debug.Log("데이터 리드 완료.");
    Debug.Log(status);
		// Writes a message only. With data, CLOUD_DATA_EXIST is filled with the _saveFileDataLog
		// time set by LoadGameDataConfirm or CallConflictConfirm; otherwise the no-save text is
		// used.
		if (status == SavedGameRequestStatus.Success) {
      if(data.Length > 0){
        Debug.Log("클라우드 데이터 로드에 성공했습니다..");
				Debug.Log("클라우드 데이터를 이용하여 세이브를 시도합니다.");
        GameData.Instance._playerData._cloudSaveMsg = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get ("CLOUD_DATA_EXIST"), GameData.Instance._saveFileDataLog);
      }else{
				GameData.Instance._playerData._cloudSaveMsg = Localization.Get ("CLOUD_SAVEDATA_NOT_EXIST");
      }
    }else{
		GameData.Instance._playerData._cloudSaveMsg = Localization.Get ("CLOUD_SAVEDATA_NOT_EXIST");
    }
	}

	/// <summary>
	/// Called during a read open when the cloud holds conflicting versions; _saveFileDataLog takes
	/// the unmerged version's time.
	/// </summary>
	static void CallConflict(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData) {
        GameData.Instance._saveFileDataLog = unmerged.LastModifiedTimestamp.ToLocalTime().ToString();
        Debug.Log("데이터 리드 완료, 데이터가 꼬여있음.");
		if(unmergedData.Length > 0){
     	Debug.Log("클라우드 데이터 로드에 성공했습니다..");
			Debug.Log("클라우드 데이터를 이용하여 세이브를 시도합니다.");
			// Keeps the unmerged version, as saves do (UseUnmerged); the open then completes and
			// OnSavedGameOpenedToRead reads it and offers it once.
			resolver.ChooseMetadata(unmerged);
		}else{
			// No version is chosen in this branch; instead the pause and overlay are cleared and
			// an invalid-data notice is shown.
			Time.timeScale = 1f;
        
			GameData.Instance._loadingDelay.LoadingOnOff(false);
      
			string txtStr = Localization.Get ("CLOUD_DATA_NOT_VALID");
			GameData.Instance._uiMN.NoticePopupOpen(0, txtStr, null, "CloseAllNoticePopup");
		}
	}

	/// <summary>
	/// Same check as CallConflict for the silent probe: it only fills _cloudSaveMsg, and chooses
	/// the unmerged version when it has data.
	/// </summary>
	static void CallConflictConfirm(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData) {
        GameData.Instance._saveFileDataLog = unmerged.LastModifiedTimestamp.ToLocalTime().ToString();
        Debug.Log("데이터 리드 완료, 데이터가 꼬여있음.");
		if(unmergedData.Length > 0){
      Debug.Log("클라우드 데이터 로드에 성공했습니다..");
      GameData.Instance._playerData._cloudSaveMsg = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get ("CLOUD_DATA_EXIST"), GameData.Instance._saveFileDataLog);
			resolver.ChooseMetadata(unmerged);
		}else{
			GameData.Instance._playerData._cloudSaveMsg = Localization.Get ("CLOUD_SAVEDATA_NOT_EXIST");
		}
	}

	public void CloudSaveInfo () {
		UIMN uiMN = GameData.Instance._uiMN;
		// Labels 67 and 68 of the UI list hold the cloud-save status line and the detail line
		// respectively.
		TweenAlpha tweenAlpha = uiMN._labelList[67].GetComponent<TweenAlpha> ();
		// When cloud save is on, the status label turns red and its alpha tween runs. When off, it
		// is white, fully opaque and still.
		if(GameData.Instance._playerData._cloudSaveUse){
			uiMN._labelList[67].text = Localization.Get ("DATA_SAVE_NOW_USE");
			uiMN._labelList[67].color =  Color.red;
			tweenAlpha.enabled = true;
			//active
			if(GameData.Instance._playerData._cloudSaveMsg != string.Empty){
				uiMN._labelList[68].text = GameData.Instance._playerData._cloudSaveMsg;
			}else{
				uiMN._labelList[68].text = Localization.Get ("CLOUD_STATE_NOTUSE");
			}
		}else{
			uiMN._labelList[67].text = Localization.Get ("CLOUD_STATE_USE");
			uiMN._labelList[67].color = Color.white;
			// Alpha is reset because disabling the tween would leave the label at whatever alpha
			// it last reached.
			uiMN._labelList[67].alpha = 1f;
			tweenAlpha.enabled = false;
			if(GameData.Instance._playerData._cloudSaveMsg != string.Empty){
				uiMN._labelList[68].text = GameData.Instance._playerData._cloudSaveMsg;
			}else{
				uiMN._labelList[68].text = Localization.Get ("CLOUD_STATE_NOTUSE");
			}
		}
	}

	public void CloudSaveUse () {
		//사용중 인데 눌렀다면, 사용중지
    
		if(GameData.Instance._playerData._cloudSaveUse == true){
			GameData.Instance._playerData._cloudSaveUse = false;
			string txtStr = Localization.Get ("CLOUD_STATE_STOP");
			GameData.Instance._uiMN.NoticePopupOpen(0, txtStr, null, "CloseAllNoticePopup");
		}else{
      if(Social.localUser.authenticated){
				string txtStr = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get ("CLOUD_LOAD_CONFIRM"),  GameData.Instance._playerData._cloudSaveMsg);
				GameData.Instance._uiMN.NoticePopupOpen(1, txtStr, this.gameObject, "CloudSaveStartOK");
      }else{
				// Signed out, this starts sign-in and replays CloudSaveUse once it succeeds.
				SocialChkLocalStart("CloudSaveUse");
      }
    }
		// Refreshes the labels at once; in the turn-on case they still show the old state until
		// the player confirms.
		CloudSaveInfo ();
	}

	public void CloudSaveStartOK () {
		//클라우드 세이브 시작
		GameData.Instance._cloudSaveNum = 0;
		// _cloudSaveNum is reset to zero just before cloud save is switched on.
		GameData.Instance._playerData._cloudSaveUse = true;
		
		GameData.Instance._uiMN.CloseAllNoticePopup();
		CloudSaveInfo ();
	}

	public void OpenCafe(){
	}
}
