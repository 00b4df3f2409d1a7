/*
 * Each frame this ranks the racers by their z position and writes a four-row leaderboard. For each
 * racer it counts how many others have a smaller z, and that count picks the row. The racer's
 * label goes into element 1 of that row's Text array, and every element gets the racer's colour.
 * After all racers are placed, the rounded z of each place goes into element 2. The static q1 to
 * q4 expose which Players index holds each place. A row that no racer lands on in a frame keeps
 * its earlier text and value.
 */
using UnityEngine.UI;
using UnityEngine;

public class ManagerGame : MonoBehaviour
{

	/// <summary>
	/// The Players index fixes the label: 0 is BLU, 1 is YOU, 2 is YEL and 3 is GRE. The switches
	/// cover only indices 0 to 3 and behind counts 0 to 3, so only four racers are ranked.
	/// </summary>
	public GameObject[] Players;
	/// <summary>
	/// Each row array needs at least three elements: element 1 shows the label and element 2 shows
	/// the distance.
	/// </summary>
	public Text[] OnePlace;
	public Text[] SecondPlace;
	public Text[] ThirdPlace;
	public Text[] FourthPlace;
	/// <summary>
	/// These hold the z of the racer in first to fourth place; Update rounds them before they are
	/// shown.
	/// </summary>
	private float p1, p2, p3;
	public float p4;
	private int BehindCount;
	/// <summary>
	/// Being static, these can be read without a ManagerGame reference. Each frame they are
	/// overwritten with the Players index now in each place.
	/// </summary>
	public static int q1, q2, q3, q4;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Players.Length; i++)
		{
			// BehindCount ends as the number of racers strictly behind this one, so 3 means first and
			// 0 fourth. Equal z counts for neither, so tied racers share a place.
			for (int j = 0; j < Players.Length; j++) {
                if (Players[i].transform.position.z > Players[j].transform.position.z){
					BehindCount++;
				}
			}
			// The count maps to a row: 3 to OnePlace, 2 to SecondPlace, 1 to ThirdPlace and 0 to
			// FourthPlace. For example, with z values 10, 40, 25 and 5, racer 1 beats three
			// others, so it goes to OnePlace as YOU.
			switch (BehindCount){
				case 0:
					p4 = Players[i].transform.position.z;
					q4 = i;
						switch (i){
							case 0:
								FourthPlace[1].text = "BLU";
								for (int j = 0; j < OnePlace.Length; j++){
									FourthPlace[j].color = new Color32(0, 111, 255, 255);
								}
								break;
							case 1:
								FourthPlace[1].text = "YOU";
								for (int j = 0; j < OnePlace.Length; j++){
									FourthPlace[j].color = new Color(255, 0, 0);
								}
								break;
							case 2:
								FourthPlace[1].text = "YEL";
								for (int j = 0; j < OnePlace.Length; j++){
									FourthPlace[j].color = new Color(255, 255, 0);
								}
								break;
							case 3:
								FourthPlace[1].text = "GRE";
								for (int j = 0; j < OnePlace.Length; j++){
									FourthPlace[j].color = new Color(0, 255, 0);
								}
								break;
						}
					break;
				case 1:
					p3 = Players[i].transform.position.z;
					q3 = i;
					switch (i){
							case 0:
								ThirdPlace[1].text = "BLU";
								for (int j = 0; j < OnePlace.Length; j++){
									ThirdPlace[j].color = new Color32(0, 111, 255, 255);
								}
								break;
							case 1:
								ThirdPlace[1].text = "YOU";
								for (int j = 0; j < OnePlace.Length; j++){
									ThirdPlace[j].color = new Color(255, 0, 0);
								}
								break;
							case 2:
								ThirdPlace[1].text = "YEL";
								for (int j = 0; j < OnePlace.Length; j++){
									ThirdPlace[j].color = new Color(255, 255, 0);
								}
								break;
							case 3:
								ThirdPlace[1].text = "GRE";
								for (int j = 0; j < OnePlace.Length; j++){
									ThirdPlace[j].color = new Color(0, 255, 0);
								}
								break;
						}
					break;
				case 2:
					p2 = Players[i].transform.position.z;
					q2 = i;
					switch (i){
							case 0:
								SecondPlace[1].text = "BLU";
								for (int j = 0; j < OnePlace.Length; j++){
									SecondPlace[j].color = new Color32(0, 111, 255, 255);
								}
								break;
							case 1:
								SecondPlace[1].text = "YOU";
								for (int j = 0; j < OnePlace.Length; j++){
									SecondPlace[j].color = new Color(255, 0, 0);
								}
								break;
							case 2:
								SecondPlace[1].text = "YEL";
								for (int j = 0; j < OnePlace.Length; j++){
									SecondPlace[j].color = new Color(255, 255, 0);
								}
								break;
							case 3:
								SecondPlace[1].text = "GRE";
								for (int j = 0; j < OnePlace.Length; j++){
									SecondPlace[j].color = new Color(0, 255, 0);
								}
								break;
						}
					break;
				case 3:
					p1 = Players[i].transform.position.z;
					q1 = i;
					switch (i){
							case 0:
								OnePlace[1].text = "BLU";
								for (int j = 0; j < OnePlace.Length; j++){
									OnePlace[j].color = new Color32(0, 111, 255, 255);
								}
								break;
							case 1:
								OnePlace[1].text = "YOU";
								for (int j = 0; j < OnePlace.Length; j++){
									OnePlace[j].color = new Color(255, 0, 0);
								}
								break;
							case 2:
								OnePlace[1].text = "YEL";
								for (int j = 0; j < OnePlace.Length; j++){
									OnePlace[j].color = new Color(255, 255, 0);
								}
								break;
							case 3:
								OnePlace[1].text = "GRE";
								for (int j = 0; j < OnePlace.Length; j++){
									OnePlace[j].color = new Color(0, 255, 0);
								}
								break;
						}
					break;

			}
			// BehindCount is a field, so without this reset the counts would pile up across racers
			// and frames.
			BehindCount = 0;
		}
		// RoundToInt is stored back into the float so that ToString shows a whole number, for
		// example 24.6 shows as "25".
		p1 = Mathf.RoundToInt(p1);
		p2 = Mathf.RoundToInt(p2);
		p3 = Mathf.RoundToInt(p3);
		p4 = Mathf.RoundToInt(p4);
		OnePlace[2].text = p1.ToString();
		SecondPlace[2].text = p2.ToString();
		ThirdPlace[2].text = p3.ToString();
		FourthPlace[2].text = p4.ToString();
		

	}
}
