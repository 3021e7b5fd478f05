/*
 * Drives the runner scene each frame: scrolls two background layers and the player, loops nine
 * background tiles and animates the running sprite. Start records the player's ground height and
 * the rolling object's height, parks the rolling object at y 20, stretches the main background
 * plane to the screen's aspect ratio and starts looping music. Update reads the keyboard, the
 * mouse or, on Android, touches. Input can start a jump, swap the player for JumpingObject while
 * airborne, or start a roll by swapping the player for the rolling object; landing puts everything
 * back. The flags jump, jumpRole and roll carry these states between frames.
 */
using UnityEngine;

public class bgHandler : MonoBehaviour {

	/// <summary>
	/// Update reads nine tiles, so the array needs at least nine entries.
	/// </summary>
	public Transform[] backGrounds;
	/// <summary>
	/// Running frames; Update shows indices 1 to 14, so at least fifteen textures are needed.
	/// </summary>
	public Texture[] _runningPlayer;
	public Transform emptyObject;
	public Transform player;
	public Transform _backGroundSecondLayer;
	public Transform _backGroundFirstLayer;

	float delay =0;

	int playerImage=0;
	public Transform _cam;
	public bool jump;
	/// <summary>
	/// Ground height of the player, taken in Start; the jump, roll and landing tests compare
	/// against it with 0.05 or 0.1 of slack.
	/// </summary>
	float playerYpos;
	/// <summary>
	/// Height the rolling object takes while rolling; at other times it is parked at y 20.
	/// </summary>
	float RollYPos;
	public Transform _rollingObj;
	bool isAndroid=false;
	/// <summary>
	/// True while the player is hidden at y 20 and the rolling object stands in for it.
	/// </summary>
	bool roll;
	/// <summary>
	/// True once JumpingObject has replaced the player during the current jump; landing clears it.
	/// </summary>
	bool jumpRole;

	public GameObject JumpingObject;
	public AudioClip jumpClip;
	public AudioClip backGroundMusic;
	public GameObject SourceAudio;
	GameObject OneSoundSourceAudio,BackGroundMusicSource;
	GameObject Bgplane;
	// Use this for initialization
	void Start ()
	{

		Physics.gravity = new Vector3(0,-9.81f,0);
		playerYpos = player.transform.position.y;
		SourceAudio =  GameObject.Find("Main Camera");
		Application.targetFrameRate = 60;
		RollYPos = _rollingObj.transform.position.y;
		// Parks the rolling object at y 20 until a roll brings it back to RollYPos.
		_rollingObj.transform.position = new Vector3(_rollingObj.transform.position.x,20,_rollingObj.transform.position.z);
		if (Application.platform == RuntimePlatform.Android) {

			isAndroid=true;
		}

		Bgplane = GameObject.Find("MainBackGround");
		
		// The width is 7.68 times the aspect ratio, so a 16:9 screen gives about 13.65.
		ratio = (float)Screen.width/Screen.height;
		backgroundwidth=7.68f*ratio;
		Bgplane.transform.localScale=new Vector3(backgroundwidth,Bgplane.transform.localScale.y,Bgplane.transform.localScale.z);


		Resources.Load("DARK RUNNER Sounds/Sounds/jump.wav");
	
		BackGroundMusicSource = GameObject.Find("MainBackGround");
		AudioSource BgMusicPlay = BackGroundMusicSource.AddComponent("AudioSource") as AudioSource;
		BgMusicPlay.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
		BgMusicPlay.ignoreListenerVolume = true;
		BgMusicPlay.maxDistance = 2;
		AudioClip BackGroundSound =Resources.Load("Gameplay",(typeof(AudioClip)))as AudioClip;
		BackGroundMusicSource.audio.clip = BackGroundSound;
		BackGroundMusicSource.audio.loop = true;
		BackGroundMusicSource.audio.Play();
		BackGroundMusicSource.audio.dopplerLevel = 0;
		BackGroundMusicSource.audio.rolloffMode = AudioRolloffMode.Linear;

		//if volume is 0 then stop
		if(AudioListener.volume==0)
		{
			BackGroundMusicSource.audio.Stop();
		}
		OneSoundSourceAudio = GameObject.Find("Sound");

		UnityAndroid.showBannerJNI();

	}
	float delay1=0;

