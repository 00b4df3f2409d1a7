using UnityEngine;

public class GameMusic : MonoBehaviour 
{
	/// <summary>
	/// Static flag outlives scene reloads, so music starts only once.
	/// </summary>
	public static bool flagFirstPlay = true;
	// Use this for initialization
	void Start () 
	{
		if (flagFirstPlay)
		{
		GetComponent<AudioSource>().Play();
		flagFirstPlay = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
