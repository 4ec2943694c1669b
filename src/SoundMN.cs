/*
 * Keeps the click, BGM and effect audio sources and the on/off button visuals in step with the
 * sound and BGM flags stored in the player data. Play methods check _soundOnOff before playing.
 * The toggles flip a flag, swap the button look through UIMN.ListOrder, save the data, and enable
 * or disable the matching source.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundMN : MonoBehaviour {
	//옵션 비교자 변수
	public			AudioSource					_click;
	public			AudioSource 				_bgm;
	
	public			AudioSource 				_effectSound;
	
	//On/Off 버튼 제어문 및 오브젝트
	public			List<GameObject>			_soundOnOffBtn 	= new List<GameObject> ();
	public			List<GameObject>			_bgmOnOffBtn	= new List<GameObject> ();
	//진동관련
	public			List<GameObject>			_vibOnOffBtn 	= new List<GameObject> ();
	
	public			List<AudioClip>				_soundSource 	= new List<AudioClip> ();
	public			List<AudioSource>			_soundParent	= new List<AudioSource> ();
	
	void Awake () {
		GameData.Instance._soundMN = this;
	}
	
	public void InitOption() {
		
		// Runs only when _adsType is not 0; case 2 of the loop takes no action, so the vibration
		// buttons are not set here.
		if(GameData.Instance._adsManager._adsType != 0){
    
			UIMN uiMN = GameData.Instance._uiMN;
			for(int i=0;i<3;i++){
				switch(i){
				case 0://사운드 옵션 초기화
					
					//버튼 색 변경
					if(GameData.Instance._playerData._soundOnOff == true){
						// Index 0 is passed when the flag is on and 1 when it is off; the same
						// pairing is used in the toggle methods.
						uiMN.ListOrder(_soundOnOffBtn, 0, true);
					}else{
						uiMN.ListOrder(_soundOnOffBtn, 1, true);
					}
					
					_click.enabled = GameData.Instance._playerData._soundOnOff;
					
					break;
					
				case 1://비지엠 옵션 초기화
					
					if(GameData.Instance._playerData._bgmOnOff == true){
						uiMN.ListOrder(_bgmOnOffBtn, 0, true);
					}else{
						uiMN.ListOrder(_bgmOnOffBtn, 1, true);
						
					}
					
					_bgm.enabled = GameData.Instance._playerData._bgmOnOff;
					
					break;
					
				case 2:
					break;
					
				}
			}
		}
	}
	
	//샘플 함수, 인자로 숫자를 넣어주면 해당 오브젝트의 사운드대로 플레이한다.
	public void ClickSound (int order = 0) {
		// Uses the same index for clip and source: order 2 plays _soundSource[2] on
		// _soundParent[2], so both lists need that many entries.
		if(GameData.Instance._playerData._soundOnOff){
			_soundParent[order].clip = _soundSource[order];
			_soundParent[order].Play ();
		}	
	}

	public void TimerSound (bool direction) {
		// Source 6 carries the timer sound. Enabling it requires sound on, while disabling (false)
		// always goes through, even with sound off.
		if(GameData.Instance._playerData._soundOnOff || !direction){
			_soundParent[6].enabled = direction;
		}	
	}

	public void EffectSound (int order = 0) {
		// Shares _soundSource indices with ClickSound but plays on the single _effectSound source,
		// so starting a new effect cuts off the previous one.
		if(GameData.Instance._playerData._soundOnOff){
			_effectSound.clip = _soundSource[order];
			_effectSound.Play ();
		}	
	}
	
	public void BGMOnOff () {
		UIMN uiMN = GameData.Instance._uiMN;
		GameData.Instance._playerData._bgmOnOff = !GameData.Instance._playerData._bgmOnOff;
		
		if(GameData.Instance._playerData._bgmOnOff == true){
			uiMN.ListOrder(_bgmOnOffBtn, 0, true);
		}else{
			uiMN.ListOrder(_bgmOnOffBtn, 1, true);
			
		}
		// Saves the flipped flag so InitOption restores the same state on the next launch.
		GameData.Instance.SaveData();	
		_bgm.enabled = GameData.Instance._playerData._bgmOnOff;
	}
	
	public void SoundOnOff () {
		UIMN uiMN = GameData.Instance._uiMN;
		GameData.Instance._playerData._soundOnOff = !GameData.Instance._playerData._soundOnOff;
		if(GameData.Instance._playerData._soundOnOff == true){
			uiMN.ListOrder(_soundOnOffBtn, 0, true);
		}else{

			uiMN.ListOrder(_soundOnOffBtn, 1, true);
		}
		GameData.Instance.SaveData();		
		// Disabling _click stops its playback; re-enabling follows the flag just saved.
		_click.enabled = GameData.Instance._playerData._soundOnOff;
	}
}
