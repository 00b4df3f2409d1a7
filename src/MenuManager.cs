using UnityEngine;

public class MenuManager : MonoBehaviour
{

	public GameObject camera; 
	private bool flagShop;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (flagShop == true){
			camera.transform.position = Vector3.Lerp(transform.position, new Vector3(-1023.1f, -61f, -469f), Time.deltaTime);
		}
		
	}

	/// <summary>
	/// Sets the flag that makes Update move the camera; nothing here clears it.
	/// </summary>
	void ToShop(){
		flagShop = true;
	}
}
