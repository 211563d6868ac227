using UnityEngine;

public class TitleFade : MonoBehaviour {

	SpriteRenderer sprite;
	float opacity = 0;

	// Use this for initialization
	void Start () {

		sprite = gameObject.GetComponent<SpriteRenderer>();
		sprite.color = new Color(1,1,1,0);
	}
	
	// Update is called once per frame
	void Update () {

		// Uses scaled time, so it stalls while timeScale is 0. It disables itself after about 0.25
		// s so Update stops.
		if(opacity < 1){
			opacity += 4 * Time.deltaTime;
		} else{
			sprite.color = new Color(1,1,1,1);
			GetComponent<TitleFade>().enabled = false;
		}
		sprite.color = new Color(1,1,1,opacity);
	}
}
