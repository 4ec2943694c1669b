/*
 * Fetches a cross-promotion catalog from a remote server at startup and may show one image
 * advertising another project. Start requests the server time, then waits for LoadIndex. LoadIndex
 * fills _ssSdkIndex with per-language enable flags and, when ExistAds finds an eligible project,
 * runs LoadInfo to fill _ssSdkInfo with links and downloaded image bytes. FirstAdsPopup then
 * advances a launch counter and may call AdsShow, which picks a random eligible project, marks it
 * as shown and puts its image and link on the ad panel. PlayerPrefs holds one integer per project,
 * and ExistAds skips any project whose value is no longer 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Net;
using System;
using System.Collections.Generic;
using LitJson;

public class SSSdkIndex
{
    /// <summary>
    /// Project name
    /// 
    /// </summary>
    public string projectName { get; set; }

    /// <summary>
    /// Korean
    /// 
    /// 활성화 : 1
    /// 비활성화 : 0
    /// </summary>
    public int korean { get; set; }

    /// <summary>
    /// English
    /// 
    /// 활성화 : 1
    /// 비활성화 : 0
    /// </summary>
    public int english { get; set; }

    /// <summary>
    /// Japanese
    /// 
    /// 활성화 : 1
    /// 비활성화 : 0
    /// </summary>
    public int japanese { get; set; }

    /// <summary>
    /// Chinese(Simplified)
    /// 
    /// 활성화 : 1
    /// 비활성화 : 0
    /// </summary>
    public int chineseS { get; set; }

    /// <summary>
    /// Chinese(Traditional)
    /// 
    /// 활성화 : 1
    /// 비활성화 : 0
    /// </summary>
    public int chineseT { get; set; }

    /// <summary>
    /// Others
    /// 
    /// 활성화 : 1
    /// 비활성화 : 0
    /// </summary>
    public int etc { get; set; }
}
/// <summary>
/// 타 게임 정보
/// </summary>
public class SSSdkInfo
{
   /// <summary>
   /// project name
   /// </summary>
    public string projectName { get; set; }

    /// <summary>
    /// URL
    /// </summary>
    public string url { get; set; }

    /// <summary>
    /// image file to save
    /// </summary>
    public Byte[] imageData { get; set; }

    /// <summary>
    /// which language is prefer to show Ads?
    /// </summary>
    public string language { get; set; }

    /// <summary>
    /// china? japane? other global?
    /// </summary>
    public string etc { get; set; }
    
}

/// <summary>
/// Awake registers this instance as GameData.Instance._solvinixSdk; _adsObj and _adsTexture must be
/// assigned before AdsShow runs.
/// </summary>
public class SolvinixSDK : MonoBehaviour {

    /// <summary>
    /// Keyed by each JSON row's "no" value; a number already present is skipped, so the first row
    /// with that number wins.
    /// </summary>
    public Dictionary<int, SSSdkIndex> _ssSdkIndex = new Dictionary<int, SSSdkIndex>();
    /// <summary>
    /// Keyed like _ssSdkIndex, but each entry also holds image bytes that LoadInfo downloads in
    /// full.
    /// </summary>
    public Dictionary<int, SSSdkInfo> _ssSdkInfo = new Dictionary<int, SSSdkInfo>();

    /// <summary>
    /// Rebuilt by every ExistAds call with the projects that may be advertised now; AdsShow picks
    /// from this list.
    /// </summary>
    public List<string> existPackageName = new List<string>();

    public enum CurrentProjectName {
        DotRangers,
        GoFish,
        DotCrush,
        Alpacapaca,
    }

    /// <summary>
    /// ExistAds never lists the project named here, so the running game is never advertised to
    /// itself.
    /// </summary>
    public CurrentProjectName _currentProjectName;
    public GameObject _adsObj;
    public bool showAds;
    /// <summary>
    /// LoadInfo sets this true when it finishes, whether or not its request succeeded;
    /// FirstAdsPopup sets it back to false.
    /// </summary>
    public bool loadAdsDone;
    public string imageClickLink;

    /// <summary>
    /// Scratch value for CountryChk: the language flag of the matched index row, or 0 when no row
    /// matched.
    /// </summary>
    int adsState;
    public RawImage _adsTexture;
    Texture2D _loadTexture;

    float timer;
    float timerLimit = 5.0f;
    /// <summary>
    /// Ticks of the server time from GetUTCTimer; stays 0 if that request fails or has not
    /// finished.
    /// </summary>
    public long serverLoadTimer;
    private long utcTimer;

    /// <summary>
    /// When true, FirstAdsPopup never shows an ad.
    /// </summary>
    public bool _reviewchk;

    void Awake()
    {
        GameData.Instance._solvinixSdk = this;
    }

    // Use this for initialization
    IEnumerator Start () {
        // Not awaited, so the server time may arrive before or after the ad decision.
        UTCTimer();
        // Awaited so both dictionaries and existPackageName are filled before FirstAdsPopup reads
        // them.
        yield return StartCoroutine(LoadIndex());
        FirstAdsPopup();
    }

    public void UTCTimer()
    {
        StartCoroutine(GetUTCTimer());
    }

    private IEnumerator GetUTCTimer()
    {
        WWW www = new WWW("http://promo-server.example/datetime.php");

        yield return www;

        if (www != null)
        {
            if (www.error == null && www.text.Length > 0)
            {
                // Parses the reply with the current culture and throws FormatException if it is
                // not a date and time; Ticks counts 100-nanosecond units.
                DateTime dt = Convert.ToDateTime(www.text);
                utcTimer = dt.Ticks;
                serverLoadTimer = utcTimer;
            }
        }
    }

    public void FirstAdsPopup()
    {
        loadAdsDone = false;

        // Placeholder at screen size; a successful LoadImage in AdsShow replaces its size and
        // format with those of the decoded image.
        _loadTexture = new Texture2D(Screen.width, Screen.height);
        _loadTexture.Resize(Screen.width, Screen.height, TextureFormat.RGB565, false);

        // Must run before the check below because it advances TutoChk: starting from a missing
        // key, these calls set it to 0, 1 and then 2, so the third call is the first to pass the >
        // 1 test.
        InitAdsInfo();

        // existPackageName stays empty when the index failed to load or no project qualified, so
        // no ad is shown then.
        if (PlayerPrefs.GetInt("TutoChk") > 1 && existPackageName.Count > 0 && !_reviewchk)
        {
            AdsShow();
        }
    }

    public IEnumerator LoadIndex()
    {
        WWW www = new WWW("http://promo-server.example/sssdk/sssdk_index.php");
        yield return www;

        if (www != null)
        {
            if (www.text.Length > 0 && www.error == null)
            {
                // Each row must carry "no", "ProjectName" and the language keys; Convert.ToInt32
                // throws if a value is not numeric text.
                JsonData _jsonList = JsonMapper.ToObject(www.text);
                for (int i = 0; i < _jsonList.Count; i++)
                {
                    SSSdkIndex ssSdkIndex = new SSSdkIndex();
                    int projectNo = System.Convert.ToInt32(_jsonList[i]["no"].ToString());
                    if (!_ssSdkIndex.ContainsKey(projectNo))
                    {
                        ssSdkIndex.projectName = _jsonList[i]["ProjectName"].ToString();
                        ssSdkIndex.korean = System.Convert.ToInt32(_jsonList[i]["Korean"].ToString());
                        ssSdkIndex.english = System.Convert.ToInt32(_jsonList[i]["English"].ToString());
                        ssSdkIndex.japanese = System.Convert.ToInt32(_jsonList[i]["Japanese"].ToString());
                        ssSdkIndex.chineseS = System.Convert.ToInt32(_jsonList[i]["ChineseSimplified"].ToString());
                        ssSdkIndex.chineseT = System.Convert.ToInt32(_jsonList[i]["ChineseTraditional"].ToString());
                        ssSdkIndex.etc = System.Convert.ToInt32(_jsonList[i]["Ect"].ToString());
                        _ssSdkIndex.Add(projectNo, ssSdkIndex);
                    }
                }

                // Besides deciding whether the campaign list is needed, ExistAds fills
                // existPackageName, which FirstAdsPopup relies on later.
                if (ExistAds())
                {
                    yield return StartCoroutine(LoadInfo());
                }
            }
            else
            {
                Debug.Log("Load Fail With Error : " + www.error);
            }
        }
        else
        {
            Debug.Log("Load Fail SolvinixSDK Index");
        }
    }

    private IEnumerator LoadInfo()
    {
        WWW www = new WWW("http://promo-server.example/sssdk/sssdk_campaign.php");
        yield return www;

        if (www != null)
        {
            if (www.text.Length > 0 && www.error == null)
            {
                JsonData jsonList = JsonMapper.ToObject(www.text);
                for (int i = 0; i < jsonList.Count; i++)
                {
                    SSSdkInfo ssSdkInfo = new SSSdkInfo();

                    int projectNo = System.Convert.ToInt32(jsonList[i]["no"].ToString());
                    if (!_ssSdkInfo.ContainsKey(projectNo))
                    {
                        ssSdkInfo.projectName = jsonList[i]["ProjectName"].ToString();
                        ssSdkInfo.url = jsonList[i]["Url"].ToString();

                        WebClient webClient = new WebClient();
                        var imgPath = jsonList[i]["imgUrl"].ToString();
                        // Fetches the whole image synchronously before the loop moves on; AdsShow
                        // decodes these bytes later.
                        Byte[] imageBytes = webClient.DownloadData(imgPath);
                        webClient.Dispose();
                        ssSdkInfo.imageData = imageBytes;
                        ssSdkInfo.language = jsonList[i]["Language"].ToString();

                        // etc is set only when the row's Ect value is non-null; otherwise it stays
                        // null.
                        if (jsonList[i]["Ect"] != null)
                        {
                            ssSdkInfo.etc = jsonList[i]["Ect"].ToString();
                        }


                        _ssSdkInfo.Add(projectNo, ssSdkInfo);
                    }
                }
            }
            else
            {
                Debug.Log("Load Fail With Error : " + www.error);
            }
        }
        else
        {
            Debug.Log("Load Fail SolvinixSDK Index");
        }

        loadAdsDone = true;
    }

    /// <summary>
    /// Seeds each project's flag with 0 (not yet shown) only when the key is missing, so a stored 1
    /// is kept; TutoChk counts calls.
    /// </summary>
    public void InitAdsInfo()
    {
        if (!PlayerPrefs.HasKey("DotRangers"))
        {
            PlayerPrefs.SetInt("DotRangers", 0);
        }

        if (!PlayerPrefs.HasKey("GoFish"))
        {
            PlayerPrefs.SetInt("GoFish", 0);
        }

        if (!PlayerPrefs.HasKey("DotCrush"))
        {
            PlayerPrefs.SetInt("DotCrush", 0);
        }

        if (!PlayerPrefs.HasKey("Alpacapaca"))
        {
            PlayerPrefs.SetInt("Alpacapaca", 0);
        }

        if (!PlayerPrefs.HasKey("TutoChk"))
        {
            PlayerPrefs.SetInt("TutoChk", 0);
        }
        else
        {
            PlayerPrefs.SetInt("TutoChk", PlayerPrefs.GetInt("TutoChk") + 1);
        }
    }

    /// <summary>
    /// A project qualifies when its stored flag is 0, CountryChk accepts it for the device
    /// language, and it is not the running project. For example, when the running project is the
    /// second one and the first one's flag is 1, only the third and fourth can be listed, and only
    /// if their language flags are non-zero.
    /// </summary>
    bool ExistAds()
    {
        bool ableYN = false;

        existPackageName.Clear();

        if (PlayerPrefs.GetInt("DotRangers") == 0 && CountryChk("DotRangers") && _currentProjectName.ToString() != "DotRangers")
        {
            existPackageName.Add("DotRangers");
            ableYN = true;
        }

        if (PlayerPrefs.GetInt("GoFish") == 0 && CountryChk("GoFish") && _currentProjectName.ToString() != "GoFish")
        {
            existPackageName.Add("GoFish");
            ableYN = true;
        }

        if (PlayerPrefs.GetInt("DotCrush") == 0 && CountryChk("DotCrush") && _currentProjectName.ToString() != "DotCrush")
        {
            existPackageName.Add("DotCrush");
            ableYN = true;
        }

        if (PlayerPrefs.GetInt("Alpacapaca") == 0 && CountryChk("Alpacapaca") && _currentProjectName.ToString() != "Alpacapaca")
        {
            existPackageName.Add("Alpacapaca");
            ableYN = true;
        }

        return ableYN;
    }

    /// <summary>
    /// check country for setting Ads
    /// </summary>
    /// <param name="projectName">Name of sended project which you send.</param>
    /// <returns>last state about country setting</returns>
    private bool CountryChk(string projectName)
    {
        bool existAble = false;
        adsState = 0;

        if (_ssSdkIndex.Count > 0)
        {
            foreach (int i in _ssSdkIndex.Keys)
            {
                if (_ssSdkIndex[i].projectName == projectName)
                {
                    // SystemLanguage names outside these five, including plain Chinese, fall
                    // through to the etc flag.
                    switch (Application.systemLanguage.ToString())
                    {
                        case "Korean":
                            adsState = _ssSdkIndex[i].korean;
                            break;
                        case "English":
                            adsState = _ssSdkIndex[i].english;
                            break;
                        case "Japanese":
                            adsState = _ssSdkIndex[i].japanese;
                            break;
                        case "ChineseTraditional":
                            adsState = _ssSdkIndex[i].chineseT;
                            break;
                        case "ChineseSimplified":
                            adsState = _ssSdkIndex[i].chineseS;
                            break;
                        default:
                            adsState = _ssSdkIndex[i].etc;
                            break;
                    }
                    break;
                }
            }
        }
        
        if (adsState == 0)
        {
            existAble = false;
        }
        else
        {
            existAble = true;
        }
        return existAble;
    }

    /// <summary>
    /// Requires a non-empty existPackageName; Random.Range with integers excludes its upper bound,
    /// so a count of 3 yields 0, 1 or 2.
    /// </summary>
    void AdsShow()
    {
        _adsObj.SetActive(true);
        int randomIndex = UnityEngine.Random.Range(0, existPackageName.Count);
        string packageName = existPackageName[randomIndex];
        // The project is marked as shown before any image is found, so it is skipped on later
        // launches even if no campaign row matches.
        PlayerPrefs.SetInt(packageName, 1);
        
        foreach (int i in _ssSdkInfo.Keys)
        {
            if (_ssSdkInfo[i].projectName == packageName)
            {
                // A row in the device language or in English ends the search, whichever is
                // enumerated first. If neither is found, the texture stays blank and
                // imageClickLink keeps its previous value.
                if (_ssSdkInfo[i].language == Application.systemLanguage.ToString())
                {
                    _loadTexture.LoadImage(_ssSdkInfo[i].imageData);
                    imageClickLink = _ssSdkInfo[i].url;
                    break;
                }
                else if (_ssSdkInfo[i].language == "English")
                {
                    _loadTexture.LoadImage(_ssSdkInfo[i].imageData);
                    imageClickLink = _ssSdkInfo[i].url;
                    break;
                }
            }
        }
        _adsTexture.texture = _loadTexture;
    }

    /// <summary>
    /// Opens the stored link and then hides the panel; the shown flag was already saved in AdsShow.
    /// </summary>
    public void ClickAds()
    {
        Application.OpenURL(imageClickLink);
        CloseAdsAndsSave();
    }

    public void CloseAdsAndsSave()
    {
        // Only hides the panel; nothing is written to PlayerPrefs here.
        _adsObj.SetActive(false);
    }
}
