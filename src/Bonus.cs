/*
 * When an object tagged PlayerObj enters its trigger, adds one to Score.score, spawns a flame and
 * a sound object, plays the sound and removes itself.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public GameObject sound;
    public GameObject Flame;
    private bool flagBonus = true;
    public GameObject BonusObj;

    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("PlayerObj") && flagBonus == true)
        {
            GetBonus();
        }
    }

    public void GetBonus()
    {       
        Score.score++;
        GameObject audio = Instantiate(sound, this.transform.position, this.transform.rotation) as GameObject;
        Instantiate(Flame, this.transform.position, this.transform.rotation);

        audio.GetComponent<AudioSource>().Play();
        // Destroy takes effect only at the end of the frame, so this flag stops a second trigger
        // in that frame from scoring again.
        flagBonus = false;          
        Destroy(audio, 1f);
        Destroy(this.gameObject);
    }
}
