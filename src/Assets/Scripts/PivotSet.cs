/*
 * Hovering over this object sets the rune controller's target to its position at depth -5.
 */
using UnityEngine;

public class PivotSet : MonoBehaviour {

	public RuneController runes;
	Vector3 pivotPos;

	// Use this for initialization
	void Start () {
		pivotPos = new Vector3(transform.position.x,transform.position.y,-5);
	}

	void OnMouseEnter(){
		runes.target = pivotPos;
	}
}
