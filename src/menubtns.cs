/*
 * Menu button for touch and mouse: a touch that begins on level_guitexture shows the pressed
 * texture and plays the click, and a touch that ends on it runs action_up for this BtnType. The
 * static child-window flag, opened by the Score button, blocks this input in every instance until
 * Escape on a SelectLevel button closes it.
 */
using UnityEngine;

public enum Btn { Play, SelectLevel, Score, MoreGamesGernal }

public class menubtns : MonoBehaviour {
	
	public bool quit;
	public Btn BtnType = Btn.Play;
	
	public GUITexture level_guitexture;
	/// <summary>
	/// Index 0 is the normal texture and index 1 the pressed one, so the array needs at least two
	/// entries.
	/// </summary>
	public Texture2D[] level_tex2d;
	
	public AudioClip click_BtnSound;
	public AudioClip swipeSound;
	
	public GameObject gameobject;
	public GameObject loadingAds;
	
	[System.NonSerialized]
	 public static bool is_child_window_show;
	
	void Start () {
		is_child_window_show=false;
		quit=false;
	}
	
	public void btn_sound()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
			audio.PlayOneShot(click_BtnSound);
		Debug.Log("PlayerPrefs.GetInt(Speaker)   = " + PlayerPrefs.GetInt("Speaker"));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!is_child_window_show) {
		if(Input.touchCount>0)
		{
			
			foreach(Touch touch in Input.touches) 
			{
  				 if (touch.phase == TouchPhase.Began ) 
				 {
					if(level_guitexture.HitTest(touch.position))
					{
					btn_sound();	
					level_guitexture.texture = level_tex2d[1];
					}
				 }
				 if ( touch.phase == TouchPhase.Ended)
				 {
					if(level_guitexture.HitTest(touch.position)){
  				    action_up();
					}
					level_guitexture.texture = level_tex2d[0];
				 }
			}
		}
	}
		if(BtnType == Btn.SelectLevel && Input.GetKeyUp(KeyCode.Escape)) {
			if(is_child_window_show == true) {
				is_child_window_show = false;
				gameobject.active = false;
			} else
				Application.LoadLevel("quit");	
				
		}
	}
	
	void OnMouseEnter()
	{
		if(!is_child_window_show)
			level_guitexture.texture = level_tex2d[1];
	}
	void OnMouseExit()
	{
				level_guitexture.texture = level_tex2d[0];
	}
	
	void OnMouseUp()
	{
		// While the child window is open only a Play button reacts: it activates gameobject,
		// stores Gallery.currentLevel as "level" and loads GamePlay.
		if(!is_child_window_show)
			action_up();
		else{
			if(BtnType == Btn.Play)
			{
				gameobject.active = true;
				PlayerPrefs.SetInt("level", Gallery.currentLevel);
				Application.LoadLevel("GamePlay");
			}
		}
		print("OnMouseUp");
	
	}
	
	public void action_up() {
		// Btn.Play has no case here, so a Play click with no child window open does nothing.
		switch(BtnType) {
			case Btn.SelectLevel :									
					Application.LoadLevel("GamePlay");							
				break;
			case Btn.Score :
				gameobject.active = true;
				is_child_window_show = true;
				Debug.Log("Score");
				break;
			case Btn.MoreGamesGernal :
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");
				break;
			
			
		}
	}
	
	public bool IsMobile()
	{
		return Application.platform == RuntimePlatform.Android
				|| Application.platform == RuntimePlatform.IPhonePlayer;
	}
}
