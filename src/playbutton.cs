/*
 * Level-select buttons: Play stores Gallery.currentLevel as "level" and loads GamePlay, while next
 * and prv step the level within 1 to 3 and slide curntgameobject one unit along x to match. The
 * action fires as soon as a touch begins on the button, not when it is released.
 */
using UnityEngine;

public enum stageBtn { Play, next, prv }

public class playbutton : MonoBehaviour {
	
	public stageBtn BtnType = stageBtn.Play;
	public GUITexture level_guitexture;
	public Texture2D[] level_tex2d;
	public AudioClip click_BtnSound;
	public GameObject gameobject;
	public GameObject curntgameobject;

	void Start () {
		// Every playbutton instance resets the shared level to 1 when it starts.
		Gallery.currentLevel = 1;
	}
	
	public void btn_sound()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
			audio.PlayOneShot(click_BtnSound);
		Debug.Log("PlayerPrefs.GetInt(Speaker)   = " + PlayerPrefs.GetInt("Speaker"));
	}
	
	void Update () 
	{
		if(Input.touchCount>0)
		{
			foreach(Touch touch in Input.touches) 
			{
  				 if (touch.phase == TouchPhase.Began ) 
				 {
					if(level_guitexture.HitTest(touch.position))
					{
					btn_sound();	
					onActionUp();
					level_guitexture.texture = level_tex2d[1];
					}
					
				 }
				 if ( touch.phase == TouchPhase.Ended)
				 {
					level_guitexture.texture = level_tex2d[0];
				 }
			}
		}
		
	}
	public void onActionUp() {
			
		switch(BtnType) {
			case stageBtn. Play :					
				PlayerPrefs.SetInt("level", Gallery.currentLevel);	
				Application.LoadLevel("GamePlay");
				break;
			case stageBtn. next :			
				// Example: at level 1, next moves the object from x 0 to x -1 and sets level 2; at
				// level 3, next does nothing.
				if(Gallery.currentLevel < 3)	
				{
					Vector3 objectPosition = curntgameobject.transform.position;
					objectPosition.x -= 1;
					curntgameobject.transform.position = objectPosition;
					Gallery.currentLevel++;
				}
				break;
			case stageBtn. prv :		
				if(Gallery.currentLevel>1)
				{
					Vector3 objectPosition = curntgameobject.transform.position;
					objectPosition.x += 1;
					curntgameobject.transform.position = objectPosition;
					Gallery.currentLevel--;
				}
				break;
				
				
				
		}
	}
	
}
