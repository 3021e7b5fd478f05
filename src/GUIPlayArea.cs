/*
 * Draws the in-run HUD and the pause and game-over panels. Update turns the player's x position
 * into distanceCovered while gravity is normal, and OnGUI shows it beside the best score. While
 * bgHandler is enabled, OnGUI also offers pause and sound buttons. Pausing, or gameover set by
 * CollisionEnter, slides the resume or restart button and the menu button into a shared panel.
 * Resume re-enables bgHandler and CameraHandler, restart reloads Runner and menu loads guiScene,
 * each after updateScore stores any new best.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIPlayArea : MonoBehaviour
{
	public GUIStyle style;
	public GameObject player;

	public GUIStyle pauseStyle;

	public GUIStyle RestartStyle;

	public GUIStyle ResumeStyle;

	public GUIStyle MenuStyle;

	public Texture quitBackground;

	/// <summary>
	/// The panel buttons start off-screen, menu to the right and restart to the left, and slide in
	/// by 15 units per OnGUI call; these are their reset values.
	/// </summary>
	int menu_x = 1224;
	int restart_x = -200;

	public bool displayText;
	public bool displayTextOnce;

	public bool pause;
	private int distanceCovered;

	private float width;
	private float height;

	private int score;

	public bool gameover;

	public AudioClip  clickSound ;
	
	public GameObject audioSource;

	public GameObject BackgroundAudioSource;
	
	public Texture _soundOff;

	public Texture _soundOn;

	private GUIStyle _scoreStyle;

	public GUIStyle _scoreStyle1;
	public GUIStyle _scoreStyle2;

	int i;

	public bgHandler playerControl;
	
	public CameraHandler camHandler;

	private bool flagpause;

	/// <summary>
	/// Escape state: 0 lets Escape pause, 1 means paused while the panel slides in, and 2 means the
	/// panel is in place and Escape resumes. waitpause sets it back to 0.
	/// </summary>
	private int count = 0;

	public Font font1;

	public Font font2;

	private bool loading;

	private bool serverScore;


	
	void Start () {

		if(Screen.width <= 480)
			_scoreStyle = _scoreStyle1;
		else
			_scoreStyle = _scoreStyle2;

		score = PlayerPrefs.GetInt("playerscore");
		width = Screen.width;
		height = Screen.height;

		Resources.Load("DARK RUNNER Sounds/Sounds/click.wav");

	}
	
	// Update is called once per frame
	void Update () {

		// Default gravity is about -9.8, and CollisionEnter sets -30 on a crash, so the score
		// freezes at the crash distance; for example, x 12.345 gives 1234.
		if(Physics.gravity.y > -10){
			distanceCovered = (int)(player.transform.position.x * 100);
		}

	}
	
	void OnGUI(){

		GUI.skin.button = style;

		GUI.Label(new Rect(0 * Screen.width / 1024, 70 * Screen.height / 768, 511 * Screen.width / 1024, 100 * Screen.height / 768), "Score: " + distanceCovered,_scoreStyle);

		// Best shows the larger of the stored record and the current run.
		if(distanceCovered < score){
			GUI.Label(new Rect(513 * Screen.width / 1024, 70 * Screen.height / 768, 511 * Screen.width / 1024, 100 * Screen.height / 768), "Best: " + score , _scoreStyle);
		}
		else{
			GUI.Label(new Rect(513 * Screen.width / 1024, 70 * Screen.height / 768, 511 * Screen.width / 1024, 100 * Screen.height / 768), "Best: " + distanceCovered , _scoreStyle);
		}

		if(playerControl.enabled)
		{
			if( (!pause && GUI.Button(new Rect(40 * width / 1024,20 * height / 768 , 117 * width/1024, 102 * height/768),"",pauseStyle)) || (Input.GetKeyUp(KeyCode.Escape) && count==0)) {
			
				click();

				Time.timeScale = 0.0F;
				
				pause = true;
				
				playerControl.enabled = false;
				
				camHandler.enabled = false;

				count = 1;

			}

			if(AudioListener.volume==1){

				if(GUI.Button(new Rect(900 * width / 1024, 10 * height / 768 , 117 * width/1024, 102 * height/768),_soundOn)){

					click();

					AudioListener.volume = 0;

					BackgroundAudioSource.audio.Stop();
				}
			}
			
			if(AudioListener.volume == 0){
				
				if(GUI.Button(new Rect(900 * width / 1024, 10 * height / 768 , 117 * width/1024, 102 * height/768),_soundOff)){

					click();

					AudioListener.volume = 1;
					
                    BackgroundAudioSource.audio.Play();
                }
			}
		}
		
		if(pause){

			// restart_x goes from -200 to 250 in 30 steps of 15. menu_x moves while above 620, so
			// it goes from 1224 to 609 in 41 steps. OnGUI can run several times a frame, so the
			// steps count GUI events, not frames.
			if(restart_x >= 250){count =2;}
			if(restart_x < 250){

				restart_x = restart_x + 15;
			}

			if(menu_x > 620){
				menu_x = menu_x - 15;
			}

			GUI.DrawTexture(new Rect( 166 * width/1024, 138 * height/768, 691 * width/1024, 493 * height/768),quitBackground,  
			                ScaleMode.StretchToFill, true, 10F);
			
			if((GUI.Button(new Rect(restart_x * width/1024,315 * height/768, 150 * width/1024, 176 * height/768),"",ResumeStyle) && Input.touchCount == 1) || (Input.GetKeyUp(KeyCode.Escape) && count==2)) {

				click();

				Time.timeScale = 1.0F;
				
				pause = false;

				restart_x = -200;
				menu_x = 1224;
				
				playerControl.enabled = true;
				
				camHandler.enabled = true;

				// Because count stays 2 until waitpause clears it, the same Escape release cannot
				// pause again in the pass that resumed.
				StartCoroutine(waitpause());


		    }
			
			if(GUI.Button(new Rect(menu_x * width/1024, 325 * height/768, 171 * width/1024, 140 * height/768),"",MenuStyle) && Input.touchCount == 1){


				click();

				Time.timeScale = 1.0F;
				updateScore();

				StartCoroutine(wait());

				loading = true;

				UnityAndroid.hideBannerJNI();
            }
		}
		if(gameover){

			// serverScore limits the submit and save to once per game over, although this block
			// runs on every GUI pass.
			if(!serverScore){

				UnityAndroid.submitScoreJNI("YOUR_LEADERBOARD_ID", distanceCovered);

				UnityAndroid.saveGameStateJNI(distanceCovered.ToString());

				serverScore = true;
			}

			GameObject[] anim = GameObject.FindGameObjectsWithTag("rotatedobject");

			foreach(GameObject anico in anim){

				GameObject.Destroy(anico);
			
			}
		

			pause = false;

			if(restart_x < 250){

				restart_x = restart_x + 15;
			}

			if(menu_x > 620){
				menu_x = menu_x - 15;

			}
			else{
				// Time stops only after the menu button has finished sliding in, so the animation
				// completes first.
				Time.timeScale = 0.0F;
			}

			GUI.DrawTexture(new Rect( 166 * width/1024, 138 * height/768, 691 * width/1024, 493 * height/768),quitBackground,  
			                ScaleMode.StretchToFill, true, 10F);
			
			if(GUI.Button(new Rect(restart_x * width/1024,325 * height/768, 120 * width/1024, 126 * height/768),"",RestartStyle) && Input.touchCount == 1){

				click();

				gameover = false;

				Time.timeScale = 1.0F;

				updateScore();

				Application.LoadLevel("Runner");

			}
			
			if(GUI.Button(new Rect(menu_x * width/1024, 325 * height/768, 171 * width/1024, 140 * height/768),"",MenuStyle) && Input.touchCount == 1){

				click();

				Time.timeScale = 1.0F;

				gameover = false;

				updateScore();

				StartCoroutine(wait());

				loading = true;      

				UnityAndroid.hideBannerJNI();
            }
		}

		if(loading){
			GUI.Label(new Rect(0 * Screen.width / 1024, 600 * Screen.height / 768, Screen.width, 100 * Screen.height / 768), "Loading",_scoreStyle);
		}

	}
	
	
	public void click(){

		if(AudioListener.volume==1){
			audioSource.audio.clip =clickSound; 
			
			audioSource.audio.Play();
		}
		
	}

	IEnumerator wait() {
		
		yield return new WaitForSeconds(0.1f);

		Application.LoadLevel("guiScene");

		camHandler.enabled = true;
	}
	IEnumerator waitpause() {
		
		yield return new WaitForSeconds(0.1f);

		count = 0;

	}

	/// <summary>
	/// camHandler.enabled serves as the check that play is running and not paused. The buttons are
	/// placed at their final positions, so on the next pass restart_x 250 raises count to 2 and
	/// Escape can resume.
	/// </summary>
	void OnApplicationPause() {

		if(camHandler.enabled){
			Time.timeScale = 0.0F;
			
			pause = true;
			
			playerControl.enabled = false;
			
			camHandler.enabled = false;
			
			count = 1;

			restart_x = 250;
			menu_x = 620;	
		}
	}

	/// <summary>
	/// Writes to PlayerPrefs only when the run matches or beats the stored best.
	/// </summary>
	void updateScore(){

		if(distanceCovered >= score){

			score = distanceCovered;

			PlayerPrefs.SetInt("playerscore",score);
			
		}
		
	}
}
