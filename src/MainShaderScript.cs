/*
 * Sets the far and near curve vectors on this renderer's material and publishes Mainvalue for
 * ShaderScript to read.
 */
using UnityEngine;

public class MainShaderScript : MonoBehaviour {

    public static Vector4 Mainvalue;
    public static bool flagShader = true;
    private bool flagR;
    void Start()
    {
        flagShader = true;
        Mainvalue = new Vector4(100, 0, 0, 0);
        renderer.material.SetVector("_FarCurve", new Vector4(8000, 8000, 10000, 0));
    }

    void FixedUpdate()
    {
        // Each physics step forces both components back to 100 before pushing _NearCurve.
        Mainvalue.y = 100;
        Mainvalue.x = 100;
        renderer.material.SetVector("_NearCurve", Mainvalue);
        if (flagShader) {
            renderer.material.SetVector("_NearCurve", Mainvalue);

            if (Mainvalue.x < -100) { flagR = true; }
            if (Mainvalue.x > 100) { flagR = false; }
            
        }
    }
}
