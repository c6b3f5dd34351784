/*
 * Throws basketballObject when the button is released over any collider while
 * touchonfootball.islaunch_ball is set, aiming at the pointer's x with a fixed y of 28.1 and z of
 * 38.9.
 */
using UnityEngine;
public class throwball : MonoBehaviour {
	private RaycastHit hit=new RaycastHit();
		private Ray ray;
	public int power;
	public int speed;
	public Vector3 position;
	public Vector3 targetposition;
	public GameObject basketballObject;
	float timer;
	// Use this for initialization
	void Start () {
	
	}
	void Update () {	
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);		 
		if(Physics.Raycast(ray.origin,ray.direction,out hit))
		{
			if(touchonfootball.islaunch_ball && Input.GetButtonUp("Fire1"))
			{
				Debug.Log(hit.point);
				Vector3 point = hit.point;
				point.y=28.1f;
				point.z=38.9f;
				hit.point = point;
				basketballObject.rigidbody.AddForce((hit.point - transform.position)*power);
				basketballObject.rigidbody.velocity = Vector3.up*speed;
				// touchonfootball also clears this flag on a release over Basketball_2, so whether
				// a throw happens on that frame depends on which Update runs first.
				touchonfootball.islaunch_ball = false;
				
				
			}
		}
	}
}
