/*
 * Tints this object's material once at start from the PlayerPrefs Color choice.
 */
using UnityEngine;

public class BorColor : MonoBehaviour {

    private int ColorFloat;

    // Use this for initialization
    void Start()
    {
        ColorFloat = PlayerPrefs.GetInt("Color");
     
        // Values 1 to 6 give red, blue, yellow, green, white and black. Any other value, including
        // the 0 that GetInt returns when the key was never saved, leaves the colour unchanged.
        switch (ColorFloat)
        {
            case 1:
                renderer.material.SetColor("_Color", Color.red);               
                break;
            case 2:
                renderer.material.SetColor("_Color", Color.blue);                  
                break;
            case 3:
                renderer.material.SetColor("_Color", Color.yellow);                  
                break;
            case 4:
                renderer.material.SetColor("_Color", Color.green);                  
                break;
            case 5:
                renderer.material.SetColor("_Color", Color.white);                  
                break;
            case 6:
                renderer.material.SetColor("_Color", Color.black);                  
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
