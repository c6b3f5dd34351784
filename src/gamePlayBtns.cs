/*
 * A button driven by touch or mouse that shows its selected image while pressed and runs its
 * action on a touch released over it, or on a mouse release while ActiveWindow is off. The one
 * handled action, replay, switches ActiveWindow on at the pause menu.
 */
using UnityEngine;

public class gamePlayBtns : MonoBehaviour {
	public 	string				btn_type;			//store perform action for btn

	public 	GUITexture 			BtnGuiTexture;		//Texture to Btn
	public 	Texture2D 			normalBtnImage;		//Input Normal Image
	public 	Texture2D			SelecterBtnImage;	//Input Selected Image
	public 	GameObject			ActiveWindow;		//window to active
	
	// Sounds
	public AudioClip 			BtnSound;
	
 

		public void btn_sound(){
			if( PlayerPrefs.GetInt("sound")==1)
			audio.PlayOneShot(BtnSound);
		}
		
   public void Update () {

	if(Input.touchCount>0)
	{
		foreach (Touch touch in Input.touches)
		{
			
			if (touch.phase == TouchPhase.Began)
			{
				if(BtnGuiTexture.HitTest(touch.position))
				{
						BtnGuiTexture.texture = SelecterBtnImage;
				// The click sound plays only while the window is off, so taps behind an open menu
				// are silent.
				if(!ActiveWindow.active)
				btn_sound();
				}	
			}
			
			if (touch.phase == TouchPhase.Ended)
			{
					if(BtnGuiTexture.HitTest(touch.position))
				{
						action_perform_on_btns();
				}
				// The normal image comes back at every touch end, whether or not the touch is over
				// the button.
				BtnGuiTexture.texture = normalBtnImage;
			}
		}
	}
   	

   }
   
   public void OnMouseEnter(){
	if(!ActiveWindow.active)
	BtnGuiTexture.texture = SelecterBtnImage;
   }
   
   public void OnMouseExit(){
	BtnGuiTexture.texture = normalBtnImage;
   }
   
   public void OnMouseUp()
   {
	if(!ActiveWindow.active)
	   action_perform_on_btns();
   }
   
   
   public void action_perform_on_btns(){
   		if(btn_type == "replay")
   		{
		  		ActiveWindow.active = true;
		      	GUI_GamePlay.whichShowMenu = 1;
		}	
   }
}
