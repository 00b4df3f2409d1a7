/*
 * Handles a menu button press: requests a fullscreen ad, pauses half a second, optionally sets the
 * shared menu state and loads the chosen scene. It then merges the last game's score into a
 * five-entry high-score table kept in PlayerPrefs.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;


public class LoadSceneButtonController : MonoBehaviour {
	public GameObject Music;
	public Constants.Scenes SceneToLoad;
	public Constants.MenuState MenuState = Constants.MenuState.None;
	private int s1;
	private int s2;
	private int s3;
	private int s4;
	private int s5;
	private int GameScore;

	public void Click()
	{
		AdsManager.ShowFullscreenAd();
		Thread.Sleep(500);
		// None means the button leaves MApplication.MenuState as it was.
		if (MenuState != Constants.MenuState.None)
		{
			MApplication.MenuState = MenuState;
		}
		Application.LoadLevel(SceneToLoad.ToString());
		// GetInt yields 0 for keys never saved, so a fresh table reads as five zeros; all five
		// slots are written back below whether or not they changed.
		s1 = PlayerPrefs.GetInt("Score1" );
		s2 = PlayerPrefs.GetInt("Score2");
		s3 = PlayerPrefs.GetInt("Score3");
		s4 = PlayerPrefs.GetInt("Score4");
		s5 = PlayerPrefs.GetInt("Score5");
		GameScore = PlayerPrefs.GetInt("Score");
		Debug.Log("GameScore" + GameScore);
		// Inserts GameScore into the descending table, shifting lower entries down and dropping
		// the old fifth; a score already on it is not put in again. With 90,70,50,30,10 and 60,
		// the table becomes 90,70,60,50,30.
		if (GameScore >= s5 && GameScore != s1 && GameScore != s2 && GameScore != s3 && GameScore != s4 && GameScore != s5) {
			if (GameScore >= s4) {
				if (GameScore >= s3) {
					if (GameScore >= s2) {
						if (GameScore >= s1)
						{
							s5 = s4;
							s4 = s3;
							s3 = s2;
							s2 = s1;
							s1 = GameScore;
						} else {
							s5 = s4;
							s4 = s3;
							s3 = s2;
							s2 = GameScore;
						}
					} else {
						s5 = s4;
						s4 = s3;
						s3 = GameScore;

					}
				} else {
					s5 = s4;
					s4 = GameScore;

				}
			} else
			{
				// Reached when GameScore lies between s5 and s4, so only the last slot is
				// replaced.
				s5 = GameScore;
			}
		}
		PlayerPrefs.SetInt ("Score1", s1);
		PlayerPrefs.SetInt ("Score2", s2);
		PlayerPrefs.SetInt ("Score3", s3);
		PlayerPrefs.SetInt ("Score4", s4);
		PlayerPrefs.SetInt ("Score5", s5);
	}

}
