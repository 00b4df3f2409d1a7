/*
 * Moves the menu camera between fixed viewpoints for the main menu and the shop pages. Each public
 * method sets one of five flags and clears the other four. Update eases the camera toward that
 * flag's position and sets its rotation at once.
 */
using UnityEngine;

public class CameraMenu : MonoBehaviour
{
    /// <summary>
    /// The main menu view is the starting target.
    /// </summary>
    private bool flagMainMenu = true;
    private bool flagShop;
    private bool flagShopPlayer;
    private bool flagShopBoard;
    private bool flagShopBonus;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (flagShop == true)
        {
            // Lerping from the current position by deltaTime*10 covers about a sixth of the
            // remaining gap per frame at 60 fps, so the camera slows near the target. Below 10 fps
            // t exceeds 1, Lerp clamps it and the camera jumps straight there.
            camera.transform.position = Vector3.Lerp(transform.position, new Vector3(438.6f, -89.9f, 0), Time.deltaTime * 10);
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        if (flagMainMenu == true)
        {
            camera.transform.position = Vector3.Lerp(transform.position, new Vector3(413, -96f, 400), Time.deltaTime * 10);
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        if (flagShopBoard == true)
        {
            // The board, player and bonus views use a factor of 8 and ease a little slower, about
            // 13% of the gap per frame at 60 fps.
            camera.transform.position = Vector3.Lerp(transform.position, new Vector3(413f, -104.23f, 565.24f), Time.deltaTime * 8);
            transform.localEulerAngles = new Vector3(6.6f, 0, 0);
        }
        if (flagShopPlayer == true)
        {
            camera.transform.position = Vector3.Lerp(transform.position, new Vector3(420.6f, -103.8f, 565.7f), Time.deltaTime * 8);
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        if (flagShopBonus == true)
        {
            camera.transform.position = Vector3.Lerp(transform.position, new Vector3(388.6f, -98.8f, 520.7f), Time.deltaTime * 8);
            transform.localEulerAngles = new Vector3(0, 270, 0);
        }
    }

    public void ToShop()
    {
        flagShop = true;
        flagMainMenu = false;
        flagShopBoard = false;
        flagShopPlayer = false;
        flagShopBonus = false;
    }

    public void MainMenu()
    {
        flagMainMenu = true;
        flagShop = false;
        flagShopBoard = false;
        flagShopPlayer = false;
        flagShopBonus = false;
    }

    public void ToBoard()
    {
        flagMainMenu = false;
        flagShop = false;
        flagShopBoard = true;
        flagShopPlayer = false;
        flagShopBonus = false;
    }

    public void ToPlayer()
    {
        flagMainMenu = false;
        flagShop = false;
        flagShopBoard = false;
        flagShopPlayer = true;
        flagShopBonus = false;
    }
    public void ToBonus()
    {
        flagMainMenu = false;
        flagShop = false;
        flagShopBoard = false;
        flagShopPlayer = false;
        flagShopBonus = true;
    }
}
