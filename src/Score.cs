using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race's points. They start from the saved "Score", the money of the shops, and are saved
/// back whenever they change.
/// </summary>
public class Score : MonoBehaviour
{
    public static int score;
    public Text T_Score;
    private int savedScore;

    void Start()
    {
        score = PlayerPrefs.GetInt("Score");
        savedScore = score;
        T_Score.text = score.ToString();
    }

    void Update()
    {
        if (score != savedScore)
        {
            savedScore = score;
            PlayerPrefs.SetInt("Score", score);
            T_Score.text = score.ToString();
        }
    }
}
