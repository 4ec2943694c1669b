/*
 * A Unity component whose methods all have empty bodies, so it runs no code.
 */
using UnityEngine;
public class AdsDaySeven : MonoBehaviour
{
	private void Start()
	{
	}
	public void InitDaySevenAds()
	{
	}
	public void Mid()
	{
	}
	private void OnEnable()
	{
	}
	private void OnDisable()
	{
	}
	private void initAdComplete(bool success)
	{
		if (success)
		{
		}
	}
}