	float h;
	/// <summary>
	/// Finger that started the current touch roll; a touch from any other finger ends it.
	/// </summary>
	int fingerid;
	float ratio;
	float backgroundwidth;
	bool jumponce;

	void Update () 
	{
		delay1+=Time.deltaTime;

		//RotateObj
		_rollingObj.transform.RotateAround(_rollingObj.transform.position, -Vector3.forward, 23);
		// Lerp(a, a + d, t) equals a + d·t for t up to 1, so each frame moves this layer by 5 ×
		// 0.4 × deltaTime along its right axis, 2 units per second. The second layer moves 4 units
		// per second, and the player 7.5 units per second against its own right axis.
		_backGroundFirstLayer.transform.position = 
			Vector3.Lerp(_backGroundFirstLayer.transform.position,
			            _backGroundFirstLayer.transform.position + _backGroundFirstLayer.right * 5,
			            Time.deltaTime * 0.4f);
		_backGroundSecondLayer.transform.position =  
			Vector3.Lerp(_backGroundSecondLayer.transform.position, 
			             _backGroundSecondLayer.transform.position + _backGroundSecondLayer.right * 5,
			             Time.deltaTime * 0.8f);
		player.transform.position = 
			Vector3.Lerp(player.transform.position, 
			             player.transform.position - player.transform.right * 5, 
			             Time.deltaTime * 1.5f);
		// Keeps the rolling object at the player's x, so a roll appears where the player is.
		_rollingObj.transform.position = new Vector3(player.transform.position.x,_rollingObj.transform.position.y,_rollingObj.transform.position.z);
		delay+=Time.deltaTime;
		// && binds tighter than ||, so there are two alternatives: the Jump button or the a key
		// with upward speed below 1, or the mouse held in the left half and below the top quarter
		// of the screen with upward speed below 0.5. Both need the player not jumping and within
		// 0.05 of ground height.
		if(!jump &&player.rigidbody.velocity.y<1 && (Input.GetButtonDown("Jump")|| Input.GetKeyDown("a")) && player.transform.position.y <= playerYpos+0.05f ||!jump &&player.rigidbody.velocity.y<0.5f && Input.GetMouseButton(0) && Input.mousePosition.x < Screen.width/2 && Input.mousePosition.y < (Screen.height*3/4) && player.transform.position.y <= playerYpos+0.05f){
			jump=true;
			player.rigidbody.useGravity = true;
			// Gravity then pulls the 4.5 upward speed back down, and the landing block below ends
			// the jump.
			player.rigidbody.velocity = new Vector3(0,4.5f,0);
			playerImage=0;
			// The jump sound plays only when the listener volume is exactly 1.
			if(AudioListener.volume==1)
			{
				OneSoundSourceAudio.audio.Play();
			}
		}
		// Same split as the jump test: the right or down arrow, or the mouse in the right half
		// below the top quarter, while in a jump and not yet switched.
		if(jump && !jumpRole && (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.DownArrow)) || jump && !jumpRole && Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width/2 && Input.mousePosition.y < (Screen.height*3/4) ){

			player.renderer.enabled = false;
			player.collider.enabled = false;
			JumpingObject.SetActive(true);
			jumpRole=true;
		}


		// pc

