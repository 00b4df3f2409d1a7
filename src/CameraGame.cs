using UnityEngine;

public class CameraGame : MonoBehaviour
{
    private GameObject player;
    public GameObject CameraPos;

    // Use this for initialization
    void Start()
    {
        // Generator_v2.player must already be set when this Start runs.
        player = Generator_v2.player;
    }

    // Update is called once per frame
    void Update()
    {       
    }
}
