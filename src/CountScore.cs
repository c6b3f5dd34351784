using UnityEngine;
[System.Serializable]
public class CountScore : MonoBehaviour
{
    public GameObject simpleNet;
    public GameObject expalndNet;
    public AudioClip scoreSound;
    public AudioClip comboSound;
    public virtual void Start()
    {
    }
    
    public virtual void Score_sound()
    {
        // Sound plays only when the "sound" setting is 1; a missing key reads as 0, so it stays
        // silent.
        if(PlayerPrefs.GetInt("sound") == 1)
            GetComponent<AudioSource>().PlayOneShot(scoreSound);
    }
    
    public virtual void Combo_sound()
    {
        if(PlayerPrefs.GetInt("sound") == 1)
            GetComponent<AudioSource>().PlayOneShot(comboSound);
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnTriggerEnter(Collider hit)
    {
        if(hit.gameObject.tag == "basketball_1")
        {
            expalndNet.active = true;
            simpleNet.active = false;
        }
    }
    
    /// <summary>
    /// Repeats the enter swap every frame the ball is inside, keeping the expanded net shown.
    /// </summary>
    public virtual void OnTriggerStay(Collider hit)
    {
        if(hit.gameObject.tag == "basketball_1")
        {
            expalndNet.active = true;
            simpleNet.active = false;
        }
    }
    
    /// <summary>
    /// Points are added on exit, and only for a ball that leaves moving down, through the net; one
    /// that backs out upward scores nothing. The base 3 is added before the combo check.
    /// </summary>
    public virtual void OnTriggerExit(Collider hit)
    {
        if(hit.gameObject.tag == "basketball_1")
        {
            expalndNet.active = false;
            simpleNet.active = true;
            if(hit.rigidbody.velocity.y >= 0)return;
            TimeController.curScore += 3;
            
            // A combo adds 2 on top of the 3, so a combo basket totals 5.
            if(TimeController.isCombo())
            {
                GameObject.Find("comboText").animation.Play("combo");
                Combo_sound();
                TimeController.curScore += 2;
            }
            Score_sound();
        }
    }
}
