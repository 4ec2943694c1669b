/*
 * Shows a loading overlay and hides it after a set time, counted in unscaled time so it still runs
 * when Time.timeScale is 0.
 */
using UnityEngine;

public class LoadingDelay : MonoBehaviour 
{

	public GameObject _loadingObj;
	public bool loadingState;
	public float loadingTimer;
	public float loadingTimerLimit;
	// Use this for initialization
	void Awake () 
	{
		GameData.Instance._loadingDelay = this;
	}
	void Update()
	{
		switch (loadingState) 
		{
			case false:
			{
				if(loadingTimer > 0f)
				{
					loadingTimer += Time.unscaledDeltaTime;
					if(loadingTimer > 1f)
					{
						loadingTimer = 0f;
						_loadingObj.SetActive(false);
					}
					loadingState = false;
				}
			}
			break;
			
			case true:
			{
				if(_loadingObj.activeInHierarchy)
				{
					loadingTimer+=Time.unscaledDeltaTime;
					{
						if(loadingTimer > loadingTimerLimit)
						{
							_loadingObj.SetActive(false);
							loadingState = false;
							loadingTimer = 0f;
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// true shows the overlay and times it against loadingTimerLimit. false starts the timer at
	/// 0.1, so Update hides the overlay about 0.9 s later, and it also moves _adsType from 0 to 1.
	/// </summary>
	public void LoadingOnOff(bool chk)
	{
		switch (chk) 
		{
			case false:
			{
				loadingTimer = 0.1f;
				if(GameData.Instance._adsManager._adsType == 0)
				{
					GameData.Instance._adsManager._adsType = 1;
				}
			}
			break;
			
			case true:
			{
				loadingTimer = 0f;
				_loadingObj.SetActive(chk);
			}
			break;
		}
		loadingState = chk;
	}
}
