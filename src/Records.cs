using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a top-five board in PlayerPrefs and inserts the last game's "Score" once.
/// </summary>
public class Records : MonoBehaviour {

    private int GameScore;
    private int RecordScore;
    int s1;
    int s2;
    int s3;
    int s4;
    int s5;
    public Text Score1;
    public Text Score2;
    public Text Score3;
    public Text Score4;
    public Text Score5;
    private bool flagRec=true;

	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame until a score has been inserted; if the score beats no entry or is on
        // the board already, it keeps rewriting the same values.
        if (flagRec)
        {
            SetRecords();
        }
	}

    public void SetRecords()
    {
        if (flagRec)
        {
            s1 = PlayerPrefs.GetInt("Score1");
            s2 = PlayerPrefs.GetInt("Score2");
            s3 = PlayerPrefs.GetInt("Score3");
            s4 = PlayerPrefs.GetInt("Score4");
            s5 = PlayerPrefs.GetInt("Score5");
            GameScore = PlayerPrefs.GetInt("Score");
            Debug.Log("GameScore" + GameScore);
            // Finds the highest slot the score reaches and shifts lower entries down one; with 50,
            // 40, 30, 20, 10 and score 35, the board becomes 50, 40, 35, 30, 20. A score already
            // on the board, put there by a scene button, is not put in again.
            if (GameScore >= s5 && GameScore != s1 && GameScore != s2 && GameScore != s3 && GameScore != s4 && GameScore != s5)
            {
                if (GameScore >= s4)
                {
                    if (GameScore >= s3)
                    {
                        if (GameScore >= s2)
                        {
                            if (GameScore >= s1)
                            {
                                s5 = s4;
                                s4 = s3;
                                s3 = s2;
                                s2 = s1;
                                s1 = GameScore;
                                flagRec = false;
                            }
                            else
                            {
                                s5 = s4;
                                s4 = s3;
                                s3 = s2;
                                s2 = GameScore;
                                flagRec = false;
                            }
                        }
                        else
                        {
                            s5 = s4;
                            s4 = s3;
                            s3 = GameScore;
                            flagRec = false;
                        }
                    }
                    else
                    {
                        s5 = s4;
                        s4 = GameScore;
                        flagRec = false;
                    }
                }
                else
                {
                    s5 = GameScore;
                    flagRec = false;
                }
            }
            PlayerPrefs.SetInt("Score1", s1);
            PlayerPrefs.SetInt("Score2", s2);
            PlayerPrefs.SetInt("Score3", s3);
            PlayerPrefs.SetInt("Score4", s4);
            PlayerPrefs.SetInt("Score5", s5);
            Score1.text = s1.ToString();
            Score2.text = s2.ToString();
            Score3.text = s3.ToString();
            Score4.text = s4.ToString();
            Score5.text = s5.ToString();
        }
    }
}
