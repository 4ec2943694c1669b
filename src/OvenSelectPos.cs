/*
 * Picks the oven slot at currentPosition in the kitchen's oven spaces, then moves the staff
 * manager to hiring.
 */
using UnityEngine;

public class OvenSelectPos : MonoBehaviour
{
	public int currentPosition;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void SelectPos()
	{
		GameData.Instance._emptyOvenMN = GameData.Instance._kitchenMN._ovenSpace[currentPosition].GetComponent<EmptyOvenMN>();
		GameData.Instance._staffMN.StepType_Hire();
	}
}
