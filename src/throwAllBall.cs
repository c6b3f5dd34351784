/*
 * Each frame while TimeController.gameRunning is true, a ray from the mouse finds the scene point
 * under the pointer. A press on a ball whose z is below maxLimitZ sets that ball's flag in
 * isBallTouch. Holding inside the checkLimit box drags the selected ball kinematically, and
 * outside the box every ball goes back to physics. A throw applies a force toward a point with the
 * pointer's x but fixed y and z, sets an upward velocity, then clears the ball's flag.
 */
using UnityEngine;

/// <summary>
/// Drag-and-flick control for four balls. A press on a ball selects it. While the button is held
/// inside the limit box the ball follows the pointer. Going above upperLimit, or releasing high
/// enough, throws it.
/// </summary>
public class throwAllBall : MonoBehaviour {
	private RaycastHit hit=new RaycastHit();
	private Ray ray;
	/// <summary>
	/// Scales the force vector that runs from this object's position to the aim point.
	/// </summary>
	public int power;
	public int speed;
	internal Vector3 position;
	internal Vector3 targetposition;
	
	public GameObject basketballObject1;
	public GameObject basketballObject2;
	public GameObject basketballObject3;
	public GameObject basketballObject4;
 
	/// <summary>
	/// Indexes 0 to 3 match basketballObject1 to basketballObject4; the array is allocated in
	/// Start.
	/// </summary>
	internal bool[] isBallTouch;
 
	/// <summary>
	/// These replace the aim point's y and z, so only the pointer's x steers a throw sideways.
	/// </summary>
	public int hitPointY=25;
	public int hitPointZ=25;
	
	internal int upperLimit=20;
	/// <summary>
	/// A ball at or beyond this z cannot be selected, so a ball that has travelled far after a
	/// throw is not grabbed again.
	/// </summary>
	internal int maxLimitZ=20;
	float timer;
	
	internal int minLimitX=-13 ,minLimitY=6,maxLimitX=13,maxLimitY=80  ;
	// Use this for initialization
	void Start () {
	
		isBallTouch= new bool[4];
	}
	
