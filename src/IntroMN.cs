/*
 * Runs the game's opening: a logo, then on the first launch only a five-slide intro with captions,
 * then it hides the skip buttons and shows _introBlock. Update drives a state machine. Each slide
 * state waits for its time limit, IntroChange fades the caption out and starts the _introChange
 * fade, and waitChange swaps the slide art mid-fade and then advances currentIntro and the state.
 * The logo state is left only through a call to LogoEnd. Caption texts come from Localization, in
 * a saved language or one picked from the system language.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroMN : MonoBehaviour
{
	/// <summary>
	/// s1 to s5 are the five slides, each showing caption _mentObj[n-1]; waitChange is the
	/// transition between them, and what it does depends on currentIntro.
	/// </summary>
	public enum IntroState
	{
		logo,
		s1,
		s2,
		s3,
		s4,
		s5,
		waitChange,
	}

	public bool _day7Chk;
	public GameObject _logoAnim;
	/// <summary>
	/// Index of the slide and caption on screen, 0 to 4; waitChange reads it to choose which art to
	/// swap and which state comes next.
	/// </summary>
	public int currentIntro;
	public List<GameObject> _introAnim = new List<GameObject>();
	public GameObject _skipBtn;
	public GameObject _allSkipBtn;
	public List<GameObject> _loadingPanel = new List<GameObject>();

	public List<GameObject> _mentObj = new List<GameObject>();
	public List<GameObject> _titleType = new List<GameObject>();

	public float _logoTimer;
	public float _logoTimerLimit;
	public float _introTimer;
	/// <summary>
	/// Seconds per slide: s1 uses entry 0 and s2 entry 1, while s3, s4 and s5 all use entry 2, so
	/// the list needs at least three entries.
	/// </summary>
	public List<float> _introTimerLimit = new List<float>();
	/// <summary>
	/// Counts time inside waitChange, measured against _introChange.duration.
	/// </summary>
	public float _introChangeTimer;

	public TweenAlpha _introChange;
	public TweenPosition _god;

	public TweenScale _cloud;
	public TweenAlpha _cloudAlpha;

	public GameObject _introBlock;

	public List<UILabel> _ment = new List<UILabel>();
	public AudioSource _introBgm;

	public IntroState _introState;

	public bool firstChk;
	public GameObject _languageChangePopup;
	public List<UILabel> _currentLanguage = new List<UILabel>();
	public List<GameObject> _currentLanguageShow = new List<GameObject>();

	
	/// <summary>
	/// SetLanguage runs first so the caption labels have text before any slide shows. The "First"
	/// key is saved here, before the intro plays, so firstChk is true only on the very first
	/// launch, even if that launch quits partway.
	/// </summary>
	void Start()
	{
		SetLanguage();
		_loadingPanel[0].SetActive(true);
		_loadingPanel[1].SetActive(false);
		_logoAnim.SetActive(true);
        _introState = IntroState.logo;
		if(PlayerPrefs.HasKey("First")) {
			firstChk = false;
		}
		else {
			PlayerPrefs.SetString("First", "True");
			firstChk = true;
		}
	}
	void Update()
	{
		switch(_introState)
		{
			// The logo state never advances by itself; _logoTimer just wraps to 0 each time it
			// passes _logoTimerLimit.
			case IntroState.logo:
				_logoTimer+=Time.deltaTime;
				if(_logoTimer>_logoTimerLimit)
				{
					_logoTimer = 0f;
				}
			break;

			case IntroState.s1:
				_introTimer+=Time.deltaTime;
				if(_introTimer>_introTimerLimit[0])
				{
					IntroChange();
					_introTimer = 0f;
				}
			break;
			case IntroState.s2:
				_introTimer+=Time.deltaTime;
				if(_introTimer>_introTimerLimit[1])
				{
					IntroChange();
					_introTimer = 0f;
				}
			break;
			// s3 goes straight to waitChange without IntroChange, so caption 2 is not faded out
			// and _introChange is not restarted, while _introChangeTimer still measures against
			// its duration.
			case IntroState.s3:
				_introTimer+=Time.deltaTime;
				if(_introTimer>_introTimerLimit[2])
				{
					_introChangeTimer = 0f;
					_introState = IntroState.waitChange;
					_introTimer = 0f;
				}
			break;
			
			case IntroState.s4:
				_introTimer+=Time.deltaTime;
				if(_introTimer>_introTimerLimit[2])
				{
					IntroChange();
					_introTimer = 0f;
				}
			break;
			// s5 has no next slide and the state stays s5 after EndIntro, so EndIntro runs again
			// each time the timer passes the limit, giving the same SetActive results.
			case IntroState.s5:
				_introTimer+=Time.deltaTime;
				if(_introTimer>_introTimerLimit[2])
				{
					EndIntro();
					_introTimer = 0f;
				}
			break;
			case IntroState.waitChange:
				_introChangeTimer+=Time.deltaTime;
				// Slides swap between 40% and 50% of the transition, while the fade covers the
				// screen, or on the one long frame that steps over that window. This can run on
				// several frames, so each case must be safe to repeat.
				if(_introChangeTimer > _introChange.duration*0.4f && _introChangeTimer - Time.deltaTime < _introChange.duration*0.5f)
				{
					// For example, with a duration of 1 s, a frame that moves the timer from 0.3
					// to 0.6 passes once, since 0.6 > 0.4 and 0.6 minus the frame time is 0.3 <
					// 0.5.
					switch(currentIntro)
					{
						case 0:
							_introAnim[0].SetActive(false);
							_introAnim[1].SetActive(true);

						break;

						case 1:
							_introAnim[1].SetActive(false);
							_introAnim[2].SetActive(true);		
						break;
						// Slide 3 is shown on top of slide 2, which stays active; case 3 later
						// hides both.
						case 2:

							_introAnim[3].SetActive(true);
						break;
						case 3:
							_introAnim[2].SetActive(false);
							_introAnim[3].SetActive(false);
							_introAnim[4].SetActive(true);
						break;
						case 4:
						break;
					}
				}
				// Once the whole fade has played, the next caption is shown and faded in, and the
				// state moves to the next slide.
				if(_introChangeTimer > _introChange.duration)
				{
					switch(currentIntro)
					{
						case 0:
							currentIntro = 1;

							_mentObj[0].SetActive(false);
							_mentObj[1].SetActive(true);
							MentTween(1, true);
							_introState = IntroState.s2;

						break;

						case 1:
							currentIntro = 2;
							_mentObj[1].SetActive(false);
							_mentObj[2].SetActive(true);
							MentTween(2, true);


							_introState = IntroState.s3;

						break;
						// Entering s4 also enables the scale and position tweens on slide 2 and
						// the _god, _cloud and _cloudAlpha tweens.
						case 2:
							_mentObj[2].SetActive(false);
							_mentObj[3].SetActive(true);
							MentTween(3, true);
							currentIntro = 3;
							_introState = IntroState.s4;
							_introAnim[2].GetComponent<TweenScale>().enabled = true;
							_introAnim[2].GetComponent<TweenPosition>().enabled = true;
							_god.enabled = true;
							_cloud.gameObject.SetActive(true);
							_cloud.enabled = true;
							_cloudAlpha.enabled = true;

						break;
						case 3:
							currentIntro = 4;
							_mentObj[3].SetActive(false);
							_mentObj[4].SetActive(true);
							MentTween(4, true);
							_introState = IntroState.s5;

						break;
						case 4:
							EndIntro();
						break;
					}
					_introChangeTimer = 0f;
				}
			break;

		}
	}
	/// <summary>
	/// On the first launch it shows caption 0 and slide 0, swaps the loading panels and starts s1;
	/// on later launches it ends the intro at once. Music is enabled only on the first launch.
	/// </summary>
	public void LogoEnd()
	{
		if(firstChk) {
			currentIntro = 0;
			_logoAnim.SetActive(false);
			
			_mentObj[0].SetActive(true);
			MentTween(0, true);
			_introAnim[0].SetActive(true);
			_loadingPanel[0].SetActive(false);
			_loadingPanel[1].SetActive(true);
			_introState = IntroState.s1;
			_introBgm.enabled = firstChk;
		}
		else {
			EndIntro();
			_introBgm.enabled = firstChk;
		}
	}
	/// <summary>
	/// Loads the scene at build index 1.
	/// </summary>
	public void LoadGame()
	{
		Application.LoadLevel(1);
	}
	/// <summary>
	/// A language saved under "LanguageChange" wins. Otherwise the system language is kept if it is
	/// one of five supported ones, and any other falls back to English; for example, a French
	/// system gives English. The result is saved back, so the system check only happens while no
	/// language is stored.
	/// </summary>
	public void SetLanguage()
	{
		string sLanguage = string.Empty;
        if(!PlayerPrefs.HasKey("LanguageChange")) 
		{
			switch (Application.systemLanguage.ToString())
			{
				case "Korean":
					sLanguage = "Korean";
				break;

				case "ChineseTraditional":
					sLanguage = "ChineseTraditional";
				break;

				case "English":
					sLanguage = "English";
				break;

				case "Japanese":
					sLanguage = "Japanese";
				break;

				case "ChineseSimplified":
					sLanguage = "ChineseSimplified";
				break;

				default:
					sLanguage = "English";
				break;
			}
		}
		else
		{
			sLanguage = PlayerPrefs.GetString("LanguageChange");
		}
		
		Localization.language = sLanguage;
		
		_ment[0].text = Localization.Get("INTRO_MENT_0");
		_ment[1].text = Localization.Get("INTRO_MENT_1");
		_ment[2].text = Localization.Get("INTRO_MENT_3");
		_ment[3].text = Localization.Get("INTRO_MENT_2");
		_ment[4].text = Localization.Get("INTRO_MENT_4");
		PlayerPrefs.SetString("LanguageChange", sLanguage);

		Debug.Log("Now Language : " + sLanguage);
	}

	
	
	
	/// <summary>
	/// Fades caption order in (alpha 0 to 1) when direction is true and out (1 to 0) when false.
	/// from and to are set on each call because one TweenAlpha serves both ways, and
	/// ResetToBeginning makes it restart from the new from value.
	/// </summary>
	public void MentTween(int order, bool direction)
	{
		
		TweenAlpha fade = _mentObj[order].GetComponent<TweenAlpha>();
		fade.from = (direction == true)?0:1;
		fade.to = (direction == true)?1:0;
		fade.ResetToBeginning();
		fade.PlayForward();
		fade.enabled = true;
	}
	public void MentShow()
	{
		_mentObj[2].SetActive(false);
		_mentObj[3].SetActive(true);
	}

	/// <summary>
	/// Leaves _introState unchanged.
	/// </summary>
	public void EndIntro()
	{
		_skipBtn.SetActive(false);
		_allSkipBtn.SetActive(false);
		
		_introBlock.SetActive(true);

	}
	/// <summary>
	/// Fades out the current caption, restarts the _introChange fade and zeroes _introChangeTimer,
	/// so the waitChange windows in Update are measured from this call.
	/// </summary>
	public void IntroChange()
	{
		MentTween(currentIntro, false);
		_introChangeTimer = 0f;
		_introState = IntroState.waitChange;
		_introChange.ResetToBeginning();
		_introChange.PlayForward();
		_introChange.enabled = true;
	}

	/// <summary>
	/// Fills only the first _currentLanguage label, with the GAME_TITLE text in the current
	/// Localization language.
	/// </summary>
	public void ShowCurrentLanguage()
	{
		_currentLanguage[0].text = Localization.Get("GAME_TITLE");
		
		
	}

}
