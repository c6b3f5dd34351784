/*
 * Sets the static islaunch_ball flag when a press starts over the collider named Basketball_2 and
 * clears it on a release over it; throwball reads and clears the same flag.
 */
using UnityEngine;

public class touchonfootball : MonoBehaviour {
	[System.NonSerialized]
	public static bool islaunch_ball;
    
	// Use this for initialization
	void Start () {
		islaunch_ball = false; 
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);		 
		RaycastHit hit=new RaycastHit();
		// The return value is ignored; hit.collider stays null when nothing is hit, which the null
		// checks below rely on.
		Physics.Raycast(ray.origin,ray.direction,out hit);
		if(Input.GetButtonDown("Fire1") && hit.collider != null && hit.collider.name == "Basketball_2")
			islaunch_ball = true;
		
		if(Input.GetButtonUp("Fire1") && hit.collider != null && hit.collider.name == "Basketball_2")
			islaunch_ball = false;
	}
}