	// Update is called once per frame
	void Update () {
		if(TimeController.gameRunning)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray.origin,ray.direction,out hit))
			{
				if(Input.GetButtonDown("Fire1"))
				{
					// Balls are matched by collider name, so the four ball objects need distinct
					// names; the else-if chain sets at most one flag per press.
					if(hit.collider.name == this.basketballObject1.name && basketballObject1.transform.position.z <  maxLimitZ)
						isBallTouch[0]=true;
					else if(hit.collider.name == this.basketballObject2.name && basketballObject2.transform.position.z <  maxLimitZ)
						isBallTouch[1]=true;
					else if(hit.collider.name == this.basketballObject3.name && basketballObject3.transform.position.z <  maxLimitZ)
						isBallTouch[2]=true;
					else if(hit.collider.name == this.basketballObject4.name && basketballObject4.transform.position.z <  maxLimitZ)
						isBallTouch[3]=true;
				}
			
				// Leaving the box while holding returns every ball to physics each frame, though
				// the selection flag stays set.
				if(Input.GetButton("Fire1") && checkLimit(hit.point))
				{
					// Only the lowest-indexed selected ball is handled in a frame.
					if(isBallTouch[0])
						if(hit.point.y > upperLimit)
						{
							Vector3 point = hit.point;
							point.y=hitPointY;
							point.z=hitPointZ;
							hit.point = point;
							basketballObject1.rigidbody.isKinematic=false;
							// Example: aim point (5, 25, 25), this object at the origin and power
							// 10 give a force of (50, 250, 250). The next line replaces the
							// velocity with (0, speed, 0), and the force is added at the next
							// physics step.
							basketballObject1.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject1.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[0]=false;
						}else
						{
							// Below upperLimit the ball is kinematic and placed at the pointer's x
							// and y, keeping its own z.
							Vector3 ballPosition = basketballObject1.transform.position;
							ballPosition.y=hit.point.y;
							ballPosition.x=hit.point.x;
							basketballObject1.transform.position = ballPosition;
							
							// The ball is kinematic so gravity and collisions do not pull it away
							// from the pointer while it is held.
							basketballObject1.rigidbody.isKinematic=true;
						}
					else if(isBallTouch[1])
						if(hit.point.y > upperLimit)
						{
							Vector3 point = hit.point;
							point.y=hitPointY;
							point.z=hitPointZ;
							hit.point = point;
							basketballObject2.rigidbody.isKinematic=false;
							basketballObject2.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject2.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[1]=false;
						}else
						{
							Vector3 ballPosition = basketballObject2.transform.position;
							ballPosition.y=hit.point.y;
							ballPosition.x=hit.point.x;
							basketballObject2.transform.position = ballPosition;
							basketballObject2.rigidbody.isKinematic=true;
						}
					else if(isBallTouch[2])
						if(hit.point.y > upperLimit)
						{
							Vector3 point = hit.point;
							point.y=hitPointY;
							point.z=hitPointZ;
							hit.point = point;
							basketballObject3.rigidbody.isKinematic=false;
							basketballObject3.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject3.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[2]=false;
						}else
						{
							Vector3 ballPosition = basketballObject3.transform.position;
							ballPosition.y=hit.point.y;
							ballPosition.x=hit.point.x;
							basketballObject3.transform.position = ballPosition;
							basketballObject3.rigidbody.isKinematic=true;
						}
					else if(isBallTouch[3])
						if(hit.point.y > upperLimit)
						{
							Vector3 point = hit.point;
							point.y=hitPointY;
							point.z=hitPointZ;
							hit.point = point;
							basketballObject4.rigidbody.isKinematic=false;
							basketballObject4.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject4.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[3]=false;
						}else
						{
							Vector3 ballPosition = basketballObject4.transform.position;
							ballPosition.y=hit.point.y;
							ballPosition.x=hit.point.x;
							basketballObject4.transform.position = ballPosition;
							basketballObject4.rigidbody.isKinematic=true;
						}
				}else setKinematicFalse();
				
				if(Input.GetButtonUp("Fire1"))
				{
					// Runs first so that the ball about to be thrown is no longer kinematic when
					// the force is applied.
					setKinematicFalse();
					// Throws only when the release is high enough for its depth: y above 3.8 when
					// z is beyond 30, or y above 7.8 when z is below 20; between z 20 and 30
					// nothing is thrown. Example: a release at (2, 9, 10) throws, while one at (2,
					// 5, 10) only clears the flags and the ball falls.
					if(( hit.point.y > 3.8f && hit.point.z > 30) || ( hit.point.y > 7.8f && hit.point.z < 20))
					{
						Vector3 point = hit.point;
						point.y=hitPointY;
						point.z=hitPointZ;
						hit.point = point;
					
						if(isBallTouch[0])
						{
							basketballObject1.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject1.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[0]=false;
						}else if(isBallTouch[1])
						{
							basketballObject2.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject2.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[1]=false;
						}else if(isBallTouch[2])
						{
							basketballObject3.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject3.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[2]=false;
						}else if(isBallTouch[3])
						{
							basketballObject4.rigidbody.AddForce((hit.point - transform.position)*power);
							basketballObject4.rigidbody.velocity = Vector3.up*speed;
							isBallTouch[3]=false;
						}
					}else
					{
						isBallTouch[0]=false;
						isBallTouch[1]=false;
						isBallTouch[2]=false;
						isBallTouch[3]=false;
					}
				}
			}else if(Input.GetButtonUp("Fire1"))
			{
				// A release over no collider still drops the selected ball.
				setKinematicFalse();
				isBallTouch= new bool[4];
			}
		
		}
    
	}
 	
	/// <summary>
	/// Z is ignored. Example: (13, 10, 0) fails, because x must be strictly below 13.
	/// </summary>
	public bool checkLimit(Vector3 cursorPosition){
 	
		return (
 	
		(cursorPosition.x > minLimitX) &&
		(cursorPosition.x < maxLimitX) && 	
 	
		(cursorPosition.y > minLimitY) &&
		(cursorPosition.y < maxLimitY) 	
 	
		);
	 
	}
 
	public void setKinematicFalse(){
		basketballObject1.rigidbody.isKinematic=false;
		basketballObject2.rigidbody.isKinematic=false;
		basketballObject3.rigidbody.isKinematic=false;
		basketballObject4.rigidbody.isKinematic=false;
	}
}
