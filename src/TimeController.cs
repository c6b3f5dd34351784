/*
 * Runs the round. While the static gameRunning is true, Update counts gameTime down, moves the
 * basket from stage 2, ticks a clock in the last ten seconds and, at zero, picks the
 * stage-complete or game-over menu and switches the GUI window on. That window holds gameRunning
 * false until a button resumes play. The stage, score and time are statics, so GUI_GamePlay can
 * read them and set the next stage's time.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {

	public  static bool 		gameRunning = true;
	
	public 	float				gameTimeAllowed;
				 
	public 	GameObject 			room;
	public Texture2D[]          roomTextres;
	public 	GameObject[]		Balls;
	
	private bool timedOut;
	
	public static float 		gameTime;
	private float 				missionCompleteTime;
	
	public static int		    curStage;
	public static int			curScore;
	
	// Sounds
	public AudioClip 			clockSound;
	public AudioClip 			looseSound;
	public AudioClip 			passSound;
	
	public GameObject			gameover_guiwindow; 
	public GameObject			basketObject; 
	internal bool isRight;
    internal float timeSinceReset;
	internal float basketStartX;
	
	
	internal static float curtime;
	internal static int lastScore;
	public	TimeController()
	{
		missionCompleteTime = gameTimeAllowed;
		isRight = true;
	}
	public GUIText		time;
	public GUIText 		stage;
	public GUIText 		score;
	
	
	/// <summary>
	/// Starts above 10, so the first check in the last ten seconds differs from it; after that it
	/// holds the last whole second that ticked.
	/// </summary>
	internal int clockSoundTime = 60;
	
	public void Awake()
	{	
	                        
	 timedOut = false;
	 gameTime = 60;
	 curStage = 1;
	 curScore = 0;
					curtime = gameTime;
		lastScore = 0;
	                    		int levelIndex= PlayerPrefs.GetInt("level");
	                      	    // A stored level of 1 to 3 picks room texture 0 to 2; any other
	                      	    // value uses texture 0.
	                      	    if (levelIndex > 0 && levelIndex < 4)levelIndex = levelIndex-1;
	                      	    else levelIndex = 0;
	room.renderer.material.mainTexture = roomTextres[levelIndex];
	}
	
	public void Start()
	{
		gameRunning = true;
		Bg_MusicPlay();
		basketStartX = basketObject.transform.position.x;
	}		
		
	public void Bg_MusicPlay(){
		if( PlayerPrefs.GetInt("sound")==1)
			audio.Play();
			else audio.Stop();
	}
	
	public void clockSoundPlay(){
		if( PlayerPrefs.GetInt("sound")==1)
			audio.PlayOneShot(clockSound);
	}
	public void passSoundPlay(){
		if( PlayerPrefs.GetInt("sound")==1)
			audio.PlayOneShot(passSound);
	}
	public void looseSoundPlay(){
		if( PlayerPrefs.GetInt("sound")==1)
			audio.PlayOneShot(looseSound);
	}
	
	public void resetBasket(){
	timeSinceReset = 0;
	Vector3 basketPos = basketObject.transform.position;
	basketPos.x = basketStartX;
	basketObject.transform.position = basketPos;
	}

	public void Update () {
		if(!gameRunning)return;
		gameTime -= Time.deltaTime;
	timeSinceReset += Time.deltaTime;
		
		if(curStage>1 && timeSinceReset>8)
			{
				// From stage 2 on, once 8 seconds have passed since the last reset, the basket
				// sweeps between x -2.2 and 3.6 at curStage units per second and turns at each
				// end.
				if(basketObject.transform.position.x <3.6f && isRight)basketObject.transform.position += Vector3.right * curStage * Time.deltaTime;
				else isRight = false;
				if(basketObject.transform.position.x >-2.2f && !isRight)basketObject.transform.position -= Vector3.right * curStage * Time.deltaTime;
				else isRight = true;
			}
	
		// At gameTime 9.8 the cast gives 9, so the tick plays and 9 is stored; the next tick comes
		// when the cast reaches 8.
		if((gameTime<=10) &&( ((int)gameTime)!=clockSoundTime ))
		{
			clockSoundPlay();
			clockSoundTime = ((int)gameTime);
		}
	
		if(gameTime<=0)
		{
		resetBasket();			
			if(curScore >= targetScore(curStage))
						{
							passSoundPlay();
							GUI_GamePlay.whichShowMenu = 4;
						}
						else
						{
							looseSoundPlay();
							GUI_GamePlay.whichShowMenu = 2;
						}
					
			// The menu index is set before the window is switched on, so its first GUI pass draws
			// the right menu and stops this Update.
			gameover_guiwindow.active = true;
		}
		else
		{
		stage.text = string.Format ("{0:00}", curStage);
		// Shows only the last two digits of the whole seconds left.
		time.text=string.Format ("{0:00}", ((int)gameTime%100));
		score.text=string.Format ("{0:000}", curScore);
		}
		
		//Android menu button
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
					GUI_GamePlay.whichShowMenu = 1;
					gameover_guiwindow.active = true;	
			}
		}
	}
		
	
	/// <summary>
	/// The pass mark is 30 per stage, for example 90 at stage 3.
	/// </summary>
	public static int targetScore(int curStage)
	{
		if(curStage<=0)
		return 0;
		else return curStage*30;			
	}
	
	public void MissionComplete()
	{
		if(!gameRunning) return;
		gameRunning = false;
	} 
		
	
	/// <summary>
	/// Measures a combo window in game time. Because gameTime counts down, curtime - gameTime is
	/// the number of seconds since the baseline. Outside the range from 0 to 6 it sets a new
	/// baseline and returns false; inside it, it returns true when the score has risen by 6 or
	/// more. With a baseline at 40 seconds and score 10, a call at 36 seconds with score 16 returns
	/// true.
	/// </summary>
	public static bool isCombo()
	{
		bool combo = false;
		Debug.Log("is duration:" + (curtime - gameTime));
	    if((curtime - gameTime>0) && (curtime-gameTime < 6))
	    {
	        Debug.Log("is curScore:" + curScore + " lastScore:"+ lastScore);
	       combo = (curScore-lastScore >= 6);
	       Debug.Log("is result:" + combo);
	    }
	    else
	    {
		curtime = gameTime;
		lastScore = curScore ;
		return false;
	    }
		return combo;
	}
}
