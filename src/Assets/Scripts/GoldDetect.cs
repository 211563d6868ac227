/*
 * Tags this object "Gold" if no Gold-tagged object exists; otherwise destroys it.
 */
using UnityEngine;

public class GoldDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {

		GameObject Gold = GameObject.FindGameObjectWithTag("Gold");

		if(Gold == false){
			tag = "Gold";
		} else{
			Destroy(gameObject);
		}
		
	}
	
}
