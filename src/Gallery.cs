/*
 * Swipes a strip of three level pictures sideways. While a press that began on one of the
 * GUITextures is held, the object follows the pointer; on release it snaps to a whole x unit and
 * the static currentLevel moves within 1 to 3. A touch must be present for any of this to run, but
 * press, hold and release are read from the Fire1 button and the pointer position, so each touch
 * in the loop repeats the same checks.
 */
using UnityEngine;

public class Gallery : MonoBehaviour {
	/// <summary>
	/// Static, and reset to 1 in Awake, so the count starts at the first level each time the object
	/// loads.
	/// </summary>
	public static int currentLevel=1;	
	/// <summary>
	/// Pointer x where the press began; drags and swipes are measured from it with a 10-pixel dead
	/// zone.
	/// </summary>
	internal	float 	MouseIniPos;
	public	GUITexture[] level_tex2d;
   public void Awake()
   {
      currentLevel = 1;
   }
				
   public void Update () 
   {
	if(Input.touchCount>0)
	{
		foreach (Touch touch in Input.touches)
		{
		
			if (Input.GetButtonDown("Fire1"))
			{
				if(level_tex2d[0].HitTest(touch.position)
				   || level_tex2d[1].HitTest(touch.position)
				   || level_tex2d[2].HitTest(touch.position))
				{
						MouseIniPos = Input.mousePosition.x;
						continue;
				}
			}
			
			if (Input.GetButton("Fire1"))
			{
				if(level_tex2d[0].HitTest(touch.position)
				   || level_tex2d[1].HitTest(touch.position)
				   || level_tex2d[2].HitTest(touch.position))
				{
					
					if((Input.mousePosition.x>0)
					   && (Input.mousePosition.x<Screen.width))
					{
						if((Input.mousePosition.x) < (MouseIniPos-10))
						{
							// The offset is divided by 40 and by the screen width, then applied on
							// every frame the button is held. On an 800-pixel screen, a pointer
							// 200 pixels left of the start moves the strip 0.00625 units per
							// frame.
							float curX =((transform.position.x) - ((MouseIniPos - Input.mousePosition.x)/40)/Screen.width);
							Vector3 curPos = transform.position;
							curPos.x = curX;
							transform.position = curPos;
						}
						else if((Input.mousePosition.x) > (MouseIniPos+10))
						{
							float curX =((transform.position.x) + ((Input.mousePosition.x - MouseIniPos)/40)/Screen.width);
							Vector3 curPos = transform.position;
							curPos.x = curX;
							transform.position = curPos;
						}
					}
					continue;
				}
			}
			
			if (Input.GetButtonUp("Fire1"))
			{
			        if(level_tex2d[0].HitTest(touch.position)
				   || level_tex2d[1].HitTest(touch.position)
				   || level_tex2d[2].HitTest(touch.position))
				{
				if(Input.mousePosition.x <(MouseIniPos-10))
				{
					// A left swipe goes to the next level while below 3; at level 3 the strip is
					// snapped back the other way instead.
					if(currentLevel < 3)
					{
						CompleteRight();
						currentLevel++;
					}else CompleteLeft();
					Debug.Log("CompleteRight");
				}
				else if(Input.mousePosition.x >(MouseIniPos+10))
				{
					if(currentLevel > 1)
					{
						CompleteLeft();
						currentLevel--;
					}else CompleteRight();
					Debug.Log("CompleteLeft");
				}
				Debug.Log("currentLevel"+currentLevel);
				}
			}
		}
	}
   }
				    
   /// <summary>
   /// Steps x up by 0.01 until it reaches the next whole number, then sets it there: an x of -1.3
   /// ends at -1, and an x that is already whole stays where it is.
   /// </summary>
   public void CompleteLeft()
   {
				        float x = transform.position.x;
				        
				        Debug.Log("CompleteLeft x "+x);
			                Debug.Log("CompleteLeft"+ Mathf.CeilToInt(transform.position.x));
				            
				        for(x = transform.position.x;
				            x < Mathf.CeilToInt(transform.position.x);
				            x+=0.01f)
				        {
				                Vector3 pos = transform.position;
				                pos.x = x;
				                transform.position = pos;
				                Debug.Log("L: "+x);    
				        }
				        // The loop stops short of the whole unit, so the strip is set on it.
				        transform.position = new Vector3(Mathf.CeilToInt(transform.position.x), transform.position.y, transform.position.z);
   }
   
   /// <summary>
   /// Mirror of CompleteLeft that rounds down: an x of -0.4 ends at -1.
   /// </summary>
   public void CompleteRight()
   {
				        float x = transform.position.x;
				        
				        Debug.Log("CompleteRight x "+x);
				        Debug.Log("CompleteRight"+ Mathf.FloorToInt(transform.position.x));
				        
				        for(x = transform.position.x;
				            x > Mathf.FloorToInt(transform.position.x);
				            x-=0.01f)
				        {
				                Vector3 pos = transform.position;
				                pos.x = x;
				                transform.position = pos;
				                Debug.Log("R :"+x);  
				        }
				        // The loop stops short of the whole unit, so the strip is set on it.
				        transform.position = new Vector3(Mathf.FloorToInt(transform.position.x), transform.position.y, transform.position.z);
   }
}
