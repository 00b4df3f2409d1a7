/*
 * Lays the track ahead of the player by placing random bar prefabs end to end along z, adding
 * dangers every tenth bar and a row of bonuses every second. Start maps the level to a bar limit,
 * checks the prefab arrays, puts the player on StartObj and lays five steps; Update lays another
 * whenever the player comes within GenerDistance of the end. BarLenght is the running z offset
 * from StartObj for the next piece, and after the limit a Finish prefab ends the track.
 */
using UnityEngine;

public class Generator_v2 : MonoBehaviour
{
    public GameObject StartObj;
    public GameObject[] Bars;
    public static int BarCount = 0;

    private int randomBar;

    private float BarposX;
    private float BarposZ;
    private float BarposY;
    private Quaternion Barroot;
    private float BarLenght;
    private bool Gener = true;
    public bool BarSpawn = true;

    public bool DangerSpawn;
    public GameObject[] Dangers;
    public GameObject[] Dangers2;
    private int randomDanger;
    private float xPos;
    private float zPos;
    private int DangerCount = 1;
    private int DangInt;

    public bool BonusSpawn;
    public GameObject[] Bonus;
    private int BonInt;
    private int RandomRot;

    public static GameObject player;
    public bool DebugMode;
    public float GenerDistance = 100f;
    public static int Level;

    public GameObject CloneObj;
    public Constants.GenerationType GenerationType = Constants.GenerationType.Scale;
    private int[] BarActiveInt = new int[8];
    private bool[] BarActiveBool = new bool[8];

    public GameObject Finish;
    private int lv;


    private int LevelCount;
    private int DangCo = 10;
    private bool flagLevel;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
         for (int i = 0; i < BarActiveInt.Length; i++)
        {
            BarActiveBool[i] = true;
        }
        DataBase.SetBoolArray(BarActiveBool, "Prev");
    }

    void Start() {

        lv = MApplication.CurrentLevel;
        // Levels cycle in groups of five: the first of each group ends after 101 bars, the fifth
        // after 201; a level in no list keeps its own number as the offset.
        if (MApplication.CurrentLevel == 1 || MApplication.CurrentLevel == 6 || MApplication.CurrentLevel == 11) {
            lv = 100;
        }
        if (MApplication.CurrentLevel == 2 || MApplication.CurrentLevel == 7 || MApplication.CurrentLevel == 12) {
            lv = 80;
        }
        if (MApplication.CurrentLevel == 3 || MApplication.CurrentLevel == 8 || MApplication.CurrentLevel == 13) {
            lv = 60;
        }
        if (MApplication.CurrentLevel == 4 || MApplication.CurrentLevel == 9 || MApplication.CurrentLevel == 14) {
            lv = 40;
        }
        if (MApplication.CurrentLevel == 5 || MApplication.CurrentLevel == 10 || MApplication.CurrentLevel == 15) {
            lv = 0;
        }

        // Both counts are static, so they are reset here or a reloaded scene would start from the
        // last run's count.
        BarBorder.BarCount = 0;
        BarCount = 0;
        Level = 0;
        for (int i = 0; i < Bars.Length; i++)
        {
            if (Bars[i] == null)
            {
                Debug.LogError("Generation error: Bar " + i + " is missing.");
                BarSpawn = false;
                Gener = false;
            }
        }
        for (int i = 0; i < Dangers.Length; i++)
        {
            if (Dangers[i] == null)
            {
                Debug.LogError("Generation error: Danger " + i + " is missing.");
                DangerSpawn = false;
                Gener = false;
            }
        }
        BarposX = StartObj.transform.position.x;
        BarposY = StartObj.transform.position.y;
        BarposZ = StartObj.transform.position.z;
        Barroot = StartObj.transform.rotation;
        player.transform.position = StartObj.transform.position;
        randomBar = Random.Range(0, Bars.Length);
        for(int i = 0; i < 5;i++)
            Generation();
    }
	
	void Update ()
    {
        // With lv of 60 this waits for 141 bars, then places Finish 177.39 beyond BarLenght and
        // stops placing bars.
        if (BarCount > 200 - lv) {
            if (BarSpawn) {
                BarLenght += 177.39f;
                Barroot = Quaternion.identity;
                Instantiate(Finish, new Vector3(BarposX, BarposY, BarposZ + BarLenght), Barroot);
                BarSpawn = false;
            }
        }
        else
            if (player.transform.position.z > BarLenght - GenerDistance)
            {
                Generation();
            }
	}

    public void Generation()
    {        
        if (BarSpawn)
        {
            // These counters only advance when a bar is placed, so dangers and bonuses stay tied
            // to the bar count.
            DangInt++;
            BonInt++;
            randomBar = Random.Range(0, Bars.Length);
            Instantiate(Bars[randomBar], new Vector3(BarposX, BarposY, BarposZ + BarLenght), Barroot);
            BarCount++;
        }
        // With DangCo of 10, dangers appear on every tenth bar; the counter is cleared inside the
        // loop, so it restarts at zero.
        if (DangerSpawn && DangInt == DangCo)
        {
            for (int i = 0; i < DangerCount; i++)
            {
                randomDanger = Random.Range(0, Dangers.Length);
                // The integer Random.Range excludes its maximum, so the danger lands 0 to 4 units
                // into the current bar.
                zPos = BarLenght + Random.Range(0, 5);
                Instantiate(Dangers[randomDanger], new Vector3(BarposX, BarposY, BarposZ + zPos), Quaternion.Euler(0, 0,Random.Range(0,360)));
                DangInt = 0;
            }
            for (int i = 0; i < 8; i++)
            {
                int rndDanger = Random.Range(0, Dangers2.Length);
                // Eight second-type dangers scatter from 20 units before to 19 units after the
                // last danger's z.
                Instantiate(Dangers2[rndDanger], new Vector3(BarposX, BarposY, BarposZ + zPos + Random.Range(-20, 20)), Quaternion.Euler(0, 0, Random.Range(0, 360)));
            }

        }

        if (BonusSpawn && BonInt == 2)
        {
            float lenZcurrent = BarLenght;
            RandomRot = Random.Range(0, 360);
            int rnd1 = Random.Range(0, Bonus.Length);
            for (int i = 0; i < Random.Range(5, 10); i++)
            {
                lenZcurrent = lenZcurrent + 10;
                Instantiate(Bonus[rnd1], new Vector3(BarposX, BarposY, BarposZ + lenZcurrent), Quaternion.Euler(0, 0, BarBorder.BonusRot.z*360));
            }
            BonInt = 0;
        }
        // BarLenght advances even when no bar was placed, so it keeps growing after spawning
        // stops; in Scale mode by a fixed 29.565, in Translation mode by the depth of the last bar
        // prefab's BoxCollider.
        if (GenerationType == Constants.GenerationType.Translation)
        {
            BarLenght = BarLenght + Mathf.Abs(Bars[randomBar].GetComponent<BoxCollider>().size.z);
        }
        if (GenerationType == Constants.GenerationType.Scale)
        {
            BarLenght = BarLenght + 29.565f;
        }
    }
}
