/*
 * Holds an integer value and id on a GameObject, with no behaviour.
 */
using UnityEngine;

public class TargetHitValue : MonoBehaviour {
	public int value;
	public int id;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
