using UnityEngine;

public class Destroy : MonoBehaviour {
	
	GameObject player;
	public GameObject Manager;
	
	// Use this for initialization
	void Start ()
	{
		player = Generator_v2.player;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Kept 200 units behind the player on z, so anything left behind gets swept.
		transform.position = new Vector3 (transform.position.x, transform.position.y, player.transform.position.z - 200);
	}
	
	void OnTriggerStay (Collider col)
	{	
		// Enemies are exempt; all else touching the volume is destroyed.
		if (col.gameObject.tag.Equals("Enemy") == false)
		{
		Destroy(col.gameObject);
		}
	}
}
