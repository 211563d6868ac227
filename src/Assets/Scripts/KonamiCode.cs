/*
 * Keeps this object across scene loads, pinned near the top-left of the camera view. It listens
 * for Up, Up, Down, Down, Left, Right, Left, Right, B, A. A wrong key, or more than half a second
 * between keys after the first one, restarts the sequence. Completing it shows the debug menu, and
 * listening restarts once the menu is inactive again.
 */
using UnityEngine;

public class KonamiCode : MonoBehaviour {

	public GameObject menu;
	float limit = 0.5f;
	float timer;
	int stage = 1;

	void Start(){
		DontDestroyOnLoad(gameObject);
	}

	void Update(){

		// Viewport (0,1) is the top-left corner at depth 10, then offset one unit right and one
		// unit down.
		transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0,1,10)) + new Vector3(1,-1,0);

		switch(stage){
			case 1:
			KeyCheck(KeyCode.UpArrow);
			break;

			case 2:
			KeyCheck(KeyCode.UpArrow);
			break;

			case 3:
			KeyCheck(KeyCode.DownArrow);
			break;

			case 4:
			KeyCheck(KeyCode.DownArrow);
			break;

			case 5:
			KeyCheck(KeyCode.LeftArrow);
			break;

			case 6:
			KeyCheck(KeyCode.RightArrow);
			break;

			case 7:
			KeyCheck(KeyCode.LeftArrow);
			break;

			case 8:
			KeyCheck(KeyCode.RightArrow);
			break;

			case 9:
			KeyCheck(KeyCode.B); //b
			break;

			case 10:
			KeyCheck(KeyCode.A); //a
			break;

			case 11:
			print("Debug mode active");
			menu.SetActive(true);
			stage++;
			break;


			case 12:
			if(menu.activeInHierarchy == false){
				print("Exit debug mode");
				stage = 1;
				timer = 0;
			}

			break;




		}

	}




	void KeyCheck(KeyCode keyPress){


		// The timer starts only after the first correct key, so the first press has no time limit.
		if(stage > 1){
			Timer();
		}

		if(Input.anyKeyDown){ //dont use get key cause it barely works with hold button code
			if(Input.GetKeyDown(keyPress)){
				stage++;
				timer = 0;
			} else{
				Reset();
			}
		}

	}

	void Timer(){

		if(timer < limit){
			timer += 1 * Time.deltaTime;
		} else{
			Reset();
		}

	}

	void Reset(){

		stage = 1;
		timer = 0;

	}

}
