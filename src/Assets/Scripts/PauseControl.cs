/*
 * Runs the in-level pause menu. Escape pauses: time stops, the cursor appears, and the title and
 * buttons fade in while sliding one unit left. Escape, Up, Space or Resume unpauses. The buttons
 * then fade out and slide toward two units left, and time resumes only once the title is fully
 * transparent. Retry reloads the scene, and Menu loads the saved level group.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseControl : MonoBehaviour {

	bool isPaused;

	public SpriteRenderer titleSprite;
	float opacity;

	public GameObject menuButtons;
	Vector3 menuStart; Vector3 menuRaw;

	public ButtonPress resumeCheck;
	public ButtonPress retryCheck;
	public ButtonPress menuCheck;

	bool cursorVisibleStart;

	// Use this for initialization
	void Start () {

		titleSprite.color = new Color(1,1,1,0);
		Cursor.visible = false;

		menuStart = menuButtons.transform.position;
		menuRaw = menuStart;
	}
	
	// Update is called once per frame
	void Update () {

		if(isPaused == true){

			Time.timeScale = 0;
			FadeIn();

			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Space) || resumeCheck.isClicked == true){
				isPaused = false;
				// The cursor is hidden again only if it was hidden before pausing.
				if(cursorVisibleStart == false){
					Cursor.visible = false;
				}
				resumeCheck.isClicked = false;
				menuRaw = menuButtons.transform.position;
			}

			if(retryCheck.isClicked == true){
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			}

			if(menuCheck.isClicked == true){
				SceneManager.LoadScene(PlayerPrefs.GetString("Level Group"));
			}

		} else{

			FadeOut();
			// MoveTowards lands exactly on 0, so this equality holds after about 0.25 unscaled
			// seconds.
			if(opacity == 0){
				Time.timeScale = 1;
			}

			if(Input.GetKeyDown(KeyCode.Escape)){
				isPaused = true;
				cursorVisibleStart = Cursor.visible;
				Cursor.visible = true;
				// Snapping back to the start makes each pause slide in from the same place.
				menuButtons.transform.position = menuStart;
				menuRaw = menuButtons.transform.position;
			}
		}
	}

	void FadeIn(){

		//Title Fade
		if(opacity < 1){
			// Unscaled time keeps the fade running while timeScale is 0.
			opacity = Mathf.MoveTowards(opacity,1,4*Time.unscaledDeltaTime);
		}
		titleSprite.color = new Color(1,1,1,opacity);
		resumeCheck.FadeIn();
		retryCheck.FadeIn();
		menuCheck.FadeIn();

		MenuSlide();
	}

	void FadeOut(){

		if(opacity > 0){
			opacity = Mathf.MoveTowards(opacity,0,4*Time.unscaledDeltaTime);
		}
		titleSprite.color = new Color(1,1,1,opacity);

		resumeCheck.FadeOut();
		retryCheck.FadeOut();
		menuCheck.FadeOut();
	
		MenuSlide();
	}

	void MenuSlide(){
		if(isPaused == true){
			menuRaw = Vector3.MoveTowards(menuRaw,menuStart + (new Vector3(-1,0,0)),4*Time.unscaledDeltaTime);
		} else{
			menuRaw = Vector3.MoveTowards(menuRaw,menuStart + (new Vector3(-2,0,0)),4*Time.unscaledDeltaTime);
		}
	
		float pixelX = Mathf.Round(menuRaw.x * 32f) / 32f;
		float pixelY = menuRaw.y;
		float pixelZ = menuRaw.z;

		menuButtons.transform.position = new Vector3(pixelX,pixelY,pixelZ);
	}
}
