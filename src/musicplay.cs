/*
 * Plays this object's AudioSource when the "sound" preference is 1 and stops it otherwise;
 * music_off stops it only when that preference is 0.
 */
using UnityEngine;

public class musicplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		audio.Stop();
		music_on();
	}
	
	public void music_on()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
			audio.Play();
		else
			audio.Stop();
	}
	public void music_off()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
			audio.Stop();
	}
}
