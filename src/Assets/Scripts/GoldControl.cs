/*
 * Handles a collectible gold piece. Until it is collected, box casts at its start position check
 * the Player layer to mark collection and the Walls layer to hide it while a tile overlaps it.
 * After collection it destroys its overlay and plays its clip once. It then fades, rises and
 * stretches each frame. It destroys itself once alpha is at or below 0 and the sound has stopped.
 */
using UnityEngine;

public class GoldControl : MonoBehaviour {

	SpriteRenderer goldSprite;

	bool isCollected;
	bool overlayDestroyed;

	float opacity = 1;
	float fadeOpacity = 1;

	float scaleX = 1;
	float scaleY = 1;
	float height;
	float myX;
	float myY;

	public GameObject overlay;
	public AudioSource audioPlay;
	public AudioClip audioSound;

	// Use this for initialization
	void Start () {

		goldSprite = gameObject.GetComponent<SpriteRenderer>();
		myX = transform.position.x; myY = transform.position.y;
		height = transform.position.y;

		// A missing Sounds key also reads as 0 and mutes the source.
		if(PlayerPrefs.GetInt("Sounds") == 0){
			audioPlay.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(isCollected == false){
			PlayerCheck();
			WallCheck();
		}
		else{
			if(overlayDestroyed == false){
				// overlayDestroyed limits the destroy and the sound to the first collected frame.
				Destroy(overlay);
				overlayDestroyed = true;
				audioPlay.PlayOneShot(audioSound,1f);
			}

			if(fadeOpacity > 0){
				fadeOpacity -= 8f * Time.deltaTime;
			} else{
				if(audioPlay.isPlaying == false){
					Destroy(gameObject);
				}
			}
			goldSprite.color = new Color(1,1,1,fadeOpacity);

			height += 12f * Time.deltaTime;
			transform.position = new Vector3(transform.position.x, height, transform.position.z);

			scaleX -= 4f * Time.deltaTime;	scaleY += 24f * Time.deltaTime;
			transform.localScale = new Vector3(scaleX,scaleY,transform.localScale.z);
		}
	}

	void PlayerCheck(){

		LayerMask layerMask = LayerMask.NameToLayer("Player");
		// NameToLayer returns a layer index, and 1<<index turns it into a mask. A zero-distance
		// 0.25 box cast amounts to an overlap test at the stored spawn point.
		RaycastHit2D playerCheck = Physics2D.BoxCast(new Vector2(myX,myY),new Vector2(0.25f,0.25f),0f,Vector2.right,0,(1<<layerMask),Mathf.Infinity,Mathf.Infinity);

		if(playerCheck == true){
			isCollected = true;
		}
	}

	void WallCheck(){

		//recheck for goal and tile clash
		LayerMask wallMask = LayerMask.NameToLayer("Walls");
		RaycastHit2D tileCheck = Physics2D.BoxCast(new Vector2(myX,myY),new Vector2(0.25f,0.25f),0f,Vector2.right,0,(1<<wallMask),Mathf.Infinity,Mathf.Infinity);

		// Testing opacity makes each hide or show happen only when the overlap changes.
		if(tileCheck == true && opacity == 1){
			opacity = 0;
			goldSprite.color = new Color(1,1,1,opacity);
		}
		if(tileCheck == false && opacity == 0){
			opacity = 1;
			goldSprite.color = new Color(1,1,1,opacity);
		}
	}

}
