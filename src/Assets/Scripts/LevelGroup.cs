/*
 * On click, loads the named level-select scene and saves its name as "Level Group", which later
 * screens return to. Hovering shows both runes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelGroup : MonoBehaviour {

	public SpriteRenderer runeLeft;
	public SpriteRenderer runeRight;
	public string levelGroup;

	void OnMouseDown(){
		SceneManager.LoadScene(levelGroup);
		PlayerPrefs.SetString("Level Group",levelGroup);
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
