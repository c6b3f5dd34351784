/*
 * Plays the collision clip when the body strikes an object tagged Room at more than 8 units per
 * second while moving toward positive z, and logs its speed every frame.
 */
using UnityEngine;

public class RoomColider : MonoBehaviour {
	public AudioClip collsionsound;

	public void Start () {
	}


	public void Update()
	{
	    Debug.Log("ball speed  = " + rigidbody.velocity.magnitude + "     Z  =  " + rigidbody.velocity.z);
	}
	
	public void OnCollisionEnter(Collision other)
	{
	    if (other.gameObject.tag == "Room")
	    {
	        if (rigidbody.velocity.magnitude > 8)
	        {
	            if (rigidbody.velocity.z > 0)
	            {
	audio.PlayOneShot(collsionsound);
	                
	            }
	        }
	    }
	}
	
}
