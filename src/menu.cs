/*
 * Full-screen quit overlay, shown as soon as the scene loads because quit starts true; Yes quits
 * the application, and No or Escape hides it and loads the "mainmenu" scene.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	public bool quit=true;
	public Texture2D quitBG;
	public GUIStyle yesBtn;
	public GUIStyle noBtn;
	// Use this for initialization
	void Start ()
	{
		quit=true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame the key is held, so the load is requested on each of those
		// frames.
		if(Input.GetKey(KeyCode.Escape)){
		quit=false;
		
		Application.LoadLevel("mainmenu");
	}
	}
	void OnGUI()
	{
		if(quit==true){
		GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height),quitBG);
		if(GUI.Button(new Rect(Screen.width * 0.1f, Screen.height/2 , Screen.width*0.2f, Screen.height*0.1f),"",yesBtn))
		{
			Application.Quit();
		}
		if(GUI.Button(new Rect(Screen.width * 0.7f , Screen.height/2 , Screen.width*0.2f, Screen.height*0.1f),"",noBtn))
		{
			quit=false;
			Application.LoadLevel("mainmenu");
		}
		}
	}
}
