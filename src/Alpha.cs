using UnityEngine;
using UnityEngine.UI;

public class Alpha : MonoBehaviour {
	private GameObject player;
	private float al = 255f;
	// Use this for initialization
	void Start () {
	
		al = 255;
		player = Generator_v2.player;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Fades one step per frame, about 236 frames in all, then snaps fully clear below 20.
		if (al < 20f) {
		
			GetComponent<Image> ().color = new Color (255f, 255f, 255f, 0f);
			
		} else {
		
			GetComponent<Image> ().color = new Color (255f, 255f, 255f, al / 255f);
			al = al - 1f;

		}

	}

	public void Die(){
	
	}

}
