/*
 * Runs the in-game speed and magnet buttons, spending counts loaded from and saved to the
 * PlayerPrefs keys SpeedAmount and MagnetAmount. Using speed sets the static UnDie flag, adds 5 to
 * the player's speed3 and shows a countdown. SpeedEnd, invoked two seconds later, clears UnDie and
 * hides the text. Update refills Image over six seconds, and speed cannot be used again until it
 * is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusGameManager : MonoBehaviour {

    public static bool UnDie;

    public Text T_Speed;
    public Text T_Magnet;

    public GameObject Image;

    private int Speed;
    private int Magnet;

    private GameObject player;

    private float speedtime;
    public Text T_SpeedTime;
    private bool flagTime;
    
    // Use this for initialization
    void Start()
    {
        UnDie = false;
        player = Generator_v2.player;
        Speed = PlayerPrefs.GetInt("SpeedAmount");
        Magnet = PlayerPrefs.GetInt("MagnetAmount");

        T_Magnet.text = Magnet.ToString();
        T_Speed.text = Speed.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (flagTime == true)
        {
            // Adding deltaTime/6 each frame reaches 1 after six seconds; Image clamps fillAmount
            // at 1, so the exact comparison below is met.
            Image.GetComponent<Image>().fillAmount += Time.deltaTime / 6;

                if(Image.GetComponent<Image>().fillAmount == 1)
                    flagTime = false;
                
            // Counts down from 2; SpeedEnd hides the text at about the time it reaches zero.
            speedtime -= Time.deltaTime;
            T_SpeedTime.text = "Undie Time: " + Mathf.Round(speedtime);           
        }      
    }

    public void UseSpeed()
    {
        // flagSpeed blocks reuse during the two active seconds, and flagTime blocks it for the
        // whole six-second refill.
        if (Speed > 0 && flagSpeed == true && Player.flagDie == false)
        {
            if (player.GetComponent<Player>().flagBackLerp == false && flagTime == false)
            {
                T_SpeedTime.enabled = true;
                UnDie = true;

                speedtime = 2;
                flagTime = true;
                flagSpeed = false;
                Speed--;
                PlayerPrefs.SetInt("SpeedAmount", Speed);
                player.GetComponent<Player>().speed3 += 5;

                T_Magnet.text = Magnet.ToString();
                T_Speed.text = Speed.ToString();
                // Invoke finds SpeedEnd by name, so renaming that method silently breaks the reset.
                Invoke("SpeedEnd", 2);

                Image.GetComponent<Image>().fillAmount = 0;
            }
        }
    }

    void SpeedEnd()
    {
        UnDie = false;
        T_SpeedTime.enabled = false;
        flagSpeed = true;
    }

    private bool flagSpeed = true;

    public void UseMagnet()
    {
        // Only a positive count is checked here; unlike speed, there is no cooldown.
        if (Magnet > 0)
        {            
            Magnet--;
            PlayerPrefs.SetInt("MagnetAmount", Magnet);
            player.GetComponent<Player>().flagMagnitBonus = true;
            player.GetComponent<Player>().magnittime = 2;
            T_Magnet.text = Magnet.ToString();
            T_Speed.text = Speed.ToString();
        }
    }

}
