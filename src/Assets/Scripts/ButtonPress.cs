/*
 * Makes a sprite behave as a fading menu button. Owner scripts call FadeIn or FadeOut each frame
 * to move its alpha, and the button becomes active only once FadeIn reaches full alpha. While it
 * is active, the collider accepts the mouse, hovering shows both runes, and a click sets
 * isClicked. LateUpdate clears isClicked again, so owners that read it in Update see one frame per
 * click.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {

	public bool isActive;
	public bool isClicked;
	bool isHover;

	/// <summary>
	/// Enabled only while active, so a faded or fading button ignores mouse events.
	/// </summary>
	BoxCollider2D clickCheck;
	public SpriteRenderer sprite;
	float opacity;

	public SpriteRenderer leftRune;
	public SpriteRenderer rightRune;
	
	// Use this for initialization
	void Start () {
		sprite.color = new Color(1,1,1,opacity);
		clickCheck = gameObject.GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {

		if(isActive == true && isHover == true){
			if(leftRune.enabled == false){
				leftRune.enabled = true;
			}
			if(rightRune.enabled == false){
				rightRune.enabled = true;
			}
		}
		else{
			if(leftRune.enabled == true){
				leftRune.enabled = false;
			}
			if(rightRune.enabled == true){
				rightRune.enabled = false;
			}
		}

		if(isActive == true){
			clickCheck.enabled = true;
		} else{
			clickCheck.enabled = false;
		}
	}

	void LateUpdate(){
		if(isClicked == true){
			isClicked = false;
		}
	}

	void OnMouseDown(){
		if(isActive == true){
			isClicked = true;
		}
	}

	void OnMouseEnter(){
		isHover = true;
	}

	void OnMouseExit(){
		isHover = false;
	}

	public void FadeIn(){
		if(opacity < 1){
			// At 4 per unscaled second, a fade from 0 takes about a quarter second and still runs
			// while Time.timeScale is 0. Opacity can overshoot 1 by one step; the next call clamps
			// it and sets isActive.
			opacity += 4*Time.unscaledDeltaTime;
		} else{
			opacity = 1;
			isActive = true; 
		}
		sprite.color = new Color(1,1,1,opacity);
	}

	public void FadeOut(){
		if(opacity > 0){
			opacity -= 4*Time.unscaledDeltaTime;
		} else{
			opacity = 0;
		}
		sprite.color = new Color(1,1,1,opacity);
		// Deactivating happens on the first FadeOut call, before any alpha change, so clicks stop
		// at once.
		isActive = false;
	}

}
