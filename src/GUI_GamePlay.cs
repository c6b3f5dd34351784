/*
 * Draws the full-screen menus of a round with the immediate-mode GUI, choosing one by the static
 * whichShowMenu: 1 is pause, 2 is game over, 3 is stage start, 4 is stage complete, and 0 draws
 * nothing. While the object is active, OnGUI holds TimeController.gameRunning false on each GUI
 * pass. ResumeGame is the way back: it switches the object off and sets the game running again.
 * The game-over buttons pass the typed name and the score to submitScore, which keeps a ranked
 * list in PlayerPrefs.
 */
using UnityEngine;

public class GUI_GamePlay : MonoBehaviour {

	public Texture				bgTexture;
	public GUISkin				mainSkin;
	public GUISkin              mainSkinSmall; 
	/// <summary>
	/// Static so TimeController and gamePlayBtns can choose the menu before they switch this object
	/// on; Start sets it to 3, so the first showing is the stage-start screen.
	/// </summary>
	internal static int 			whichShowMenu = 0;
	internal string 				playerName = "Player";
	public AudioSource 			buttonSound;
    /// <summary>
    /// Guards the ad calls. OnGUI runs several times a frame, so an ad is made only while this is
    /// true, and the flag is cleared at once; the resume buttons set it true again for the next
    /// menu.
    /// </summary>
    public bool     togleAd;
    GameObject interstitial;
    public GameObject hyzap;
	// Use this for initialization
   public void Start () {
       // Prefabs loaded from Resources by name and instantiated by the pause, stage-complete and
       // game-over menus; the interstitial is fetched here so it can be shown at game over.
       interstitial = Resources.Load("unity") as GameObject;
       hyzap = Resources.Load("heyzap") as GameObject;
       Heyzap.HZInterstitialAd.fetch();
	   togleAd = true;
       whichShowMenu = 3;
	}
			
	public void btn_Sound(){
		if( PlayerPrefs.GetInt("sound")==1)
		{
			buttonSound.Play();
			Debug.Log("btn_Sound ");
		}
	}
				    
	public void Update () {
	}
		
