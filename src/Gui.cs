/*
 * Runs the title scene's menu as a set of flags read in OnGUI. The main menu offers social,
 * more-games, sign-in, play, help, credits and sound buttons, and full-screen start, help or
 * credit pages are drawn over it. Play leads through waitplay to the start page, where a tap loads
 * Runner. Help and credits return to the menu by the back button or Escape. callBackGoogleLogin
 * unlocks the leaderboard and achievement buttons, and callBackRetainGameStatus can raise the
 * stored best score that GUIPlayArea reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gui : MonoBehaviour
{
	public Texture MainMenuBackGround;
	
	public Texture startBackGround;
	
	public GUIStyle playStyle;
	
	public GUIStyle helpStyle;
	
	public GUIStyle creditStyle;

	public Texture _soundOff;

	public Texture _soundOn;

	public GUIStyle MenuStyle;

	/// <summary>
	/// mainmenu true hides the menu, and start, help and creditP choose which full-screen page is
	/// drawn over it.
	/// </summary>
	private bool mainmenu;
	
	private bool  start;
	
	private bool  help;

	private float width;
	private float height;

	public Texture frontTex;

	public AudioClip  _clickSound ;
	
	public Texture helpBackGround;
	public Texture creditPage;

	bool creditP;

	public Texture facebook;
	public Texture tweet;
	public Texture moreGames;


	private GUIStyle style;

	public Texture play;
	public Texture play1;

	
	public Texture helpb;
	public Texture helpb1;

	public Texture creditB;
	public Texture creditB1;


	public Texture google;
	public Texture leaderBoard;
	public Texture achievement;

	Rect playrect;
	Rect helprect;
	Rect creditrect;

	private bool googleButton ;

	/// <summary>
	/// googleCount is 1 once a sign-in has been reported, and it is stored under setgooglestatus.
	/// It swaps the sign-in button for the leaderboard and achievement buttons.
	/// </summary>
	int googleCount ;

	void Start () {



		width = Screen.width;
		height = Screen.height;

		Resources.Load("DARK RUNNER Sounds/Sounds/background.mp3");

		// Hover rects are the drawn button rects flipped vertically, because Input.mousePosition
		// counts y from the bottom. Play is drawn at y 220 with height 117, so 768 - 220 - 117 =
		// 431.
		playrect = new Rect(520 * width / 1024 ,431 * height / 768, 190 * width / 1024 , 117 * height / 768 );
		helprect = new Rect(520 * width / 1024,295 * height / 768 , 177 * width / 1024 , 123 * height / 768 );
		creditrect = new Rect(480 * width / 1024, 194 * height / 768, 254 * width / 1024 , 104 * height / 768 );

		googleCount = PlayerPrefs.GetInt("setgooglestatus");
	}
	
	// Update is called once per frame
	void Update () {

		// Escape exits only from the menu itself; on the help or credit page OnGUI treats it as a
		// back key.
		if (Input.GetKeyDown ("escape") && !mainmenu) {
			
			UnityAndroid.onExitJNI();
		}

	}
	
	void OnGUI(){

		GUI.skin.button = style;

		// frontTex is drawn first on every pass, so it sits behind every page.
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height),frontTex,  
		                ScaleMode.StretchToFill, true, 10F);

		if(!mainmenu){

			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height),MainMenuBackGround,  
			                ScaleMode.StretchToFill, true, 10F);

			GUI.DrawTexture(new Rect(100 * Screen.width/1024,300 * Screen.height/768,  100 * Screen.width/1024, 100 * Screen.height/768),facebook,  
			                ScaleMode.StretchToFill, true, 10F);

			GUI.DrawTexture(new Rect(300 * Screen.width/1024,300 * Screen.height/768,  100 * Screen.width/1024, 100 * Screen.height/768),tweet,  
			                ScaleMode.StretchToFill, true, 10F);

			GUI.DrawTexture(new Rect(150 * Screen.width/1024,450 * Screen.height/768, 176 * Screen.width/1024 , 50 * Screen.height/768),moreGames,  
			                ScaleMode.StretchToFill, true, 10F);
		
			if(!googleButton && googleCount == 0){
				GUI.DrawTexture(new Rect(188 * Screen.width/1024,550 * Screen.height/768,100 * Screen.width/1024, 100 * Screen.height/768),google,  
			                ScaleMode.StretchToFill, true, 10F);
			}
			if(googleCount == 1){
				GUI.DrawTexture(new Rect(100 * Screen.width/1024,550 * Screen.height/768,100 * Screen.width/1024, 100 * Screen.height/768),leaderBoard,  
				                ScaleMode.StretchToFill, true, 10F);

				GUI.DrawTexture(new Rect(300 * Screen.width/1024,550 * Screen.height/768,100 * Screen.width/1024, 100 * Screen.height/768),achievement,  
				                ScaleMode.StretchToFill, true, 10F);
			}

			// These buttons have empty labels and act as hit areas over the icons drawn above;
			// each fires only on a mouse-up with exactly one touch.
			if(GUI.Button(new Rect(75 * Screen.width/1024,275 * Screen.height/768,150 * Screen.width/1024,150 * Screen.height/768),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){
				Application.OpenURL("https://www.facebook.com/examplestudio");
		
			}

			if(GUI.Button(new Rect(275 * Screen.width/1024,275 * Screen.height/768,150 * Screen.width/1024,150 * Screen.height/768),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){
				Application.OpenURL("https://twitter.com/examplestudio");

			}

			if(GUI.Button(new Rect(150 * Screen.width/1024,425 * Screen.height/768,176 * Screen.width/1024 , 100 * Screen.height/768 ),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){
				
				UnityAndroid.moregamesJNI();
			}

			// The sign-in area is active only while no sign-in has been seen this session or
			// stored.
			if(!googleButton && googleCount == 0 && GUI.Button(new Rect(188 * Screen.width/1024,550 * Screen.height/768,100 * Screen.width/1024, 100 * Screen.height/768),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){

				UnityAndroid.connectWithGoogleJNI();

			}
			if(googleCount == 1 && GUI.Button(new Rect(100 * Screen.width/1024,550 * Screen.height/768,100 * Screen.width/1024, 100 * Screen.height/768),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){
			
				UnityAndroid.showLeaderBoardsJNI();

				
			}

			if(googleCount == 1 && GUI.Button(new Rect(300 * Screen.width/1024,550 * Screen.height/768,100 * Screen.width/1024, 100 * Screen.height/768),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){
				
				UnityAndroid.showAchievementsJNI();
	
			}

			// The pressed-state art is shown while one touch is over the button's flipped hover
			// rect.
			if(Input.touchCount == 1 && playrect.Contains(Input.mousePosition)){

				GUI.DrawTexture(new Rect(520 * width/1024,220 * height/768 , 190 * width/1024 , 117 * height/768 ),play1,  
				                ScaleMode.StretchToFill, true, 10F);
			}
			else{

				GUI.DrawTexture(new Rect(520 * width/1024,220 * height/768 , 190 * width/1024 , 117 * height/768 ),play,  
				                ScaleMode.StretchToFill, true, 10F);
			}

			if(Input.touchCount == 1 && helprect.Contains(Input.mousePosition)){

				GUI.DrawTexture(new Rect(520 * width/1024, 350 * height/768, 177 * width/1024, 123 * height/768),helpb1,  
				                ScaleMode.StretchToFill, true, 10F);
			}
			else{

				GUI.DrawTexture(new Rect(520 * width/1024, 350 * height/768, 177 * width/1024, 123 * height/768),helpb,  
				                ScaleMode.StretchToFill, true, 10F);
			}

			if(Input.touchCount == 1 && creditrect.Contains(Input.mousePosition)){

				GUI.DrawTexture(new Rect(480 * width/1024, 470 * height/768, 254 * width/1024, 104 * height/768),creditB1,  
				                ScaleMode.StretchToFill, true, 10F);

			}
			else{

				GUI.DrawTexture(new Rect(480 * width/1024, 470 * height/768, 254 * width/1024, 104 * height/768),creditB,  
				                ScaleMode.StretchToFill, true, 10F);
			}


			// Play switches to the start page only after waitplay's 0.1 s delay.
			if(GUI.Button(new Rect(520 * width/1024,220 * height/768 , 190 * width/1024 , 117 * height/768 ),"") && Input.GetMouseButtonUp(0) && Input.touchCount==1){


				click();

				StartCoroutine(waitplay());


			}
			
			if(GUI.Button(new Rect(520 * width/1024, 350 * height/768, 177 * width/1024, 123 * height/768),"") && Input.touchCount==1) {
				click();


				mainmenu = true;
				help = true;
				
			}
			
			if(GUI.Button(new Rect(480 * width/1024, 470 * height/768, 254 * width/1024, 104 * height/768),"") && Input.touchCount==1){
				click();
				mainmenu = true;
				creditP = true;
			}
			
			// Both volume checks run in the same pass, so once one flips the volume, the other
			// draws its button immediately.
			if(AudioListener.volume == 1){
				if(GUI.Button(new Rect(770 * width/1024, 480 * height/768, 117 * width/1024, 102 * height/768), _soundOn)){
					AudioListener.volume = 0;
				}
			}
			
			if(AudioListener.volume == 0){
				if(GUI.Button(new Rect(770 * width/1024, 480 * height/768, 117 * width/1024, 102 * height/768), _soundOff)){
					AudioListener.volume = 1;
				}
			}
			
		}
		
		if(start){
			
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height),startBackGround,  
			                ScaleMode.StretchToFill, true, 10F);
			
			// Any mouse release on the start page loads the Runner scene.
			if(Input.GetMouseButtonUp(0)){
				click();
				
				Application.LoadLevel("Runner");
			}
			
		}

		if(creditP){
			
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height),creditPage,  
			                ScaleMode.StretchToFill, true, 10F);

			// && binds before ||, so Escape alone closes the page, while the back button also
			// needs exactly one touch. Clearing mainmenu brings the menu back.
			if(creditP && GUI.Button(new Rect(853 * width/1024,0 * height/768, 171 * width/1024, 124 * height/768),"",MenuStyle) && Input.touchCount==1 || Input.GetKeyUp(KeyCode.Escape)){
				click();
				start = false;
				mainmenu = false;
				creditP = false;
			}
			
		}

		if(help){
			
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height),helpBackGround,  
			                ScaleMode.StretchToFill, true, 10F);

			// Same rule as the credit page: Escape alone, or the back button with one touch,
			// returns to the menu.
			if(help && GUI.Button(new Rect(853 * width/1024,0 * height/768, 171 * width/1024, 124 * height/768),"",MenuStyle) && Input.touchCount==1 || Input.GetKeyUp(KeyCode.Escape)){
				click();
				start = false;
				mainmenu = false;
				help = false;
			}
		}
		
	}
	
	/// <summary>
	/// Plays through this object's own AudioSource without checking AudioListener.volume.
	/// </summary>
	void click(){
		audio.clip =_clickSound; 
		
		audio.Play();
	}
	
	IEnumerator  wait() {
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("Runner");
	}

	/// <summary>
	/// After 0.1 s, hides the menu and shows the start page.
	/// </summary>
	IEnumerator  waitplay() {
		
		yield return new WaitForSeconds(0.1f);

		mainmenu = true;
		start = true;


	}


	/// <summary>
	/// Only the status string "true" while not yet signed in sets googleCount to 1 and stores it,
	/// so repeated calls change nothing.
	/// </summary>
	public void callBackGoogleLogin(string status){

		if(status == "true" && googleCount == 0){
			googleButton = true; 
			googleCount = 1;
			PlayerPrefs.SetInt("setgooglestatus",googleCount);
		}
	}

	/// <summary>
	/// Keeps the larger of the passed distance and the stored playerscore. int.Parse throws on text
	/// that is not an integer.
	/// </summary>
	public void callBackRetainGameStatus(string distance){

		int savedDistance = int.Parse(distance);

		if(savedDistance > PlayerPrefs.GetInt("playerscore")){

			PlayerPrefs.SetInt("playerscore",savedDistance);
			              
		}

	}



}