		if(!isAndroid){

			// Rolling parks the player at y 20 and makes it kinematic so physics leaves it there,
			// then brings the rolling object down; releasing both keys reverses each step and
			// drops the player back to ground height.
			if((Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.DownArrow)) && player.transform.position.y <= playerYpos+0.1f && !roll){

				player.transform.position = new Vector3(player.transform.position.x,20,player.transform.position.z);
				player.rigidbody.isKinematic = true;
				_rollingObj.transform.position = new Vector3(_rollingObj.transform.position.x,RollYPos,_rollingObj.transform.position.z);
				roll=true;
			}
			else if(!Input.GetKey(KeyCode.RightArrow)&& !Input.GetKey(KeyCode.DownArrow) && roll)
			{
				_rollingObj.transform.position = new Vector3(_rollingObj.transform.position.x,20,_rollingObj.transform.position.z);
				player.rigidbody.isKinematic = false;
				player.transform.position = new Vector3(player.transform.position.x,playerYpos,player.transform.position.z);
				roll=false;
			}
		}

		//touch devices
		
		if (isAndroid) {
			
						
						// The inner loop visits every touch for each touch, so with two fingers
						// each check runs four times per frame.
						foreach (Touch touch in Input.touches)
			{
				
				for (var count = 0; count < Input.touchCount; count++)
				{
					// Right half of the screen, bottom three quarters; touch positions count y
					// from the bottom, matching this rect's origin.
					Rect r = new Rect(Screen.width/2,0*Screen.height/768,Screen.width/2,Screen.height*3/4);
					if(!roll)
					{
						if (r.Contains(Input.GetTouch(count).position) &&		
						    player.transform.position.y <= playerYpos+0.1f && !jump)
						{
							
							fingerid=Input.GetTouch(count).fingerId;
							
							player.transform.position = new Vector3(player.transform.position.x,20,player.transform.position.z);
							player.rigidbody.isKinematic = true;
							_rollingObj.transform.position = new Vector3(_rollingObj.transform.position.x,RollYPos,_rollingObj.transform.position.z);
							roll=true;
							
							continue;
						}
						
						
					}
					// Ends the roll when any touch has a fingerId other than the one that started
					// it, or when touch 0 ends; the continue above skips this check for the touch
					// that just started the roll.
					if (Input.GetTouch(count).fingerId != fingerid && roll || (Input.GetTouch(0).phase == TouchPhase.Ended && roll))
					{
						
						_rollingObj.transform.position = new Vector3(_rollingObj.transform.position.x,20,_rollingObj.transform.position.z);
						player.rigidbody.isKinematic = false;
						player.transform.position = new Vector3(player.transform.position.x,playerYpos,player.transform.position.z);
						roll=false;
						
					}
				}
			}
			
		}


		//landing
		if (player.transform.position.y <= playerYpos+0.1f && jump){
		// Only while falling or at rest, so the first frames of a jump, still near the ground with
		// upward speed, do not count as a landing.
		if(player.rigidbody.velocity.y <= 0){
			player.transform.position = new Vector3(player.transform.position.x,playerYpos,player.transform.position.z);
			player.renderer.enabled = true;
			player.collider.enabled = true;
			JumpingObject.SetActive(false);
			jump=false;
			jumpRole=false;
				}

		}
		//bg replace
		for (int i =0; i<9; i++) {
			// Once the player is 12 past a tile, the tile moves 30.72 ahead; a tile at x 0 moves
			// to 30.72 when the player passes x 12.
			if (player.transform.position.x > backGrounds[i].transform.position.x + 12) {
				backGrounds[i].transform.position = new Vector3(backGrounds[i].transform.position.x + 30.72f, backGrounds[i].transform.position.y, backGrounds[i].transform.position.z);
				
			}
		}
		
		
		//animation
		if (delay >= 0.025f && !jump && !roll) {
			
			
			// Frames advance at most every 0.025 seconds; playerImage wraps from 14 to 0 and is
			// incremented before use, so the sequence is 1 to 14 and index 0 is never shown here.
			// delay is reset only when a frame is shown.
			if (player.transform.position.y <= playerYpos+0.05f) {
				if (playerImage == 14) {
					playerImage = 0; 
					
				}
				playerImage++;
				player.renderer.material.mainTexture = _runningPlayer[playerImage];
				delay = 0;
			}
		}
	}
}
