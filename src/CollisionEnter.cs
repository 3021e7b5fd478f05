/*
 * Turns the first collision with anything not tagged BaseCube into a crash sequence.
 * OnCollisionEnter plays the crash clip when sound is on and stops bgHandler. It then hides the
 * live object, moves a separate animation object to that object's pose and launches it upward
 * under stronger gravity. Update spins the animation object until it drops below y -3, then sets
 * GUIPlayArea's gameover and disables LevelManager and the camera.
 */
using UnityEngine;

public class CollisionEnter: MonoBehaviour
{
	GameObject animatedPlayer;
	
	GameObject Player;
	
	public bool collisionhappen;
	
	bgHandler bgPlayerScript;
	GameObject backgroundHandler;

	GameObject roll;
	
	public GameObject jumpObject;
	

	public GUIPlayArea GuiPlay;

	private GameObject sourceAudio;

	public AudioClip collison;

	public bool touchingPlatform ;

	public CameraHandler camHandler;

	public LevelManager levelmanager;

	// Use this for initialization
	void Start () {
		backgroundHandler = GameObject.Find("BackGroundHandler");
		bgPlayerScript = backgroundHandler.GetComponent ("bgHandler") as bgHandler;

		Player = GameObject.Find ("player");
		roll = GameObject.Find ("RollingObject");

		sourceAudio = GameObject.Find("Main Camera");

		Resources.Load("DARK RUNNER Sounds/Sounds/collisionS.wav");
	}
	
	// Update is called once per frame
	void Update () {
		// animatedPlayer is assigned only in OnCollisionEnter, which sets collisionhappen last, so
		// it is not null here.
		if(collisionhappen){
			animatedPlayer.transform.Rotate(-Vector3.forward * Time.deltaTime * 400, Space.Self);

			camHandler.enabled = false;

			if(animatedPlayer.transform.position.y < -3){

				UnityAndroid.showAdJNI();

				camHandler.enabled = false;
				collisionhappen = false;
				animatedPlayer.rigidbody.useGravity = false;
				GuiPlay.gameover = true;
				levelmanager.enabled = false;
			}
		}
	}

	void OnCollisionEnter(Collision other) {

		// collisionhappen latches, so further hits during the crash animation are ignored.
		if(!collisionhappen && other.collider.tag != "BaseCube"){
			
			if(AudioListener.volume==1){
				sourceAudio.audio.loop = false;
				sourceAudio.audio.volume = 1.0F;
				sourceAudio.audio.clip = collison;
				sourceAudio.audio.Play();
			}

			bgPlayerScript.enabled = false;

			// The branch is chosen by this object's own collider name, not by other's. Any object
			// that is neither player nor RollingObject hides jumpObject and takes the player's
			// pose.
			if(collider.name == "player" && Player.collider.enabled){
				
				animatedPlayer = GameObject.Find("Animationplayer");
				
				Player.renderer.enabled = false;
				
				animatedPlayer.transform.position = Player.transform.position; 
				
				animatedPlayer.transform.eulerAngles = Player.transform.eulerAngles;

			}
			else if (collider.name == "RollingObject"){

				animatedPlayer = GameObject.Find("AnimationRoll");
				
				roll.renderer.enabled = false;
				
				animatedPlayer.transform.position = roll.transform.position; 
				
				animatedPlayer.transform.eulerAngles = roll.transform.eulerAngles;
				
			}
			else {

				animatedPlayer = GameObject.Find("AnimationRoll");

				jumpObject.renderer.enabled = false;

				animatedPlayer.transform.position = Player.transform.position; 
				
				animatedPlayer.transform.eulerAngles = Player.transform.eulerAngles;
            }

			animatedPlayer.rigidbody.useGravity = true;
			
			animatedPlayer.renderer.enabled = true;

			animatedPlayer.rigidbody.velocity = new Vector3(0,15,0);

			// Gravity of -30 is below the -10 threshold in GUIPlayArea.Update, so the distance
			// score stops advancing at the crash.
			Physics.gravity = new Vector3(0,-30,0);

			collisionhappen = true;
		}
	}
	
	void OnCollisionExit(Collision collisionInfo) {

	}

}
