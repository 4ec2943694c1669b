/*
 * Shows the location text for its code on Start and passes that code to the micro dust manager
 * when CallMethod is called.
 */
using UnityEngine;

public class MicroDustMDItem : MonoBehaviour
{
	public int code;

	public UILabel _myLocal;

	private void Start()
	{
		_myLocal.text = GameData.Instance._dustLocalText[code];
	}

	public void CallMethod()
	{
		GameData.Instance._microdustMN.SetDustLocalChoose(code);
		Debug.Log("로컬코드 입력 " + code);
	}
}
