/*
 * Start and Update are empty, so this only marks its GameObject.
 */
using UnityEngine;

public class InfoArrow : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
	
}
