using UnityEngine;

public class FootballTrigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Runs when a collider enters this trigger. The handler takes no action.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
	}
}
