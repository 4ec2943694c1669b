/*
 * Holds inspector-assigned references for one buff entry: its index, title, explanation and
 * staff-count labels, selection markers, and parallel lists of skill objects, backgrounds, button
 * colors and button sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaffBuffObjMN : MonoBehaviour
{
	public int index;

	public UILabel _buffTitleLabel;
	public UILabel _buffExplainLabel;
	public UILabel _buffNeedStaffCountLabel;

	public GameObject _select;
	public GameObject _nowUsingBuffShow;

	public List<GameObject> _buffSkillGroup = new List<GameObject> ();
	public List<GameObject> _buffBgGroup = new List<GameObject> ();
	public List<Color> _buffBtnColor = new List<Color> ();
	public List<UISprite> _buffBtn = new List<UISprite> ();
}
