/*
 * A projectile that moves 10 units per fixed step along z and is destroyed after 2 seconds. On
 * touching an enemy it adds 50 to the score and shows a +50 label under Panel. It also spawns an
 * explosion and destroys both objects.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
	GameObject Plus;
	
	public GameObject Exp;
	public GameObject Plus50;
	
	GameObject ui;
	GameObject Panel;
	
	void Start()
	{
		ui = GameObject.FindGameObjectWithTag ("UI");
		Panel = GameObject.FindGameObjectWithTag("Panel");
		
		Destroy (gameObject, 2);
	}
	
	void FixedUpdate()
	{
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 10);
	}

	void OnTriggerStay (Collider col)
	{
		if (col.gameObject.tag.Equals ("Enemy"))
		{

			Plus = Instantiate (Plus50, new Vector3 (500, -31.4f, 0), Quaternion.identity) as GameObject;
			Plus.transform.parent = Panel.transform;
			Score.score += 50;
			
			Instantiate (Exp, transform.position, transform.rotation);
			Destroy (col.gameObject);
			Destroy (gameObject);
		}
	}
}
