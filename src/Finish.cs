/*
 * Finish-line trigger. When the player enters, the star count comes from whichever ManagerGame q
 * flag is 1: q1 gives 3, q2 gives 2, q3 gives 1, and q4 gives 0 and reports failure. The count is
 * shown through UIGame.Complete and saved under the current level in the Stars array. Enemies
 * inside the trigger have their Enemy script disabled.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
	UIGame ui;
	GameObject player;
	
	int stars;
	int[] StarsMass = new int[16];
	
	// Use this for initialization
	void Start () 
	{
		player = Generator_v2.player;
		ui = player.GetComponent<Player>().ui;
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals ("PlayerObj"))
		{
			if (ManagerGame.q1 == 1)
			{
				stars = 3;
				ui.Complete (true, stars);
			
			}
			if (ManagerGame.q2 == 1)
			{
				stars = 2;
				ui.Complete (true, stars);
			}
			if (ManagerGame.q3 == 1)
			{
				stars = 1;
				ui.Complete (true, stars);
			}
			if (ManagerGame.q4 == 1)
			{
				stars = 0;
				ui.Complete (false, stars);	
			}
			Debug.Log ("CurrentLevel:" + MApplication.CurrentLevel);
			// Levels run from 1 to 15; the stars saved for the other levels are read back first.
			DataBase.GetIntArray ("Stars").CopyTo (StarsMass, 0);
			// If no q flag is 1, stars keeps its previous value, which starts at 0.
			StarsMass [MApplication.CurrentLevel] = stars;
			DataBase.SetIntArray (StarsMass, "Stars");
			Debug.Log ("Checked! " + stars);
		}
	}
	void OnTriggerStay (Collider col)
	{
		if (col.gameObject.tag.Equals("Enemy"))
		{
			col.gameObject.GetComponent<Enemy>().enabled = false;
		}
	}
}
