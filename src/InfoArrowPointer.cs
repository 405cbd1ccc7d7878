/*
 * Holds a child arrow pointer object assigned in the Inspector.
 */
using UnityEngine;

public class InfoArrowPointer : MonoBehaviour {

	public GameObject childArrowPointer;
	
}
