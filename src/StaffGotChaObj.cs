/*
 * Represents one staff candidate in the hiring lineup. InitStaffGotchaObj stores its data, slides
 * it in with a tween offset by its slot, loads its character frames, starts the walk animation and
 * marks it if already owned. ArriveAnim switches to idle, auto-selects slot 0 and shows the hire
 * button. ClickStaffObj keeps a single selected candidate in GameData.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaffGotChaObj : MonoBehaviour
{
	public SpriteAnim _spriteAnim;

	public int index;
	public bool purchased;
	public int grade;
	public int design;
	public int order;

	public TweenPosition _tweenPosition;

	public GameObject _selectIcon;
	public GameObject _alreadyGetStaffSign;
	public List<GameObject> _effectType = new List<GameObject> ();

	void Start ()
	{
	}

	public void InitStaffGotchaObj (int _index, int _grade, int _design, bool _purchased, int _order)
	{
		index = _index;
		grade = _grade;
		design = _design;
		purchased = _purchased;
		order = _order;

		// Each slot sits 140 units right of the previous one. Slot 0 moves from x 700 to -210 and
		// slot 1 from 840 to -70, each over 2 seconds.
		_tweenPosition.from = new Vector3 (700 + (order * 140), 0, 0);
		_tweenPosition.to = new Vector3 (-210 + (order * 140), 0, 0);

		_tweenPosition.duration = 2f;
		_tweenPosition.ResetToBeginning ();
		_tweenPosition.enabled = true;
		_tweenPosition.PlayForward ();

		// InitTexture must run after _texture is assigned, because it loads frames by that
		// texture's name. InitAnimation(4) then selects the walk state.
		_spriteAnim._texture = GameData.Instance._staffMN._characterTexture [design];
		_spriteAnim.InitTexture ();
		_spriteAnim.InitAnimation (4);

		bool alreadyGetStaff = false;

		for (int i = 0; i < GameData.Instance._staffMN._getStaffList.Count; i++)
		{
			StaffListObj staff = GameData.Instance._staffMN._getStaffList [i].GetComponent<StaffListObj> ();
			
			if (staff.index == index)
			{
				alreadyGetStaff = true;
				
				break;
			}
		}

		GameData.Instance._uiMN.ListOrder (_effectType, 100, true);

		switch (grade)
		{
			// Grades 5 and 6 call ListOrder a second time with index 0 or 1; every other grade
			// gets only the first call with 100.
			case 5 : GameData.Instance._uiMN.ListOrder (_effectType, 0, true); break;
			case 6 : GameData.Instance._uiMN.ListOrder (_effectType, 1, true); break;
		}

		_alreadyGetStaffSign.SetActive (alreadyGetStaff);
	}

	public void ArriveAnim ()
	{
		_spriteAnim.InitAnimation (1);
		
		if (order == 0)
			ClickStaffObj ();
		
		GameData.Instance._staffMN._hireBtn.SetActive (true);
		GameData.Instance._staffMN._interviewerComming.SetActive (false);
	}

	public void ClickStaffObj ()
	{
		GameData.Instance._staffMN.SelectStaffDictionaryFromIndex (index);

		// The previous selection's icon is hidden before the global reference is replaced, so only
		// one select icon is shown at a time.
		if (GameData.Instance._staffGotChaObj != null)
			GameData.Instance._staffGotChaObj._selectIcon.SetActive (false);

		GameData.Instance._staffGotChaObj = this;
		GameData.Instance._staffGotChaObj._selectIcon.SetActive (true);
	}
}
