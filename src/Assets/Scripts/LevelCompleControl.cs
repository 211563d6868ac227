/*
 * Runs the level-complete screen. Start derives the next scene from the current name "Group N" and
 * saves the result: 2 for complete, 3 when no Gold-tagged object remains. It also unlocks the next
 * level and removes the pause menu. Each frame it fades in the title and three buttons and slides
 * them left. Clicks or keys then load the next level, retry the current one, or return to the
 * saved level group.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCompleControl : MonoBehaviour {

	public SpriteRenderer titleSprite;
	float opacity;

	public GameObject menuButtons;
	Vector3 menuStart; Vector3 menuRaw;

	public ButtonPress nextCheck;
	public ButtonPress retryCheck;
	public ButtonPress menuCheck;

	GameObject pauseMenu;
	string[] levelArray = new string[2];
	string levelName;
	string nextLevel;

	// Use this for initialization
	void Start () {

		titleSprite.color = new Color(1,1,1,0);
		Cursor.visible = true;

		// Each group key stores that group's last level number and is used as the bound below.
		if(PlayerPrefs.HasKey("Intro") == false){
			PlayerPrefs.SetInt("Intro", 15);
		}

		if(PlayerPrefs.HasKey("Main") == false){
			PlayerPrefs.SetInt("Main", 45);
		}

		levelName = SceneManager.GetActiveScene().name;
		levelArray = levelName.Split(' ');

		// Example: "Intro 7" splits into ["Intro","7"]. Since 7 < 15, nextLevel is "Intro 8". For
		// "Intro 15" the bound is reached, so nextLevel falls back to the saved level group scene.
		float newLevel = float.Parse(levelArray[1]);
		if(newLevel < PlayerPrefs.GetInt(levelArray[0])){ //sets next level
			newLevel++;
			levelArray[1] = newLevel.ToString();
			nextLevel = levelArray[0] + " " + levelArray[1];
		} else{
			nextLevel = PlayerPrefs.GetString("Level Group");
		}

		menuStart = menuButtons.transform.position;
		menuRaw = menuStart;

		pauseMenu = GameObject.Find("Paused");
		Destroy(pauseMenu);

		int levelResult = PlayerPrefs.GetInt(levelName);
		GameObject Gold = GameObject.FindGameObjectWithTag("Gold");
		// A remaining Gold object means the gold was not collected. An earlier 3 is kept, so a
		// gold completion is not downgraded.
		if(Gold != null){
			if(levelResult != 3){
				levelResult = 2;
			}
		} else{
			levelResult = 3;
		}


		//unlocks next level 
		if(PlayerPrefs.HasKey(nextLevel) == true){
			if(PlayerPrefs.GetInt(nextLevel) == 0){
				PlayerPrefs.SetInt(nextLevel,1);
			}
		}

		PlayerPrefs.SetInt(levelName, levelResult);
	}
	
	// Update is called once per frame
	void Update () {

		FadeIn();

		if(nextCheck.isClicked == true){
			SceneManager.LoadScene(nextLevel);
		}
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)){
			// The keyboard shortcuts wait until the button is active, which happens only after its
			// fade-in completes.
			if(nextCheck.isActive == true){
				SceneManager.LoadScene(nextLevel);
			}
		}

		if(retryCheck.isClicked == true){
			SceneManager.LoadScene(levelName);
		}

		if(menuCheck.isClicked == true){
			SceneManager.LoadScene(PlayerPrefs.GetString("Level Group"));
		}
		if(Input.GetKeyDown(KeyCode.Escape) && menuCheck.isActive == true){
			SceneManager.LoadScene(PlayerPrefs.GetString("Level Group"));
		}
	}

	void FadeIn(){

		//Title Fade
		if(opacity < 1){
			opacity = Mathf.MoveTowards(opacity,1,4*Time.unscaledDeltaTime);
		}
		titleSprite.color = new Color(1,1,1,opacity);
		nextCheck.FadeIn();
		retryCheck.FadeIn();
		menuCheck.FadeIn();

		MenuSlide();
	}

	void MenuSlide(){
		menuRaw = Vector3.MoveTowards(menuRaw,menuStart + (new Vector3(-1,0,0)),4*Time.unscaledDeltaTime);
		// Snaps x to a 1/32 grid. For example, 1.37 times 32 is 43.84, which rounds to 44 and
		// gives 1.375.
		float pixelX = Mathf.Round(menuRaw.x * 32f) / 32f;
		float pixelY = menuRaw.y;
		float pixelZ = menuRaw.z;
		menuButtons.transform.position = new Vector3(pixelX,pixelY,pixelZ);
	}
}
