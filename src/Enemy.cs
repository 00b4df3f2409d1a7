/*
 * Moves an enemy runner forward along z and keeps it turned toward a lane read from a raycast.
 * Each FixedUpdate hides the mesh when the enemy is more than 20 units behind the player. It eases
 * the turn rate and speed toward their resting values and steps the enemy forward unless the
 * player is dead or the game is paused. It then turns the enemy toward `45 * way` degrees about z.
 * EnemyRagdoll swaps the enemy for a ragdoll and stops it; two seconds later EnemyRes brings it
 * back 50 units further back, with its colliders off for 3.2 seconds until ColAct.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
	public float speed;
	
	public GameObject enemy;
	public GameObject EnemyRag;
	public GameObject EnemyBord;
	public GameObject EnemyBordRag;
	
	float time = -1;
	float EnemyControl = 6;
	
	public GameObject MidCheck;
	bool flagLeftDang;
	bool flagRightDang;
	
	public GameObject MidCheck2;
	
	float currentPosition;
	int way;
	int way2;
	
	GameObject Rag;
	GameObject BRag;
	GameObject player;
	
	bool flagEnemyRag = true;
	public bool flagEnemyRun = true;
	
	public GameObject collider;
	
	public GameObject Mesh;
	
	bool flagRagSpawned;
	
	int SpeedControl;
	
	/// <summary>
	/// Static, so one pause flag is shared by every enemy and kept across scene loads.
	/// </summary>
	public static bool flagPause = false;
	public static List<int> EnemyWay = new List<int>();
	
	int act;
	
	float speed2;
	float speed3;
	
	// Use this for initialization
	void Start ()
	{
		player = Generator_v2.player;
		// With Diff 2, speed2 is 0.5 and speed3 is 1.0; speed3 equals the `1.5f - speed2` step
		// passed to Move.
		speed2 = BarBorder.Diff / 4;
		speed3 = 1.5f - speed2;
		// Clears a pause that a previous scene may have left set in the static flag.
		flagPause = false;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if (transform.position.z < player.transform.position.z - 20)
		{
			Mesh.GetComponent<SkinnedMeshRenderer>().enabled = false;
		}
		else 
		{
			Mesh.GetComponent<SkinnedMeshRenderer>().enabled = true;
		}
		
		// Each step closes a deltaTime fraction of the gap, so the 12 set by WayCheck decays back
		// toward 6.
		EnemyControl = Mathf.Lerp (EnemyControl, 6, Time.deltaTime);
		speed = Mathf.Lerp (speed, speed3, Time.deltaTime);
		if (Player.flagDie == false && flagPause == false)
	    {
		if(flagEnemyRun)
		{Move(1.5f - speed2);}}
		
		RaycastHit hit;
		Vector3 p1 = MidCheck.transform.position;
		Vector3 p2 = MidCheck2.transform.position;
		
		// Only a hit tagged Bar changes the lane; otherwise way keeps its last value.
		if (Physics.Raycast (p1, (p2 - p1),out hit, 2000f) && ((hit.collider.tag.Equals("Bar"))))
		{
			way = hit.collider.GetComponent<BarBorder>().way;
			// The integer overload returns 0 to 9, so about one step in ten picks a random lane
			// from ListIntPrev.
			if (Random.Range (0, 10) == 1)
			{
				way = hit.collider.GetComponent<BarBorder>().ListIntPrev[Random.Range (0, hit.collider.GetComponent<BarBorder>().ListIntPrev.Count)];
			}
		}
		
		// Each lane is 45 degrees about z, so way 2 gives 90.
		Quaternion rotation = Quaternion.Euler (0, 0, (45 * way));
		
		if (flagEnemyRun)
		{
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * EnemyControl);
		}			
		way2 = way;
	}
	
	void Move (float speed)
	{
		if (Player.flagDie == false && flagPause == false)
		{
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + speed);
		}
	}
	/// <summary>
	/// Snaps the rotation at once and doubles the turn rate, so the following slerps turn faster.
	/// </summary>
	public void WayCheck()
	{
		RaycastHit hit;
		Vector3 p1 = MidCheck.transform.position;
		Vector3 p2 = MidCheck2.transform.position;
		
		if (Physics.Raycast (p1, (p2 - p1),out hit, 2000f) && ((hit.collider.tag.Equals("Bar"))))
		{
			
			EnemyControl = 12;
			way = hit.collider.GetComponent<BarBorder>().way;
			transform.localEulerAngles = new Vector3 (0, 0, way * 45);
			
		}
	}
	
	public void EnemyRagdoll ()
	{
		
		// flagEnemyRag stays false until EnemyRes, so repeated calls during the two seconds do
		// nothing.
		if (flagEnemyRag)
		{
			enemy.SetActive(false);
			// A ragdoll is only spawned near the player; flagRagSpawned records it so EnemyRes
			// removes only one that exists.
			if (transform.position.z > player.transform.position.z - 20)
			{
				Rag = Instantiate (EnemyRag, enemy.transform.position, enemy.transform.rotation) as GameObject;
				CopyTransformsRecurse(enemy.transform, Rag);
				flagRagSpawned = true;
			}
			flagEnemyRun = false;
			Invoke ("EnemyRes",2f);
			flagEnemyRag = false;
		}
	}
	
	/// <summary>
	/// Matches bones by child name under src, so children with no match keep the prefab pose; any
	/// rigidbody gets a forward velocity of 10.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst)
	{
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		if(dst.rigidbody) dst.rigidbody.velocity = new Vector3 (0, 0, 1) * 10;

	        foreach(Transform child in dst.transform) {
		  
			var curSrc = src.Find(child.name);
			
			if(curSrc) {
				CopyTransformsRecurse(curSrc, child.gameObject);
			}
		}

	}
	
	public void EnemyRes()
	{
		enemy.SetActive(true);
		if (flagRagSpawned)
		{
		Destroy(Rag);
		flagRagSpawned = false;
		}
		// x and y are reset to 0 on respawn.
		transform.position = new Vector3 (0, 0, transform.position.z - 50);
		flagEnemyRun = true;
		flagEnemyRag = true;
		
		// Colliders stay off for 3.2 seconds, so the enemy cannot be hit again right after
		// respawning.
		collider.SetActive(false);
		gameObject.GetComponent<CapsuleCollider>().enabled = false; 
		Invoke ("ColAct", 3.2f);

	}
	
	void ColAct ()
	{
		gameObject.GetComponent<CapsuleCollider>().enabled = true; 
		collider.SetActive(true);
	}
}
