using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
    public GameObject WinPanel;
    public GameObject LosePanel;
    public Text T_Stars;

    /// <summary>
    /// Shows the win panel with the stars, or the lose panel, and ends the race.
    /// </summary>
    public void Complete(bool win, int stars)
    {
        Player.flagDie = true;
        if (win)
        {
            WinPanel.SetActive(true);
            T_Stars.text = stars.ToString();
        }
        else
        {
            LosePanel.SetActive(true);
        }
    }
}
