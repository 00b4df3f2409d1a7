/*
 * Gives every material on this renderer fixed far and near curve vectors and a _Dist of 0.01 at
 * start.
 */
using UnityEngine;

public class ShaderScript : MonoBehaviour {
    
    private Vector4 value;

    private bool flagR;

    private GameObject startbar;
    private GameObject StartBar;

    private GameObject player;

    private Material[] asd;

    void Awake() {
       
    }

	void Start () {
        // Generator_v2 sets the static player in its Awake, which runs before this Start for
        // objects loaded with the scene; player must carry a Player component or the next line
        // throws.
        player = Generator_v2.player;
        value.x = 10;
        value.y = 10;
        StartBar = player.GetComponent<Player>().MainObj;
            value = MainShaderScript.Mainvalue;
        for (int i = 0; i < renderer.materials.Length; i++)
        {
            renderer.materials[i].SetVector("_FarCurve", new Vector4(2000, 1000, 1000, 0));
            renderer.materials[i].SetVector("_NearCurve", new Vector4(100, 100, 0, 0));
            renderer.materials[i].SetFloat("_Dist", 0.01f);
        }
        value = MainShaderScript.Mainvalue;
        value.x = 100;
        value.y = 200;
        
        if (value.x < -100) { flagR = true; }
        if (value.x > 100) { flagR = false; }
    }

    void Update() {
    }
}
