/*
 * On click, loads the Title scene. Hovering shows both runes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectBack : MonoBehaviour {

	public SpriteRenderer runeLeft;
	public SpriteRenderer runeRight;

	void OnMouseDown(){
		SceneManager.LoadScene("Title");
	}

	void OnMouseEnter(){
		runeLeft.enabled = true;
		runeRight.enabled = true;
	}

	void OnMouseExit(){
		runeLeft.enabled = false;
		runeRight.enabled = false;
	}

}
