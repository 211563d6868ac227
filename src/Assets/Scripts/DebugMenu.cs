/*
 * Drives a three-item keyboard menu for save cheats. Arrow keys move the highlight with
 * wraparound, and Space runs the highlighted action: clear progress, unlock all, or exit. The
 * actions delete or set the PlayerPrefs entries "Intro 1" to "Intro 15" and "Main 1" to "Main 45".
 * SceneCheck runs at start and every frame and exits the menu whenever the active scene is not in
 * menuScenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugMenu : MonoBehaviour {

	List<TextMesh> menuItems = new List<TextMesh>();
	List<string> menuScenes = new List<string>();
	List<string> levelSelectScenes = new List<string>();

	public TextMesh menu1;
	public TextMesh menu2;
	public TextMesh menu3;

	TextMesh activeItem;
	public Color offColour;
	public Color onColour;


	// Use this for initialization
	void Start () {

		menuItems.Add(menu1);
		menuItems.Add(menu2);
		menuItems.Add(menu3);
		activeItem = menuItems[0];
		activeItem.color = onColour;

		menuScenes.Add("Title");
		menuScenes.Add("Help");
		menuScenes.Add("Intro Levels");
		menuScenes.Add("Main Levels");
		// Copies the menu scenes and drops Title and Help, leaving the two level-select scenes
		// that ReloadLevel restarts so their LevelButtons re-read PlayerPrefs in Start.
		levelSelectScenes = new List<string>(menuScenes);
		levelSelectScenes.Remove("Title");
		levelSelectScenes.Remove("Help");
		SceneCheck();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.DownArrow)){
			MenuDown();
		}

		if(Input.GetKeyDown(KeyCode.UpArrow)){
			MenuUp();
		}

		if(Input.GetKeyDown(KeyCode.Space)){
			MenuActivate();
		}

		SceneCheck();
		
	}

	void MenuActivate(){

		if(activeItem == menu1){
			ClearProgress();
		}

		if(activeItem == menu2){
			UnlockAll();
		}
		
		if(activeItem == menu3){
			ExitDebug();
		}

	}

	void MenuDown(){

		int selection = menuItems.IndexOf(activeItem);
		// Example with three items: index 2 wraps to 0. MenuUp does the reverse, so index 0 wraps
		// to 2.
		if(selection < menuItems.Count-1){
			selection ++;
		} else{
			selection = 0;
		}

		activeItem.color = offColour;
		activeItem = menuItems[selection];
		activeItem.color = onColour;

	}

	void MenuUp(){

		int selection = menuItems.IndexOf(activeItem);
		if(selection > 0){
			selection--;
		} else{
			selection = menuItems.Count-1;
		}

		activeItem.color = offColour;
		activeItem = menuItems[selection];
		activeItem.color = onColour;

	}

	void ClearProgress(){

		print("Level progress cleared");

		// LoadScene finishes in a later frame, so the key changes below are complete before the
		// reloaded buttons read them.
		ReloadLevel();

		int i = 1;
		do{
			PlayerPrefs.DeleteKey("Intro " + i);
			i++;
		}while(i <= 15);

		i = 1;
		do{
			PlayerPrefs.DeleteKey("Main " + i);
			i++;
		}while(i <= 45);
	}

	void UnlockAll(){

		print("All levels unlocked");

		ReloadLevel();

		int i = 1;
		do{

			// A missing key reads as 0, so locked or merely unlocked entries become 1. Completed
			// values 2 and 3 are kept.
			if(PlayerPrefs.GetInt("Intro " + i) < 2){
				PlayerPrefs.SetInt("Intro " + i, 1);
			}
			i++;
		}while(i <= 15);

		i = 1;
		do{

			if(PlayerPrefs.GetInt("Main " + i) < 2){
				PlayerPrefs.SetInt("Main " + i, 1);
			}
			i++;
		}while(i <= 45);

	}

	void ExitDebug(){

		// Resets the highlight to the first item so the next opening starts there.
		activeItem.color = offColour;
		activeItem = menuItems[0];
		activeItem.color = onColour;

		// KonamiCode waits for this deactivation before it listens for the sequence again.
		gameObject.SetActive(false);

	}

	void SceneCheck(){

		string sceneName = SceneManager.GetActiveScene().name;

		if(menuScenes.Contains(sceneName) == false){
			ExitDebug();
		}

	}

	void ReloadLevel(){

		for(int i = 0; i < levelSelectScenes.Count; i++){
			if(SceneManager.GetActiveScene().name ==  levelSelectScenes[i]){
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			}
		}
	}
}
