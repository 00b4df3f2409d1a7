using UnityEngine;

public class GameMusic : MonoBehaviour 
{
	/// <summary>
	/// Static flag outlives scene reloads, so music starts only once.
	/// </summary>
	public static bool flagasd = true;
	// Use this for initialization
	void Start () 
	{
		if (flagasd)
		{
		GetComponent<AudioSource>().Play();
		flagasd = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
