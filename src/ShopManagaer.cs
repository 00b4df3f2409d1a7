/*
 * Runs a car shop screen. Start creates one copy of each car prefab under Cars, places them 100
 * units apart on x and shows only the current one. Next and Previous step CurrentShop, move the
 * target x that Update slides Cars toward, and refresh the name, stats, price and status labels.
 * Ownership (BuyStatus), unlock state (BuyAvalible) and the selected car (CurrentPur) are bool
 * arrays kept in DataBase, while money, the selected index and the chosen car's stats are kept in
 * PlayerPrefs. Buy either selects an owned car or spends money on an unlocked one, and dragging on
 * the right half of the screen rotates the car on show.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopManagaer : MonoBehaviour
{
    bool flagNext, flagPrevious;

    public GameObject Cars;
    public bool LerpMove = true;
    /// <summary>
    /// Target x for Cars. It starts at Cars' own x and moves by 100 for each step, so the chosen
    /// car ends up where car 0 began.
    /// </summary>
    private float CarsPos;
    public GameObject[] Shops;
    GameObject[] SceneShops;
    /// <summary>
    /// Index into Shops and SceneShops of the car on show. It starts at 0, and Next and Previous
    /// keep it between 0 and Shops.Length - 1.
    /// </summary>
    int CurrentShop;
    /// <summary>
    /// Only CarStats sets these, for the car on show. Buy compares Money against Cost and saves
    /// Speed, Control and Nitro to PlayerPrefs.
    /// </summary>
    int Cost, Speed, Control, Nitro;
    public Text[] Prop;

    public Text T_Cost, T_Name;

    public Text T_ButtonText;
    public Text T_BuyStatus;
    public Text T_Money;
    /// <summary>
    /// Money is read from the PlayerPrefs key Score and written back to it, so spending lowers the
    /// same value Start later reads as score. NumberPur is the selected car index, saved under Pur.
    /// </summary>
    int NumberPur, Money;

    int score;
    bool[] BuyStatus, BuyAvalible;
    /// <summary>
    /// Holds one flag per car, with only the selected one true. Buy clears all of them before
    /// setting the new one.
    /// </summary>
    public static bool[] CurrentPur;

    public GameObject P_EventPanel;
    public Text T_EventText;
    bool flagEvent;
    public GameObject I_Lock;

    #region RotCar
    private Rect RotArea;
    Vector2 startPos, currentPos, prePos;
    private bool flagBordRot;
    #endregion
    int ShopPer, SelectedShop;
    void Start()
    {
        // The rect starts at half the screen width, so only presses on the right half start a
        // rotation drag.
        RotArea = new Rect(Screen.width / 2, 0, Screen.width , Screen.height);
        Money = PlayerPrefs.GetInt("Score");
        // массив машин в магазине
        SceneShops = new GameObject[Shops.Length];
        // статусы покупки
        BuyStatus = new bool[Shops.Length];
        // статусы доступности покупки
        BuyAvalible = new bool[Shops.Length];

        CurrentPur = new bool[Shops.Length];
        //Номер купленной машины
        NumberPur = PlayerPrefs.GetInt("Pur");
        Debug.Log("NUmberPur " + NumberPur);
        // Marks the saved selection so Update labels it Current. PlayerPrefs.GetInt returns 0 for
        // a missing key, so a first run selects car 0.
        CurrentPur[NumberPur] = true;


        // The cars bought before are read back (a first run has none), and the first car always
        // counts as owned and unlocked. Both arrays are written to DataBase right away, because
        // Next and Previous reload them from there rather than using these fields.
        DataBase.GetBoolArray("BuyStatus").CopyTo(BuyStatus, 0);
        BuyStatus[0] = true;
        BuyAvalible[0] = true;

        DataBase.SetBoolArray(BuyAvalible, "BuyAvalible");
        DataBase.SetBoolArray(BuyStatus, "BuyStatus");
        I_Lock.SetActive(false);
        CarsPos = Cars.transform.position.x;

        // Создали все машины в сцене
        for (int i = 0; i < Shops.Length; i++)
        {
            // Each car is parented to Cars and placed i * 100 units right of Cars' x: car 0 at
            // that x, car 1 at 100 more, and so on. All cars start hidden.
            GameObject MyShop = Instantiate(Shops[i], new Vector3(Cars.transform.position.x, Cars.transform.position.y, Cars.transform.position.y), Cars.transform.rotation) as GameObject;
            SceneShops[i] = MyShop;
            SceneShops[i].SetActive(false);
            MyShop.transform.parent = Cars.transform;
            MyShop.transform.rotation = Cars.transform.rotation;
			// The 45 degree turn on x and z is applied after Cars' rotation is copied, so each car
			// is shown at an angle.
			MyShop.transform.Rotate (45f,0f,45f);
            MyShop.transform.position = new Vector3(i * 100 + Cars.transform.position.x, Cars.transform.position.y, Cars.transform.position.z);
        }
        // score starts at 0, so this takes the saved money whenever it is positive.
        if (PlayerPrefs.GetInt("Score") > score)
        {
            score = PlayerPrefs.GetInt("Score");
        }

        Debug.Log("Score: " + score);
        // A car unlocks once score reaches 50 times its index. With score 120, cars 0, 1 and 2
        // (thresholds 0, 50 and 100) unlock, and car 3 needs 150. The saved array was reset to car
        // 0 only just above, so the unlocks are rebuilt from score on every Start.
        for (int i = 0; i < Shops.Length; i++)
        {
            if (score >= i * 50)
            {
                BuyAvalible[i] = true;
                DataBase.SetBoolArray(BuyAvalible, "BuyAvalible");

            }

        }

        // CurrentShop is still 0 here, so car 0 is shown and ResetVoid sets its labels.
        SceneShops[CurrentShop].SetActive(true);
        ResetVoid();
    }


    void Update()
    {

        // Runs every frame after Next, Previous and Buy, so the selected car's labels always end
        // as Current and Select, whatever those methods set.
        if (CurrentPur[CurrentShop])
        {
            T_BuyStatus.text = "Current";
            T_BuyStatus.color = Color.green;
            T_ButtonText.text = "Select";

        }

        // Next sets flagPrevious and Previous sets flagNext, and both branches move Cars toward
        // CarsPos. Neither flag is set before the first step, so Cars stays still until then.
        if (flagNext)
        {

            if (LerpMove)
            {
                // Each frame closes a share of the gap equal to Time.deltaTime * 10, about a sixth
                // at 60 frames a second, so the slide slows as it nears the target.
                Cars.transform.position = Vector3.Lerp(Cars.transform.position, new Vector3(CarsPos, Cars.transform.position.y, Cars.transform.position.z), Time.deltaTime * 10);
            }
            if (!LerpMove)
            {
                // Without LerpMove, Cars jumps straight to the target.
                Cars.transform.position = new Vector3(CarsPos, Cars.transform.position.y, Cars.transform.position.z);
            }
        }
        if (flagPrevious)
        {
            if (LerpMove)
            {
                Cars.transform.position = Vector3.Lerp(Cars.transform.position, new Vector3(CarsPos, Cars.transform.position.y, Cars.transform.position.z), Time.deltaTime * 10);
            }
            if (!LerpMove)
            {
                Cars.transform.position = new Vector3(CarsPos, Cars.transform.position.y, Cars.transform.position.z);
            }
        }


        #region RotCar
        // A drag only starts rotating when the press falls inside RotArea, the right half of the
        // screen. The rect is built from the screen size when the shop starts.
        if (Input.GetMouseButtonDown(0))
        {
			startPos = Input.mousePosition;
			if(RotArea.Contains(startPos)){
                flagBordRot = true;
            }
        }
		// Releasing the button ends the drag, and the car keeps its last angle.
		if(Input.GetMouseButtonUp(0)){
			prePos = currentPos;
			flagBordRot = false;
		}
		if (flagBordRot)
		{
			// The drag offset in pixels is used directly as degrees and replaces the old angles
			// rather than adding to them. Dragging 30 pixels left gives currentPos.x 30 and a yaw
			// of 30, and vertical movement sets the pitch. currentPos is updated below, so this
			// uses last frame's offset.
			SceneShops[CurrentShop].transform.localEulerAngles = new Vector3(currentPos.y , currentPos.x,0);
		}
		currentPos = new Vector3(startPos.x, startPos.y, 0) - Input.mousePosition;

        #endregion


        T_Money.text = Money.ToString();

    }
    public void Next()
    {
        // Both arrays are reloaded from DataBase on every call, so Start and Buy must save them
        // first. This method saves nothing.
        BuyAvalible = DataBase.GetBoolArray("BuyAvalible");
        BuyStatus = DataBase.GetBoolArray("BuyStatus");

        // At the last car no step is taken and the labels stay as they are.
        if (CurrentShop < Shops.Length - 1)
        {
            flagNext = false;
            flagPrevious = true;
            CurrentShop++;
            CarStats();

            // Cars moves 100 left, matching the spacing, so the next car slides to where car 0
            // started. After two steps CarsPos is the start x minus 200.
            CarsPos = CarsPos - 100;


            // All cars are hidden and then only the new one is shown, so one car is visible at a
            // time.
            for (int i = 0; i < Shops.Length; i++)
            {
                SceneShops[i].SetActive(false);

            }

			SceneShops[CurrentShop].SetActive(true);

            // Доступен/не доступен

            if (BuyAvalible[CurrentShop])
            {
                // An unlocked car hides the lock and shows Bought/Select if owned or Available/Buy
                // if not. A locked car shows the lock and Not Available in red. For the selected
                // car, Update then replaces these with Current.
                I_Lock.SetActive(false);
                T_BuyStatus.text = "Available";
                T_BuyStatus.color = Color.yellow;
                T_ButtonText.text = "Buy";

                //купили/нет	
                if (BuyStatus[CurrentShop])
                {
                    T_BuyStatus.text = "Bought";
                    T_BuyStatus.color = Color.yellow;
                    T_ButtonText.text = "Select";

                }
                else if (!BuyStatus[CurrentShop])
                {
                    T_BuyStatus.text = "Available";
                    T_BuyStatus.color = Color.yellow;
                    T_ButtonText.text = "Buy";

                }
            }
            else if (!BuyAvalible[CurrentShop])
            {
                I_Lock.SetActive(true);
                T_BuyStatus.text = "Not Available";
                T_BuyStatus.color = Color.red;
				T_ButtonText.text = "Buy";
            }
        }
    }
    public void Previous()
    {
        BuyAvalible = DataBase.GetBoolArray("BuyAvalible");
        BuyStatus = DataBase.GetBoolArray("BuyStatus");

        // Works like Next: at car 0 nothing moves, otherwise Cars shifts 100 right so the previous
        // car returns to the start x.
        if (CurrentShop > 0)
        {
            flagNext = true;
            flagPrevious = false;
            CurrentShop--;
            CarStats();
            CarsPos = CarsPos + 100;


            for (int i = 0; i < Shops.Length; i++)
            {

                SceneShops[i].SetActive(false);

            }

            SceneShops[CurrentShop].SetActive(true);
            // Доступен/не доступен
            if (BuyAvalible[CurrentShop])
            {

                I_Lock.SetActive(false);
                T_BuyStatus.text = "Available";
                T_BuyStatus.color = Color.yellow;
                T_ButtonText.text = "Buy";

                Debug.Log("CurrentShop " + CurrentShop);
                //купили/нет
                if (BuyStatus[CurrentShop])
                {


                    T_BuyStatus.text = "Bought";
                    T_BuyStatus.color = Color.yellow;
                    T_ButtonText.text = "Select";


                }
                else if (!BuyStatus[CurrentShop])
                {
                    T_BuyStatus.text = "Available";
                    T_BuyStatus.color = Color.yellow;
                    T_ButtonText.text = "Buy";

                }
            }
            else if (!BuyAvalible[CurrentShop])
            {
                I_Lock.SetActive(true);
                T_BuyStatus.text = "Not Available";
                T_ButtonText.text = "Buy";
                T_BuyStatus.color = Color.red;
            }

        }


    }
    public void Buy()
    {

        //купили/нет
		if (BuyStatus[CurrentShop])
		{
            // Selecting an owned car costs nothing. Money is only saved back again, and the car's
            // stats are saved for the race.
            GetComponent<AudioSource>().Play();

            // Only one car can be selected, so every flag is cleared before the chosen one is set.
            for (int i = 0; i < Shops.Length; i++)
            {
                CurrentPur[i] = false;
            }
            CurrentPur[CurrentShop] = true;
            Debug.Log(1);


            I_Lock.SetActive(false);
            T_BuyStatus.text = "Current";
            T_BuyStatus.color = Color.green;
            T_ButtonText.text = "Select";
            T_Money.text = Money.ToString();

            // Выбраная машина
			NumberPur = CurrentShop;
			// The stats saved come from the last CarStats call, which is the car on show.
			PlayerPrefs.SetInt ("Pur", NumberPur);
            PlayerPrefs.SetInt("Score", Money);
            PlayerPrefs.SetInt("ShopSpeed", Speed);
            PlayerPrefs.SetInt("ShopControl", Control);
            PlayerPrefs.SetInt("ShopNitro", Nitro);

            DataBase.SetBoolArray(BuyAvalible, "BuyAvalible");
            DataBase.SetBoolArray(BuyStatus, "BuyStatus");
            DataBase.SetBoolArray(CurrentPur, "CurrentPur");


		}

        // Runs only for a car not yet owned, so a select above never also buys. The car must be
        // unlocked and unowned, and Money must be at least Cost; otherwise nothing changes and no
        // message is shown.
        if (BuyAvalible[CurrentShop] && (!BuyStatus[CurrentShop]) && (Money >= Cost))
        {
            for (int i = 0; i < Shops.Length; i++)
            {
                CurrentPur[i] = false;
            }

            CurrentPur[CurrentShop] = true;

            Debug.Log(2);
            // With Money 600 and Cost 500, the purchase leaves 100, saved under Score. Start
            // rebuilds unlocks from that value, so spending can lower which cars unlock next time.
            Money = Money - Cost;

            // Buying also selects, so the car becomes owned and current at once.
            BuyStatus[CurrentShop] = true;

            T_BuyStatus.text = "Current";
            T_BuyStatus.color = Color.green;
            T_ButtonText.text = "Select";


            NumberPur = CurrentShop;
            PlayerPrefs.SetInt("Pur", NumberPur);
            PlayerPrefs.SetInt("Score", Money);
            DataBase.SetBoolArray(BuyAvalible, "BuyAvalible");
            DataBase.SetBoolArray(BuyStatus, "BuyStatus");
            DataBase.SetBoolArray(CurrentPur, "CurrentPur");
            // The bought car's stats are saved, as they are when an owned car is selected.
            PlayerPrefs.SetInt("ShopSpeed", Speed);
            PlayerPrefs.SetInt("ShopControl", Control);
            PlayerPrefs.SetInt("ShopNitro", Nitro);
        }


    }
    public void ShopEnd()
    {


    }
    public void CarStats()
    {

		// Only indices 0 to 5 are listed, so for any other CurrentShop the labels and stats keep
		// their earlier values. Prop[0], Prop[1] and Prop[2] show speed, control and nitro.
		switch (CurrentShop) {
		case 0:
			T_Name.text = "Super TT-2000";
			Speed = 50;
			Prop [0].text = Speed.ToString();
			Control = 50;
			Prop [1].text = Control.ToString();
			Nitro = 40;
			Prop [2].text = Nitro.ToString();
			Cost = 300;
			T_Cost.text = Cost.ToString ();
			break;
        case 1:
			T_Name.text = "Templa";
			Speed = 62;
			Prop [0].text = Speed.ToString();
			Control = 80;
			Prop [1].text = Control.ToString();
			Nitro = 50;
			Prop [2].text = Nitro.ToString();
            Cost = 500;
			T_Cost.text = Cost.ToString();
            break;
        case 2:
			T_Name.text = "X-SkyBord";
			Speed = 88;
			Prop [0].text = Speed.ToString();
			Control = 90;
			Prop [1].text = Control.ToString();
			Nitro = 60;
			Prop [2].text = Nitro.ToString();
            Cost = 1550;
			T_Cost.text = Cost.ToString();
            break;
        case 3:
			T_Name.text = "Monster Speed";
			Speed = 100;
			Prop [0].text = Speed.ToString();
			Control = 50;
			Prop [1].text = Control.ToString();
			Nitro = 40;
			Prop [2].text = Nitro.ToString();
            Cost = 1300;
			T_Cost.text = Cost.ToString();
            break;
        case 4:
			T_Name.text = "Zeta-M1";
			Speed = 60;
			Prop [0].text = Speed.ToString();
			Control = 100;
			Prop [1].text = Control.ToString();
			Nitro = 55;
			Prop [2].text = Nitro.ToString();
            Cost = 1180;
			T_Cost.text = Cost.ToString();
            break;
        case 5:
			T_Name.text = "Hippy Car";
			Speed = 50;
			Prop [0].text = Speed.ToString();
			Control = 50;
			Prop [1].text = Control.ToString();
			Nitro = 40;
			Prop [2].text = Nitro.ToString();
            Cost = 1150;
			T_Cost.text = Cost.ToString();
            break;
            


        }


    }
	/// <summary>
	/// Sets the status labels for CurrentShop from the arrays as Start left them, using the same
	/// rules as Next and Previous, but it never hides the lock because Start has already done so.
	/// </summary>
	void ResetVoid(){
		if (BuyAvalible[CurrentShop])
		{

			//купили/нет
			if (BuyStatus[CurrentShop])
			{
				T_BuyStatus.text = "Bought";
				T_BuyStatus.color = Color.yellow;
				T_ButtonText.text = "Select";


			}
			else if (!BuyStatus[CurrentShop])
			{
				T_BuyStatus.text = "Available";
				T_BuyStatus.color = Color.yellow;
				T_ButtonText.text = "Buy";

			}
		}
		else if (!BuyAvalible[CurrentShop])
		{
			I_Lock.SetActive(true);
			T_BuyStatus.text = "Not Available";
			T_BuyStatus.color = Color.red;
			T_ButtonText.text = "Buy";
		}
		
	}




}
