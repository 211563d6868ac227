/*
 * Shows a level-select button from the PlayerPrefs value keyed by the level scene name: 1
 * unlocked, 2 complete, 3 complete with gold, 0 locked. The inspector saveData seeds the key only
 * when it is missing. Clicking loads the level, and hovering shows runes, only when the value is
 * above 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour {

	public SpriteRenderer unlocked;
	public SpriteRenderer complete;
	public SpriteRenderer completeGold;
	public SpriteRenderer runes;

	public TextMesh textCheck;
	public string textSet;
	public int saveData;

	public string level;

	// Use this for initialization
	void Start () {

		//set level save data
		if(PlayerPrefs.HasKey(level) == false){
			PlayerPrefs.SetInt(level,saveData);
		}
		saveData = PlayerPrefs.GetInt(level);

		if(saveData == 1){
			unlocked.enabled = true;
		}
		if(saveData == 2){
			complete.enabled = true;
		}
		if(saveData == 3){
			completeGold.enabled = true;
		}
		textCheck.text = textSet;
	}

	void OnMouseDown(){
		
		if(saveData > 0){
			SceneManager.LoadScene(level);
		}
	}

	void OnMouseEnter(){
		if(saveData > 0){
			runes.enabled = true;
		}
	}

	void OnMouseExit(){
		runes.enabled = false;
	}

}
