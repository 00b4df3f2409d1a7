/*
 * Moves the player forward along z each physics step, rotates it around z from tilt or arrow keys,
 * and keeps the camera on it, with upgrade levels read from PlayerPrefs shop keys. A crash through
 * PlayerRagdoll hides the player and drops a ragdoll; two seconds later Restart pulls the player
 * 30 units back and blinks it before its collider returns. The magnet bonus pulls nearby bonuses
 * in while its timer lasts.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public GameObject MainObj;
    public static bool flagDie;
    public GameObject playerObj;
    private int speedup;
    private int Control;
    private int PrefSpeed;
    private int Nitro;
    private bool SpeedUpflag;
    private float speed2;
    public UIGame ui;
    private bool flagRun = true;
    public GameObject[] PlayerRag;
    public GameObject bord;
    public GameObject[] bordRag;
    private int act;
    public GameObject collider;
    public GameObject camera;
    public float speed3;
    public bool flagBackLerp;
    float backLerpZ;
    public GameObject buton;
    public bool flagMagnitBonus;
    public float magnittime;
    private float ShootTime = 3;
    private float speed5;
    public GameObject FireBall;

	// Use this for initialization
	void Start () {
        speed5 = BarBorder.Diff / 4;
        Control = PlayerPrefs.GetInt("ShopControl");
        PrefSpeed =  PlayerPrefs.GetInt("ShopSpeed");
        Nitro = PlayerPrefs.GetInt("ShopNitro");
        flagDie = false;
        // Zero means the shop key was never set, so each stat falls back to its base: speed 50,
        // control 100, nitro 40.
        if (PrefSpeed == 0)
        { 
            PrefSpeed = 50; 
        }
        if (Control == 0)
        { 
            Control = 100;
        }
        if (Nitro == 0)
        { 
            Nitro = 40;
        }
        speed2 = BarBorder.Diff / 4;
        Debug.Log(PrefSpeed / 5);
	}
	
	void FixedUpdate () {
        camera.transform.position = playerObj.transform.position;
        camera.transform.rotation = Quaternion.identity;
        if (!flagDie && flagRun)
        {
            // With Control at 100 the factor is 10, so a full tilt of 1 turns 10 degrees per step;
            // the arrow keys use integer division and turn a whole 10 degrees.
            transform.Rotate(0, 0, Input.acceleration.x * Control / 10);
            // speed3 eases toward 1 minus a quarter of BarBorder.Diff, and PrefSpeed/100 is added
            // on top, 0.5 units per step at the default.
            speed3 = Mathf.Lerp(speed3, 1 - (speed2), Time.deltaTime);
            if (!flagDie)
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + speed3 + PrefSpeed / 100f);

            // Nitro moves the player a second time in the same step, adding speed3 again plus
            // Nitro/43, about 0.93 at the default.
            if (SpeedUpflag && !flagDie)
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + speed3 + Nitro / 43f);


            if (Input.GetKey("left"))
                transform.Rotate(0, 0, (-Control / 10));

            if (Input.GetKey("right"))
                transform.Rotate(0, 0, (Control / 10));
        }
        if (flagBackLerp) { 
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, backLerpZ), Time.deltaTime);
            Invoke("BackLerpFalse", 1.7f);
        }
        if (flagMagnitBonus) {
            Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, 20f);
            foreach (Collider col in cols) {
                // Bonuses within 20 units slide toward the collider; the timer drops once per
                // attracted bonus per step, so several in range use it up faster.
                if (col.tag.Equals("Bonus") && col.GetComponentInChildren<Bonus>()) {
                    col.GetComponentInChildren<Bonus>().gameObject.transform.position = Vector3.Lerp(col.GetComponentInChildren<Bonus>().gameObject.transform.position, collider.transform.position, Time.deltaTime*10);
                    magnittime -= Time.deltaTime;
                    if (magnittime < 0)
                        Invoke("MagnitBonusFalse", 0);
                }
            }
        }
	}


    public void SpeedUp()
    {
        SpeedUpflag = true;
    }

    public void UnSpeedUp()
    {
        SpeedUpflag = false;
    }

    /// <summary>
    /// The fire button: a FireBall starts from the player's collider and flies down its lane.
    /// </summary>
    public void Shoot()
    {
        Instantiate(FireBall, collider.transform.position, collider.transform.rotation);
    }

    void Move(float speed) { 
        
    }
    void MagnitBonusFalse()
    {
        magnittime = 0;
        flagMagnitBonus = false;
    }

    public void Die() { 
        ui.Complete(false, 0);        
    }

    public void Restart() {
        act = 0;
        flagRun = true;
        playerObj.SetActive(true);
        backLerpZ = transform.position.z - 30;
        flagBackLerp = true;
        CurActive();
    }

    public void PlayerRagdoll()
    {
        if (!flagBackLerp)
        {
            buton.SetActive(false);
            SpeedUpflag = false;
            speed3 = 0;
            collider.SetActive(false);
            flagRun = false;
            playerObj.SetActive(false);
            // The ragdoll prefab is picked by the stored "Pur1" index and posed like the live
            // model; it is destroyed at two seconds, as Restart brings the player back, and the
            // button returns at six.
            var ragdoll = Instantiate(PlayerRag[PlayerPrefs.GetInt("Pur1")], playerObj.transform.position, playerObj.transform.rotation) as GameObject;
            CopyTransformsRecurse(playerObj.transform, ragdoll);
            Destroy(ragdoll, 2f);
            Invoke("SpeedRun", 6);
            Invoke("Restart", 2);
        }
    }

    /// <summary>
    /// Walks the ragdoll's children, matching each to the source child of the same name, and gives
    /// each matched part with a rigidbody a forward velocity of 10.
    /// </summary>
    public void CopyTransformsRecurse(Transform src, GameObject dst)
    {
        dst.transform.position = src.position;
        dst.transform.rotation = src.rotation;
        if (dst.rigidbody)
        {
            dst.rigidbody.velocity = new Vector3(0, 0, 1) * 10;
        }
        foreach (Transform child in dst.transform)
        {
            var curSrc = src.Find(child.name);
            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child.gameObject);
            }
        }
    }

    void Active()
    {
        playerObj.SetActive(true);
        Invoke("CurActive", 0.2f);
    }
    void UnActive()
    {
        playerObj.SetActive(false);
        Invoke("Active", 0.2f);
    }

    void CurActive()
    {
        // Restart sets act to 0, so UnActive and Active hide and show the model five times, 0.2
        // seconds each way, and the sixth call turns the collider back on.
        if (act < 5)
        {
            Invoke("UnActive", 0f);
        }
        else { 
            collider.SetActive(true);
        }
        act++;
    }

    void SpeedRun() {
        buton.SetActive(true);
    }
    void BackLerpFalse() {
        flagBackLerp = false; 
    }
}
