/*
 * Main menu: Start turns the MusicOn and SoundOn preferences into exactly "True" or "False" and
 * loads the textures from Resources. OnGUI then draws either the quit-confirm panel or the play,
 * more-games and music-toggle buttons over a full-screen background. MusicOn controls the menu
 * music: the toggle writes it, and Update turns MenuAudio on or off from it every frame. Escape
 * flips the static isQuit flag, which picks the panel.
 */
using UnityEngine;
using System.Collections;

public class main : MonoBehaviour
{
	//menu
	
	Texture  menuTex;
	
	Texture startBtn;
	Texture soundOn;
	Texture soundOff;
	Texture moreGames;
	Texture rankBtn;
	Texture texTitle;
	
	Texture texQuit;	
	Texture texYes;
	Texture texNo;
	
	Texture rankBG;
	
	public AudioClip buttonClick;
		
	public GameObject MenuAudio;
	
	[System.NonSerialized]
	public static bool isQuit=false;
	bool Setting=false;
	bool istexTryMe=true;
	
	public GUISkin mySkin;
	/// <summary>
	/// The screen size is read once, when the component is created, and every layout rectangle is a
	/// fraction of these two values.
	/// </summary>
	float SW=Screen.width;
	float SH=Screen.height;
	
	void Start ()
	{
		 
		// Any stored value other than "False", including no value at all, is rewritten as "True",
		// so the exact string tests elsewhere only ever see those two values.
		if(PlayerPrefs.GetString("MusicOn")=="False"){
			
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
			
			MenuAudio.SetActive(false);
			
		}else{
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
			MenuAudio.SetActive(true);
		}
		
		
		if(PlayerPrefs.GetString("SoundOn")=="False"){
			
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
			
		}else{
			
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
		}

		AudioListener.volume=1f;
		
		LoadMyResources();
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
			isQuit = !isQuit;	
		
		if (PlayerPrefs.GetString("MusicOn") == "True")
		{
			MenuAudio.gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			MenuAudio.gameObject.SetActive(false);
		}
	}
	
	void OnGUI()
	{
		GUI.skin = mySkin;	
		

		GUI.DrawTexture(new Rect(0,0,SW,SH),menuTex);
		
		
		if(isQuit){			
			// At 1280x720 the panel sits at (320, 216) and is 640 by about 303. The Yes button
			// sits at (332.8, 417.6) and is 180 by 93.6; its width comes from the screen height.
			GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.421f),texQuit);
			
			// Styles 0 to 5 of customStyles are used, so mySkin must define at least six custom
			// styles.
			if(GUI.Button(new Rect(SW*0.26f,SH*0.3f+SH*0.28f,SH*0.25f,SH*0.13f), texYes, mySkin.customStyles[0]))
			{
				Application.Quit();
			}
			if(GUI.Button(new Rect(SW*0.26f+SW*0.335f,SH*0.3f+SH*0.28f,SH*0.25f,SH*0.13f), texNo, mySkin.customStyles[0]))
			{
				isQuit=false;
			}
		}
		else if(!Setting)
		{
			if(GUI.Button(new Rect(SW*0.1f,SH*0.6f,SW*0.75f,SH*0.75f), startBtn, mySkin.customStyles[1]))
			{
				PlayButtonSound();
				StartCoroutine(Load());
				Application.LoadLevel("Terrain1");
			}
			if(GUI.Button(new Rect(SW*0.7f,SH*0.6f,SW*0.2f,SH*0.1f), rankBtn, mySkin.customStyles[2]))
			{
				PlayButtonSound();
				GUI.DrawTexture(new Rect(0,0,SW,SH),rankBG);
			}
			
			if(GUI.Button(new Rect(SW*0.7f,SH*0.5f,SW*0.2f,SH*0.1f), moreGames, mySkin.customStyles[3]))
			{
				PlayButtonSound();
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
			}
			
			if(PlayerPrefs.GetString("MusicOn")=="True")
			{
				if(GUI.Button(new Rect(SW*0.7f,SH*0.7f,SW*0.2f,SH*0.1f), soundOn, mySkin.customStyles[4]))
				{							
					MenuAudio.SetActive(false);
						
						PlayerPrefs.SetString("MusicOn","False");
						PlayerPrefs.Save();
				}
			}			
			else if(GUI.Button(new Rect(SW*0.7f,SH*0.7f,SW*0.2f,SH*0.1f), soundOff, mySkin.customStyles[5]))
			{				
				MenuAudio.SetActive(true);
					
					PlayerPrefs.SetString("MusicOn","True");
					PlayerPrefs.Save();
			}
		}
	}
	
	public void PlayButtonSound()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			// When SoundOn is "True", the click plays through a temporary source at this object's
			// position and also through this object's own AudioSource.
			AudioSource.PlayClipAtPoint(buttonClick, transform.position);
			audio.PlayOneShot(buttonClick);
		}
	}
	
	public void LoadMyResources()
	{
		menuTex = (Texture)Resources.Load("MenuBG", typeof(Texture));
		
		startBtn = (Texture)Resources.Load("Play_Btn", typeof(Texture)); 
		soundOn = (Texture)Resources.Load("Music_on_Btn", typeof(Texture));
		soundOff	= (Texture)Resources.Load("Music_off_Btn", typeof(Texture));
		moreGames	= (Texture)Resources.Load("More_Apps_Btn", typeof(Texture));
		rankBtn= (Texture)Resources.Load("", typeof(Texture));
		
		texTitle = (Texture)Resources.Load("texTitle",typeof(Texture));
		
		texQuit = (Texture)Resources.Load("texQuit", typeof(Texture));		
		texYes = (Texture)Resources.Load("", typeof(Texture));
		texNo = (Texture)Resources.Load("", typeof(Texture));
		
		rankBG = (Texture)Resources.Load("", typeof(Texture));
		
	}
	
	
	IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}
}
