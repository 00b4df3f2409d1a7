/*
 * Shop screen that buys speed and magnet power-ups with the coin total stored under the
 * PlayerPrefs key Score. After each purchase it writes back both the new count and the remaining
 * coins; Update redraws the three labels every frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class BonusShopManager : MonoBehaviour
{       
    public Text T_Money;
    public Text T_SpeedAmount;
    public Text T_MagnetAmount;

    
	private int Money;
	private int SpeedAmount;
    private int MagnetAmount;

    public int SpeedCost;
    public int MagnetCost;

 
	// Use this for initialization
	void Start () {
		Money = PlayerPrefs.GetInt ("Score");
		SpeedAmount = PlayerPrefs.GetInt ("SpeedAmount");
        MagnetAmount = PlayerPrefs.GetInt("MagnetAmount");
	}
	
	// Update is called once per frame
	void Update () {
		T_SpeedAmount.text = SpeedAmount.ToString();
        T_MagnetAmount.text = MagnetAmount.ToString();

		T_Money.text=Money.ToString ();
	}

	public void SpeedBuy(){
		// A purchase is allowed when money equals the cost: 10 coins with SpeedCost 10 leaves 0.
		if (Money >= SpeedCost) {			
				Money = Money - SpeedCost;
				SpeedAmount++;
				PlayerPrefs.SetInt ("SpeedAmount", SpeedAmount);
				PlayerPrefs.SetInt ("Score", Money);
		}
	}
    public void MagnetBuy()
    {
        if (Money >= MagnetCost)
        {
            Money = Money - MagnetCost;
            MagnetAmount++;
            PlayerPrefs.SetInt("MagnetAmount", MagnetAmount);
            PlayerPrefs.SetInt("Score", Money);
        }
    }
}
