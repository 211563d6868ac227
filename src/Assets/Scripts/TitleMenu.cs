using UnityEngine;

public class TitleMenu : MonoBehaviour {

	public int state = 2;

	public OptionsMenu optionsSection;
	public ButtonPress optionsCheck;

	// Update is called once per frame
	void Update () {

		if(state == 2){ //title menu is active
			optionsCheck.FadeIn();

			if(optionsCheck.isClicked == true){
				optionsSection.state = 1;
				state = 1;
			}
		}

		if(state == 1){
			optionsCheck.FadeOut();
		}
	}
}