	public void OnGUI(){
		// Runs on every GUI pass while the object is active, which keeps TimeController's Update
		// halted behind any menu.
		TimeController.gameRunning = false;
		
		// Screens under 700 pixels high get the smaller skin; the skin's styles resume, retry,
		// mainmenu, soundOn and soundOff draw the buttons.
		if( Screen.height < 700)GUI.skin = mainSkinSmall;
        else GUI.skin = mainSkin;
        
		if (whichShowMenu == 1)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), bgTexture,ScaleMode.StretchToFill,true, 10.0f);
			GUI.Label(new Rect(10, (Screen.height/8) + 10, Screen.width - (Screen.width/15), (Screen.height/10)),"Pause");
			// The group is a square of side Screen.width - 20, centred on the screen, and the
			// buttons sit in it at fractions of the width. On a 500-pixel-wide screen they are 100
			// pixels square at x about 179 and y 100, 200 and 300, and the sound toggle is about
			// 71 pixels square at y 400.
			GUI.BeginGroup(new Rect(10, ((Screen.height - Screen.width)/2) + 10, Screen.width - 20, Screen.width - 20));
	        if(togleAd)
	        {
                Instantiate(interstitial);
                 togleAd = false;
            }
			if(GUI.Button(new Rect(Screen.width/2.8f, Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("resume")))
			{
    		        btn_Sound();
				togleAd = true;
    		        ResumeGame();
			}
			if(GUI.Button(new Rect(Screen.width/2.8f,2*Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("retry")))
			{
    		        btn_Sound();
    		        // ResumeGame runs before the load, so gameRunning is true, the menu index is 0
    		        // and this object is off as the new scene begins.
    		        ResumeGame();
					Application.LoadLevel(2);
			}
			if(GUI.Button(new Rect(Screen.width/2.8f,3*Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("mainmenu")))
			{
     		        btn_Sound();
     		        ResumeGame();
					Application.LoadLevel(0);
			}

			// Music Off
			if( PlayerPrefs.GetInt("sound")==1)
			{
					if(GUI.Button(new Rect(Screen.width/8-5, 4*Screen.width/5, Screen.width/7, Screen.width/7), "", GUI.skin.GetStyle("soundOn")))
					{
						PlayerPrefs.SetInt("sound",0);
						// Flips the stored setting, then asks the object named Main Camera to run
						// its Bg_MusicPlay so the music can follow the new value.
						GameObject.Find("Main Camera").SendMessage("Bg_MusicPlay");
					}
			}
			else{
					if(GUI.Button(new Rect(Screen.width/8-5, 4*Screen.width/5, Screen.width/7, Screen.width/7), "", GUI.skin.GetStyle("soundOff")))
					{
						PlayerPrefs.SetInt("sound",1);
						GameObject.Find("Main Camera").SendMessage("Bg_MusicPlay");
						// The click sound is called only after the setting is 1, so switching
						// sound on is heard and switching it off is silent.
						btn_Sound();
					}
			}
			GUI.EndGroup();
		}
		else if ( whichShowMenu == 2){
			GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), bgTexture,ScaleMode.StretchToFill,true, 10.0f);
			GUI.Label(new Rect(10, (Screen.height/8) + 10, Screen.width - (Screen.width/15), (Screen.height/10)),"Game Over");
        	        if(togleAd)
        	        {
                            Heyzap.HZInterstitialAd.show();
                            Instantiate(hyzap);
                             togleAd = false;
                        }
			GUI.Label(new Rect(0, (Screen.height/8)+(Screen.height/10)+10, Screen.width, (Screen.height/10)),"Score      "+TimeController.curScore);
			GUI.BeginGroup(new Rect(10, ((Screen.height - Screen.width)/2) + 10, Screen.width - 20, Screen.width - 20));
			// The field allows at most 10 characters and is read back on each pass, so playerName
			// holds whatever is typed when a button is pressed.
			playerName = GUI.TextField (new Rect ((Screen.width/8)+10, (Screen.width/5)+10, Screen.width/1.5f, (Screen.height/10)), playerName, 10);
			Debug.Log("playerName "+playerName);
			if(GUI.Button(new Rect(Screen.width/2.8f,2*Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("retry")))
			{
					btn_Sound();
					// Both game-over buttons submit before loading, so leaving this screen either
					// way records the result.
					submitScore(playerName,TimeController.curScore);
					Application.LoadLevel(2);
			}
			if(GUI.Button(new Rect(Screen.width/2.8f,3*Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("mainmenu")))
			{
					btn_Sound();
					submitScore(playerName,TimeController.curScore);
					Application.LoadLevel(0);
			}
			GUI.EndGroup();
		}
		else if(whichShowMenu ==3)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), bgTexture,ScaleMode.StretchToFill,true, 10.0f);
			GUI.Label(new Rect(10, (Screen.height/8) + 10, Screen.width - (Screen.width/15), (Screen.height/10)),"Stage : 1");
			// The stage-start screen clears the flag without showing an ad; its resume button sets
			// the flag again for later menus.
			if(togleAd)togleAd = false;
			GUI.Label(new Rect(0, (Screen.height/8)+(Screen.height/5)+10, Screen.width, (Screen.height/10)),"Target           "+TimeController.targetScore(TimeController.curStage));
			GUI.BeginGroup(new Rect(10, ((Screen.height - Screen.width)/2) + 10, Screen.width - 20, Screen.width - 20));
			if(GUI.Button(new Rect(Screen.width/2.8f, 2*Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("resume")))
			{
			        btn_Sound();
				togleAd = true;
					ResumeGame();			
			}
			GUI.EndGroup();
		}
		else if (whichShowMenu == 4)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), bgTexture,ScaleMode.StretchToFill,true, 10.0f);
                        if(togleAd)
                        {
                            Instantiate(interstitial);
                             togleAd = false;
                        }
			GUI.Label(new Rect(10, (Screen.height/8) + 10, Screen.width - (Screen.width/15), (Screen.height/10)),"Stage : "+TimeController.curStage+"\nComplete ");
			GUI.Label(new Rect(0, (Screen.height/8)+(Screen.height/10)+10, Screen.width, (Screen.height/10)),"Score           "+TimeController.curScore);
			GUI.Label(new Rect(0, (Screen.height/8)+(Screen.height/5)+10, Screen.width, (Screen.height/10)),"Next Target     "+TimeController.targetScore(TimeController.curStage+1));
			GUI.BeginGroup(new Rect(10, ((Screen.height - Screen.width)/2) + 10, Screen.width - 20, Screen.width - 20));
			if(GUI.Button(new Rect(Screen.width/2.8f, 2*Screen.width/5, Screen.width/5, Screen.width/5), "", GUI.skin.GetStyle("resume")))
			{
					// The stage goes up before AllowedTime is read, so finishing stage 1 gives
					// stage 2 with 50 seconds.
					TimeController.curStage ++;
					TimeController.gameTime = AllowedTime(TimeController.curStage);
			        btn_Sound();
				togleAd = true;
					ResumeGame();			
			}
			GUI.EndGroup();
		}
	}
	
	
	public void ResumeGame(){
		// Switching the object off stops OnGUI, which would otherwise set gameRunning back to
		// false on the next pass.
		this.active = false;
		whichShowMenu = 0;
		TimeController.gameRunning = true;
	}
	
	/// <summary>
	/// Seconds per stage: 60, 50, 40 and 30 for stages 1 to 4, and 20 from stage 5 on; zero or a
	/// negative stage gets 0.
	/// </summary>
	public int AllowedTime(int curStage){
		if(curStage ==1)return 60;
		if(curStage ==2)return 50;
		if(curStage ==3)return 40;
		if(curStage ==4)return 30;
		if(curStage >=5)return 20;
		else return 0;
	}
	
	
	/// <summary>
	/// Inserts the score into the newline-separated name|score rows and keeps their count. The
	/// first row whose score is not above playerScore is replaced by the player, and each later row
	/// takes the one before it, so the last row falls off. From five rows of 0, a score of 40 gives
	/// Player|40 and then four -|0 rows. A score below every row leaves the list as it was, and a
	/// tie goes above the older entry.
	/// </summary>
	public void submitScore(string playerName,int playerScore){
	// With no stored list, or the empty one that earlier builds saved, it starts from five rows of 0,
	// so that a player's score has a place.
	string TopScore = PlayerPrefs.GetString("score",""); 
	if(TopScore == "")TopScore = "-|0\n-|0\n-|0\n-|0\n-|0";
	string top = "";
	int i = 0;
	bool namePending = true;
	string[] scoreLines = TopScore.Split('\n');
	Debug.Log("gameplay "+ scoreLines.Length);
	for (i = 0; i < scoreLines.Length; i++)
	{
		string[] innerScore = scoreLines[i].Split('|');
		// Rows without a '|' are skipped, including the empty piece after the trailing newline
		// that each saved list ends with.
		if (innerScore.Length > 1)
		{
			Debug.Log(innerScore[0] + " " +innerScore[1]);
			if(!(UnityScript.Lang.UnityBuiltins.parseFloat(innerScore[1]) > playerScore) && namePending)
			{
				top += playerName + "|" + playerScore +"\n";
				namePending = false;
			}
			else if(namePending)top += scoreLines[i] + "\n";
			else top += scoreLines[i-1] + "\n";
		}
	}
				                    
	PlayerPrefs.SetString ("score", top);            
	}
			
}
