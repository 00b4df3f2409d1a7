/*
 * Kills whatever falls into this trigger. A PlayerObj entering, unless BonusGameManager.UnDie is
 * set, vibrates the device and ragdolls the player. Bonus objects are destroyed. Enemies are
 * stopped and ragdolled.
 */
using UnityEngine;

public class FallScript : MonoBehaviour 
{
	GameObject asd;
	GameObject ui;
	
	GameObject player;
	
	UIGame UI;
	bool flagqwe;
	bool flagasd = true;
	public static bool flagDanger = false;
	// Use this for initialization
	void Start ()
	{
		flagDanger = false;
		player = Generator_v2.player;
		
		UI = player.GetComponent<Player>().ui;
		ui = GameObject.FindGameObjectWithTag("UI");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTriggerEnter (Collider col)
    {
		if (col.gameObject.tag.Equals ("PlayerObj") && !BonusGameManager.UnDie)
		{
			Handheld.Vibrate();
			player.GetComponent<Player>().PlayerRagdoll();
			flagasd = false;
		}

		if (col.gameObject.tag.Equals ("Bonus"))
		{
			Destroy (col.gameObject);
		}
		
		if (col.gameObject.tag.Equals ("Enemy"))
		{
			// EnemyRagdoll ignores further calls until that enemy respawns.
			col.gameObject.GetComponent<Enemy>().speed = 0;
			col.gameObject.GetComponent<Enemy>().EnemyRagdoll ();
		}
	}
	
	void Die ()
	{
		UI.Complete (false, 0);
	}
}
