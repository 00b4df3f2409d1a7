/*
 * Runs a second shop screen with the same flow as the car shop. It keeps its own ownership, unlock
 * and selection data under keys ending in 1 (BuyStatus1, BuyAvalible1, CurrentPur1, Pur1) but
 * shares the Score money. Items sit 100 units apart under Cars, Next and Previous step through
 * them, and Update slides Cars to the chosen one; CarStats sets only prices, and there is no drag
 * rotation. Calls to Previous that end on the first item count toward a bonus: the ninth count
 * sets flagCheat, and from then on every Buy adds 1000 to Money until ShopEnd clears it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopManagaer1 : MonoBehaviour
{
	bool flagNext, flagPrevious;

	public GameObject Cars;
	public bool LerpMove = true;
	private float CarsPos;
	public GameObject[] Shops;
	GameObject[] SceneShops;
	int CurrentShop;
	int Cost;
	public Text [] Prop;

	public Text T_Cost, T_Name;

	public Text T_ButtonText;
	public Text T_BuyStatus;
	public Text T_Money;
	/// <summary>
	/// Money is read from and saved to the Score key, the same key the car shop uses, so both shops
	/// spend one balance.
	/// </summary>
	int NumberPur, Money;

	int score;
	bool[] BuyStatus, BuyAvalible;
	public static bool[] CurrentPur;

	public GameObject P_EventPanel;
	public Text T_EventText;
	/// <summary>
	/// Counts Previous calls that end on the first item. Reaching 9 sets flagCheat.
	/// </summary>
	int cheat;
	bool flagCheat;
	bool flagEvent;
	public GameObject I_Lock;

	#region	RotCar
	private Rect RotArea;
	Vector2 startPos, currentPos, prePos;
	private bool flagBordRot;
	#endregion
	int ShopPer, SelectedShop;
	void Start()
	{
		RotArea = new Rect(Screen.width / 2, 0, Screen.width , Screen.height);
		Money = PlayerPrefs.GetInt ("Score");
		// массив машин в магазине
		SceneShops = new GameObject[Shops.Length];
		// статусы покупки
		BuyStatus = new bool[Shops.Length];
		// статусы доступности покупки
		BuyAvalible = new bool[Shops.Length];

		CurrentPur = new bool[Shops.Length];
        //Номер купленной машины
        NumberPur = PlayerPrefs.GetInt("Pur1");
		Debug.Log ("NUmberPur " + NumberPur);
		CurrentPur [NumberPur] = true;


		// The items bought before are read back (a first run has none), the first item is always
		// owned, and this is saved at once because Next and Previous reload from DataBase.
		DataBase.GetBoolArray ("BuyStatus1").CopyTo (BuyStatus, 0);
		BuyStatus [0] = true;
		BuyAvalible [0] = true;

		DataBase.SetBoolArray (BuyAvalible, "BuyAvalible1");
		DataBase.SetBoolArray (BuyStatus, "BuyStatus1");
		I_Lock.SetActive (false);
		CarsPos = Cars.transform.position.x;

		// Создали все машины в сцене
		for (int i = 0; i < Shops.Length; i++) {
			// Uses the same layout as the car shop: item i sits i * 100 units right of Cars and
			// starts hidden, but gets no extra tilt.
			GameObject MyShop = Instantiate (Shops [i], new Vector3 (Cars.transform.position.x, Cars.transform.position.y, Cars.transform.position.y), Cars.transform.rotation) as GameObject;
			SceneShops [i] = MyShop;
			SceneShops [i].SetActive (false);
			MyShop.transform.parent = Cars.transform;
			MyShop.transform.rotation = Cars.transform.rotation;
			MyShop.transform.position = new Vector3 (i * 100 + Cars.transform.position.x, Cars.transform.position.y, Cars.transform.position.z);
		}
		if(PlayerPrefs.GetInt ("Score") >score){
			score = PlayerPrefs.GetInt ("Score");
		}

		Debug.Log ("Score: " + score);
		for (int i = 0; i < Shops.Length; i++) {
			// Unlocks follow score >= i * 50 and are rebuilt on each Start: score 75 unlocks items
			// 0 and 1.
			if (score >= i * 50) {
				BuyAvalible [i] = true;
				DataBase.SetBoolArray (BuyAvalible, "BuyAvalible1");

			}

		}

		SceneShops [CurrentShop].SetActive (true);
		ResetVoid ();
	}



	void Update () {

		// Overrides the labels every frame, so the selected item always shows Current and Select.
		if(CurrentPur[CurrentShop]){
			T_BuyStatus.text = "Current";
			T_BuyStatus.color = Color.green;
			T_ButtonText.text = "Select";

		}

		if (flagNext) {

			if(LerpMove){
				// Same slide as the car shop: about a sixth of the gap per frame at 60 frames a
				// second.
				Cars.transform.position = Vector3.Lerp(Cars.transform.position, new Vector3(CarsPos,  Cars.transform.position.y, Cars.transform.position.z),Time.deltaTime * 10);
			}
			if (!LerpMove) {
				Cars.transform.position = new Vector3 (CarsPos, Cars.transform.position.y, Cars.transform.position.z);
			}
		}
		if (flagPrevious) {
			if(LerpMove){
				Cars.transform.position = Vector3.Lerp(Cars.transform.position, new Vector3(CarsPos,  Cars.transform.position.y, Cars.transform.position.z),Time.deltaTime * 10);
			}
			if (!LerpMove) {
				Cars.transform.position = new Vector3 (CarsPos, Cars.transform.position.y, Cars.transform.position.z);
			}
		}

		// Refreshed every frame, so a bonus added by Buy shows without any other call.
		T_Money.text = Money.ToString ();

	}
	public void Next(){
		// Reloads the state saved by Start and Buy, reading only the keys that end in 1.
		BuyAvalible = DataBase.GetBoolArray ("BuyAvalible1");
		BuyStatus = DataBase.GetBoolArray ("BuyStatus1");

		if (CurrentShop < Shops.Length-1) {
			flagNext = false;
			flagPrevious = true;
			CurrentShop++;
			CarStats ();

			// Shifting Cars 100 left brings the next item to where the first one began.
			CarsPos = CarsPos  -  100 ;


			for(int i = 0; i < Shops.Length; i++){
				SceneShops [i].SetActive (false);

			}

			SceneShops [CurrentShop].SetActive (true);



			// Доступен/не доступен

			if (BuyAvalible [CurrentShop]) {
				I_Lock.SetActive (false);
				T_BuyStatus.text = "Available";
				T_BuyStatus.color = Color.yellow;
				T_ButtonText.text = "Buy";

				//купили/нет	
				if (BuyStatus [CurrentShop]) {
					T_BuyStatus.text = "Bought";
					T_BuyStatus.color = Color.yellow;
					T_ButtonText.text = "Select";

				}
				else if(!BuyStatus [CurrentShop]){
					T_BuyStatus.text = "Available";
					T_BuyStatus.color = Color.yellow;
					T_ButtonText.text = "Buy";

				}
			} else if (!BuyAvalible [CurrentShop]) {
				I_Lock.SetActive (true);
				T_BuyStatus.text = "Not Available";
				T_BuyStatus.color = Color.red;
				T_ButtonText.text = "Buy";
			}
		}
	}
	public void Previous(){
		BuyAvalible = DataBase.GetBoolArray ("BuyAvalible1");
		BuyStatus = DataBase.GetBoolArray ("BuyStatus1");

		if (CurrentShop >0) {
			flagNext = true;
			flagPrevious = false;
			CurrentShop--;
			CarStats ();
			// Shifting Cars 100 right brings the previous item back to the start x.
			CarsPos = CarsPos  +  100 ;


			for(int i = 0; i < Shops.Length; i++){

				SceneShops [i].SetActive (false);

			}

			SceneShops [CurrentShop].SetActive (true);
			// Доступен/не доступен
			if (BuyAvalible [CurrentShop]) {

				I_Lock.SetActive (false);
				T_BuyStatus.text = "Available";
				T_BuyStatus.color = Color.yellow;
				T_ButtonText.text = "Buy";

				Debug.Log ("CurrentShop " + CurrentShop);
				//купили/нет
				if (BuyStatus [CurrentShop]) {


					T_BuyStatus.text = "Bought";
					T_BuyStatus.color = Color.yellow;
					T_ButtonText.text = "Select";


				}
				else if(!BuyStatus [CurrentShop]){
					T_BuyStatus.text = "Available";
					T_BuyStatus.color = Color.yellow;
					T_ButtonText.text = "Buy";

				}
			} else if (!BuyAvalible [CurrentShop]) {
				I_Lock.SetActive (true);
				T_BuyStatus.text = "Not Available";
				T_ButtonText.text = "Buy";
				T_BuyStatus.color = Color.red;
			}

		}
		// Checked after any step, so both moving from item 1 to 0 and pressing again at 0 count.
		// Nine counts set flagCheat. A tenth takes the counter to 10 and then back to 0, but the
		// flag stays set.
		if (CurrentShop == 0) {
			cheat = cheat + 1;
			Debug.Log (cheat);
			if (cheat == 9) {
				flagCheat = true;
			}
			if (cheat > 9) {
				cheat = 0;
			}
		}

	}
	public void Buy(){

		//купили/нет
		if (BuyStatus [CurrentShop]) {
			GetComponent<AudioSource> ().Play ();
            for (int i = 0; i < Shops.Length; i++)
            {
                CurrentPur[i] = false;
            }
            CurrentPur[CurrentShop] = true;
            Debug.Log(1);


			I_Lock.SetActive (false);
			T_BuyStatus.text = "Current";
			T_BuyStatus.color = Color.green;
			T_ButtonText.text = "Select";
			T_Money.text = Money.ToString ();

			// Выбраная машина
			NumberPur = CurrentShop;
			PlayerPrefs.SetInt ("Pur1", NumberPur);
			PlayerPrefs.SetInt("Score",Money);

			DataBase.SetBoolArray (BuyAvalible, "BuyAvalible1");
			DataBase.SetBoolArray (BuyStatus, "BuyStatus1");
            DataBase.SetBoolArray(CurrentPur, "CurrentPur1");


		}

		// Buys only an unlocked, unowned item that Money can cover: with 800, buying a 700 item
		// leaves 100.
		if (BuyAvalible [CurrentShop] && (!BuyStatus [CurrentShop]) && Money >= Cost) {
			for (int i = 0; i < Shops.Length; i++)
			{
				CurrentPur[i] = false;
			}
			CurrentPur[CurrentShop] = true;

			Debug.Log (2);
			Money = Money - Cost;

			BuyStatus [CurrentShop] = true;

			T_BuyStatus.text = "Current";
			T_BuyStatus.color = Color.green;
			T_ButtonText.text = "Select";


			NumberPur = CurrentShop;
			PlayerPrefs.SetInt ("Pur1", NumberPur);
			PlayerPrefs.SetInt ("Score", Money);
			DataBase.SetBoolArray (BuyAvalible, "BuyAvalible1");
			DataBase.SetBoolArray (BuyStatus, "BuyStatus1");
            DataBase.SetBoolArray(CurrentPur, "CurrentPur1");
        }
        // Runs on every Buy call while flagCheat is set, whether or not anything was bought or
        // selected, and saves the new total under Score.
        if (flagCheat) {
			Money = Money + 1000;
			PlayerPrefs.SetInt ("Score", Money);
		}

	}
	/// <summary>
	/// Clears the bonus flag and counter, so nine more counts are needed to set it again.
	/// </summary>
	public void ShopEnd(){
		flagCheat = false;
		cheat = 0;

	}
	public void CarStats(){

		// Only prices differ between items here, and any index past 5 keeps the last Cost.
		switch (CurrentShop) {
		case 0:

				Cost = 500;
				T_Cost.text = Cost.ToString ();
				break;
			case 1:

				Cost = 700;
				T_Cost.text = Cost.ToString ();

				break;
			case 2:
				Cost = 950;
				T_Cost.text = Cost.ToString ();

				break;
			case 3:

				Cost = 1100;
				T_Cost.text = Cost.ToString ();

				break;
			case 4:

				Cost = 1150;
				T_Cost.text = Cost.ToString ();
				break;
			case 5:

				Cost = 1150;
				T_Cost.text = Cost.ToString ();

				break;
		}

			
	}
	/// <summary>
	/// Sets the first item's labels at Start with the same rules as Next and Previous.
	/// </summary>
	void ResetVoid(){
		if (BuyAvalible [CurrentShop]) {

			//купили/нет
			if (BuyStatus [CurrentShop]) {
				T_BuyStatus.text = "Bought";
				T_BuyStatus.color = Color.yellow;
				T_ButtonText.text = "Select";


			}
			else if(!BuyStatus [CurrentShop]){
				T_BuyStatus.text = "Available";
				T_BuyStatus.color = Color.yellow;
				T_ButtonText.text = "Buy";

			}
		} else if (!BuyAvalible [CurrentShop]) {
			I_Lock.SetActive (true);
			T_BuyStatus.text = "Not Available";
			T_BuyStatus.color = Color.red;
			T_ButtonText.text = "Buy";
		}

	}


	

}
