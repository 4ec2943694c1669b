/*
 * An empty Unity component whose start and per-frame hooks do nothing.
 */
using UnityEngine;

public class Mico : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
