/*
 * Tags a workshop object with an integer Id set in the Inspector.
 */
using UnityEngine;

public class InfoWorkshop : MonoBehaviour {

	public int Id;
	
}
