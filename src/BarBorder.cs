/*
 * Lays out each new bar's Part segments from the segments the previous bar left open. It picks one
 * of those as the guaranteed open way and covers every segment left closed with a DieArea copy.
 * The first nine bars are fully open; from the tenth on, the static Diff set in Awake from the
 * level decides how many extra segments stay open. Each bar appends its way to Enemy.EnemyWay,
 * overwrites BonusRot and saves its open pattern under "Prev", which the next bar's Start reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class BarBorder : MonoBehaviour
{
    /// <summary>
    /// Static, so it counts bars across all BarBorder objects rather than per object.
    /// </summary>
    public static int BarCount = 0;
    public List<int> ListIntPrev = new List<int>();
    public GameObject[] Part; 
    public GameObject DieArea;
    private int rnddang;
    public static int Diff;
    private bool[] PartActive;
	private bool[] PartActivePrev;
	private int[] IntActiveCurr;
    private int[] IntActivePrev;
    public int way;
    private int way2, asd, qwe;
    private int inc;

    public static Quaternion BonusRot;

    void Awake()
    {
        // Levels below 6 give Diff 2, levels 6 to 10 give 1 and levels above 10 give 0.
        if (MApplication.CurrentLevel < 6)
            Diff = 2;
        if (MApplication.CurrentLevel > 5 && MApplication.CurrentLevel < 11)
            Diff = 1;
        if (MApplication.CurrentLevel > 10)
            Diff = 0;        
    }

	// Use this for initialization
	void Start () {
		PartActivePrev = new bool[Part.Length];
        // PartActivePrev takes the array stored under "Prev", so its length is whatever was saved
        // rather than Part.Length.
        PartActivePrev = DataBase.GetBoolArray("Prev");


		PartActive = new bool[Part.Length]; 
	
        // Collects the indices the previous bar left open; way and the extra openings are drawn
        // only from these, so a passage lines up with the bar before. If none was open the list is
        // empty and the index draws below throw.
        for (int i = 0; i < PartActivePrev.Length; i++)
        {
            if (PartActivePrev[i] == true)
                ListIntPrev.Add(i);
        }

        way = ListIntPrev[Random.Range(0, ListIntPrev.Count)];
        int way3 = ListIntPrev[Random.Range(0, ListIntPrev.Count)];

        // Static and overwritten by every bar, so it holds the way rotation of the most recently
        // started bar.
        BonusRot = Part[way].transform.rotation;

        Enemy.EnemyWay.Add(way);
        BarCount++;

        // BarCount was just incremented, so bars 1 to 9 open every segment and do not save "Prev".
        if (BarCount < 10)
        {
            for (int i = 0; i < Part.Length; i++)
            {
                Part[i].active = true;
                PartActive[i] = true;
            }
        }
        else
        {
            // From the tenth bar on, every segment is closed first, then way is reopened.
            for (int i = 0; i < Part.Length; i++)
            {
                Part[i].active = false;
                PartActive[i] = false;
            }

            Part[way].active = true;
            PartActive[way] = true;

            // Integer Random.Range excludes its upper end and is drawn again at each loop test, so
            // there are at most Diff*15 - 1 extra picks: up to 29 at Diff 2, up to 14 at Diff 1,
            // none at Diff 0. Picks can repeat.
            for (int i = 0; i < Random.Range(0, Diff * 15); i++)
            {
                int random = ListIntPrev[Random.Range(0, ListIntPrev.Count)];
                Part[random].active = true;
                PartActive[random] = true;
            }

            // Random.Range(0, 2) yields 0 or 1, so case 1 widens the opening toward higher indices
            // and case 0 toward lower ones.
            switch (Random.Range(0, 2))
            {
                case 1:
                    // Each of three attempts may open way+1, then on further coin flips way+2 and
                    // way+3, so a farther neighbour opens only after the nearer one did.
                    for (int i = 1; i < 4; i++)
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            way2 = way + 1;
                            // Indices wrap past 7 to 0: with way 7, way+1 = 8 becomes 0, way+2 = 9
                            // becomes 1 and way+3 = 10 becomes 2.
                            if (way2 == 8)
                                way2 = 0;

                            Part[way2].active = true;
                            PartActive[way2] = true;

                            if (Random.Range(0, 2) == 1)
                            {
                                way2 = way + 2;
                                if (way2 == 9)
                                    way2 = 1;
                                if (way2 == 8)
                                    way2 = 0;

                                Part[way2].active = true;
                                PartActive[way2] = true;

                                if (Random.Range(0, 2) == 1)
                                {
                                    way2 = way + 3;
                                    if (way2 == 10)
                                        way2 = 2;
                                    if (way2 == 9)
                                        way2 = 1;

                                    if (way2 == 8)
                                        way2 = 0;

                                    Part[way2].active = true;
                                    PartActive[way2] = true;
                                }
                            }
                        }
                    }
                    break;
                case 0:
                    for (int i = 1; i < 4; i++)
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            // Wraps below 0 to 7: with way 0, way-1 becomes 7, way-2 becomes 6 and
                            // way-3 becomes 5.
                            way2 = way - 1;
                            if (way2 == -1)
                                way2 = 7;

                            Part[way2].active = true;
                            PartActive[way2] = true;

                            if (Random.Range(0, 2) == 1)
                            {
                                way2 = way - 2;
                                if (way2 == -2)
                                    way2 = 6;

                                if (way2 == -1)
                                    way2 = 7;

                                Part[way2].active = true;
                                PartActive[way2] = true;

                                if (Random.Range(0, 2) == 1)
                                {
                                    way2 = way - 3;

                                    if (way2 == -3)
                                        way2 = 5;

                                    if (way2 == -2)
                                        way2 = 6;

                                    if (way2 == -1)
                                        way2 = 7;

                                    Part[way2].active = true;
                                    PartActive[way2] = true;
                                }
                            }
                        }
                    }
                    break;
            }

            for (int i = 0; i < PartActive.Length; i++)
            {
                if (PartActive[i] == false)
                {
                    // Each closed segment gets a DieArea at this bar's position with that
                    // segment's rotation, parented to the segment's parent.
                    GameObject bar = Instantiate(DieArea, transform.position, Part[i].transform.rotation) as GameObject;
                    bar.transform.parent = Part[i].transform.parent;
                }
            }
            DataBase.SetBoolArray(PartActive, "Prev");
        }

	}

	// Update is called once per frame
	void Update () {
	
	}
}
