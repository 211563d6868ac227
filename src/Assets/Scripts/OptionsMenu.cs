/*
 * Runs the title-screen options panel through a state it shares with TitleMenu: 1 shown, 2 hidden.
 * While shown, it fades its three buttons in and slides one unit left. The music and sounds
 * buttons flip their sprite and matching PlayerPrefs flag, and Back, by click or Escape, sets both
 * states to 2. In state 2 it fades the buttons out and slides back.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {

	public TitleMenu titleSection;
	Vector3 menuStart; Vector3 menuRaw;
	public int state = 2;

	public ButtonPress musicCheck;
	public ButtonPress soundsCheck;
	public ButtonPress backCheck;

	public SpriteRenderer musicSprite;
	public Sprite musicOn;
	public Sprite musicOff;

	public SpriteRenderer soundsSprite;
	public Sprite soundsOn;
	public Sprite soundsOff;

	public GameObject musicOffObject;
	public GameObject soundsOffObject;

	// Use this for initialization
	void Start () {

		menuStart = transform.position;
		menuRaw = menuStart;

		// Both settings default to on the first time.
		if(PlayerPrefs.HasKey("Music") == false){
			PlayerPrefs.SetInt("Music",1);
		}
		if(PlayerPrefs.HasKey("Sounds") == false){
			PlayerPrefs.SetInt("Sounds",1);
		}

		if(PlayerPrefs.GetInt("Music") == 1){
			musicSprite.sprite = musicOn;
		} else{
			musicSprite.sprite = musicOff;
		}

		if(PlayerPrefs.GetInt("Sounds") == 1){
			soundsSprite.sprite = soundsOn;
		} else{
			soundsSprite.sprite = soundsOff;
		}

		Destroy(musicOffObject);
		Destroy(soundsOffObject);
		
	}
	
	// Update is called once per frame
	void Update () {

		if(state == 1){ //options is active
			FadeIn();

			if(musicCheck.isClicked == true){

				// The sprite itself holds the toggle state. It stays in step with PlayerPrefs
				// because Start set it from the saved value.
				if(musicSprite.sprite == musicOn){
					musicSprite.sprite = musicOff;
					PlayerPrefs.SetInt("Music",0);
				} else{
					musicSprite.sprite = musicOn;
					PlayerPrefs.SetInt("Music",1);
				}
			}

			if(soundsCheck.isClicked == true){

				if(soundsSprite.sprite == soundsOn){
					soundsSprite.sprite = soundsOff;
					PlayerPrefs.SetInt("Sounds",0);
				} else{
					soundsSprite.sprite = soundsOn;
					PlayerPrefs.SetInt("Sounds",1);
				}
			}

			if(backCheck.isClicked == true){
				titleSection.state = 2;
				state = 2;
			}

			// Escape counts only after Back has fully faded in.
			if(backCheck.isActive == true && Input.GetKeyDown(KeyCode.Escape)){
				titleSection.state = 2;
				state = 2;
			}
		}

		if(state == 2){
			FadeOut();
		}
	}

	void FadeIn(){
		musicCheck.FadeIn();
		soundsCheck.FadeIn();
		backCheck.FadeIn();

		MenuSlide();
	}

	void FadeOut(){

		musicCheck.FadeOut();
		soundsCheck.FadeOut();
		backCheck.FadeOut();
	
		MenuSlide();
	}

	void MenuSlide(){
		// The target is one unit left while shown and the start position while hidden, moving 4
		// units per unscaled second.
		if(state == 1){
			menuRaw = Vector3.MoveTowards(menuRaw,menuStart + (new Vector3(-1,0,0)),4*Time.unscaledDeltaTime);
		} else{
			menuRaw = Vector3.MoveTowards(menuRaw,menuStart,4*Time.unscaledDeltaTime);
		}
	
		float pixelX = Mathf.Round(menuRaw.x * 32f) / 32f;
		float pixelY = menuRaw.y;
		float pixelZ = menuRaw.z;

		transform.position = new Vector3(pixelX,pixelY,pixelZ);
	}
}
