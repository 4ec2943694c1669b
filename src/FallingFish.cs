/*
 * Sets a falling fish's animation texture by type, pays 10 gold when a type 1 fish is clicked, and
 * removes it from the loading manager's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FallingFish : MonoBehaviour
{
	public int type;

	public SpriteAnim _spriteAnim;
	public List<Texture> _fishTexture = new List<Texture>();

	public void FishSetting(int _type)
	{
		type = _type;
		_spriteAnim._texture = _fishTexture[type];
		_spriteAnim.InitTexture();
		_spriteAnim.InitAnimation(0);
	}

	public void ClickGoldFish()
	{
		if(type == 1)
		{
			GameData.Instance._gm.GoldGet(10, true);
			ArriveEndDestroy();
		}
	}

	public void ArriveEndDestroy()
	{
		GameData.Instance._loadingMN._fallingFishList.Remove(gameObject);
		Destroy(gameObject);
	}
}
