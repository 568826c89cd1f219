/*
 * Runs the car-selection screen. Start fills the static price and stat tables and shows only the
 * first car. OnGUI draws next, previous, back and play buttons that switch which car object is
 * active, and a locked car opens an unlock dialog whose handlers spend cash and coins. Unlock
 * state, balances and the chosen car's stats are kept in PlayerPrefs under keys such as
 * "car"+number, "cash", "coins" and "selected_car". checkCarUnlock reads the same static tables,
 * so it works only after Start has run. Choosing an unlocked car saves its stats and loads the
 * level selection scene.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour {

	public GUISkin skin_button_prev,skin_button_next,skin_button_back,skin_button_play,skin_tapToUnlock;
	public Texture2D texture_lock, texture_carselect, texture_background;
	public GameObject[] cars;
	/// <summary>
	/// These static tables are indexed by car position 0 to 3. Start allocates and fills all of
	/// them except isFourWheelDrive, which it allocates but leaves at zero.
	/// </summary>
	public static int[] cashValues,coinValues,carScoreValues,carSteerValues,carEngineValues,steerValues,engineValues,isFourWheelDrive;
	/// <summary>
	/// previousIndex holds the car just switched away from, so its object can be hidden after the
	/// new one is shown.
	/// </summary>
	private int currentIndex, previousIndex;
	private float oldSteerValue,oldEngineValue;
	private int totalCoins,totalCash,dialogIndex;
	private bool isCurrentCarLocked;
	/// <summary>
	/// OnGUI copies this into GUI.enabled. It is false while the unlock dialog is open, so the
	/// screen's own buttons stop responding.
	/// </summary>
	private bool enableGUI;
	private NoCoinsDialog noCoinsDialog;
	private NotEnoughCashDialog notEnoughCashDialog;
	private NotEnoughCoinsDialog notEnoughCoinsDialog;
	private UnlockCarDialog unlockCarDialog;
	private Timer time;
	
	public GameObject texture_loading, texture_loading2;
	public AudioClip sound_touch,sound_carselect;
	
	/// <summary>
	/// Looks for the highest-numbered locked car (taxi2 to taxi4) that the given balances can buy.
	/// It writes that car's name, price and stats under the checkCarUnlock_ keys and returns its
	/// name, or returns an empty string. Example: cash 80000 and coins 1300 fail index 3 (175000
	/// cash); if car3 is locked, index 2 matches and "taxi3" is returned. Index 0 is never checked.
	/// </summary>
	public static string checkCarUnlock(int cash,int coins){
		
		string s=string.Empty;
		// The result keys are cleared first, so a call that finds nothing leaves no car from an
		// earlier call.
		PlayerPrefs.SetString("checkCarUnlock_Name",string.Empty);
		PlayerPrefs.SetInt("checkCarUnlock_Cash",0);
		PlayerPrefs.SetString("checkCarUnlock_Coins",string.Empty);
		// The loop counts down and breaks on the first match, so the most expensive affordable car
		// wins.
		for(int i=3;i>0;i--){
			if(cash>=cashValues[i] && coins>=coinValues[i] && PlayerPrefs.GetInt("car"+(i+1))<1){
				s="taxi"+(i+1);
				
				PlayerPrefs.SetString("checkCarUnlock_Name",s);
				PlayerPrefs.SetInt("checkCarUnlock_Cash",cashValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins",coinValues[i]);
				
				PlayerPrefs.SetInt("checkCarUnlock_car",i+1);

				PlayerPrefs.SetString("checkCarUnlock_selected_car",s);
				PlayerPrefs.SetInt("checkCarUnlock_steer",steerValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_engine",engineValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore",carScoreValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive",isFourWheelDrive[i]);
				
				PlayerPrefs.Save();
				
				break;
			}
		}
		PlayerPrefs.Save();
		return s;
	}
	
	void Start () {
		InitializeDialogs();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		oldSteerValue=oldEngineValue=0;
		// Car 1 is written as unlocked on every start, so the first car can always be played.
		PlayerPrefs.SetInt("car1",1);
		PlayerPrefs.Save();
		isCurrentCarLocked=false;
        time = (Timer) GameObject.Find ("Timer").GetComponent ("Timer");
        time.Start();
		// Every car is hidden and then index 0 is shown. The arrow buttons keep exactly one car
		// active by toggling the new and previous index.
		for(int i=0; i<cars.Length; i++){
			cars[i].SetActive(false);
		}
		cars[0].SetActive(true);
		currentIndex=previousIndex=0;
		
		// Each table has four entries. Index i describes car i+1 and its PlayerPrefs key
		// "car"+(i+1), so cars is indexed by the same positions.
		int n = 4;
		cashValues = new int[n];
		coinValues = new int[n];
		carScoreValues = new int[n];
		steerValues = new int[n];
		engineValues = new int[n];
		carSteerValues = new int[n];
		carEngineValues = new int[n];
		
        totalCash = PlayerPrefs.GetInt("cash");
        totalCoins= PlayerPrefs.GetInt("coins");
		
		cashValues[0] = 0;
		cashValues[1] = 31000;
		cashValues[2] = 70000;
		cashValues[3]=175000;
		
		coinValues[0] = 0;
		coinValues[1] = 0;
		coinValues[2] = 1200;
		coinValues[3] = 1800;
		
		steerValues[0] = 20;
		steerValues[1] = 23;
		steerValues[2] = 28;
		steerValues[3]=32;
		
		engineValues[0] = 50;
		engineValues[1] = 55;
		engineValues[2] = 60;
		engineValues[3]=65;
		
		carScoreValues[0] = 250;
		carScoreValues[1] = 500;
		carScoreValues[2] = 1000;
		carScoreValues[3]=1500;
		
		carSteerValues[0] = 10;
		carSteerValues[1] = 25;
		carSteerValues[2] = 75;
		carSteerValues[3]=80;
		
		carEngineValues[0] = 10;
		carEngineValues[1] = 15;
		carEngineValues[2] = 60;
		carEngineValues[3]=90;
		
		isFourWheelDrive = new int[n];
		
		skin_button_play.label.fontSize = (int) Utils.getY(22);
		skin_button_play.label.fontStyle = FontStyle.Normal;
		
		enableGUI = true;
		// texture_loading2 starts hidden. When it becomes active, OnGUI takes that as the signal
		// to load the level selection scene.
		texture_loading2.SetActive(false);
	}
	
	void InitializeDialogs(){
		
		// noCoinsDialog's buttons and notEnoughCashDialog's Ok button go to the handlers below,
		// and unlockCarDialog's yes and no go to the unlock handlers. notEnoughCoinsDialog gets no
		// handlers here.
		noCoinsDialog = new NoCoinsDialog();
		noCoinsDialog.NoCoins_Button_Later_OnClick += new NoCoinsDialog.OnClickEvent(NoCoins_Button_Later_OnClick);
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick+= new NoCoinsDialog.OnClickEvent(NoCoins_Button_Morecoins_OnClick);
		
		notEnoughCashDialog= new NotEnoughCashDialog();
		notEnoughCashDialog.NoCash_Button_Ok_OnClick+= new NotEnoughCashDialog.OnClickEvent(NoCoins_Button_Later_OnClick);
		
		notEnoughCoinsDialog= new NotEnoughCoinsDialog();
		
		unlockCarDialog= new UnlockCarDialog();
		unlockCarDialog.UnlockCar_Yes_OnClick+= new UnlockCarDialog.OnClickEvent(UnlockCar_Yes_OnClick);
		unlockCarDialog.UnlockCar_No_OnClick+= new UnlockCarDialog.OnClickEvent(UnlockCar_No_OnClick);
	}
	
	/// <summary>
	/// iTween calls this when the back button's loading texture finishes moving, and it loads scene
	/// index 0.
	/// </summary>
	void finish(){
		Application.LoadLevel(0);
	}
	
	void NoCoins_Button_Morecoins_OnClick ()
	{
		Play_ButtonClickSound();
		
		enableGUI = true;
		texture_loading.SetActive(true);
	}

	void NoCoins_Button_Later_OnClick ()
	{
		Play_ButtonClickSound();
		noCoinsDialog.Hide();
		enableGUI = true;
	}
	
	/// <summary>
	/// If both balances cover the current car's price, the car is marked unlocked, the price is
	/// deducted and the balances are saved clamped at zero. Example: cash 100000 and coins 1500
	/// buying index 2 (70000 and 1200) leave 30000 and 300. Otherwise a shortfall dialog opens,
	/// with cash checked first, and enableGUI stays false until that dialog's handler restores it.
	/// </summary>
	void UnlockCar_Yes_OnClick(){
		
		Play_ButtonClickSound();
		
		if(totalCash >= cashValues[currentIndex] && totalCoins >= coinValues[currentIndex]){
			
			PlayerPrefs.SetInt("car"+(currentIndex+1),1);
			isCurrentCarLocked=false;
			unlockCarDialog.Hide();
			enableGUI=true;
			
			totalCash -= cashValues[currentIndex];
			totalCoins -= coinValues[currentIndex];
			
			PlayerPrefs.SetInt("cash",(totalCash>=0)?totalCash:0);
			PlayerPrefs.SetInt("coins",(totalCoins>=0)?totalCoins:0);
			
			PlayerPrefs.Save();
			
		} else {
			unlockCarDialog.Hide();
			if(totalCash < cashValues[currentIndex]){
				notEnoughCashDialog.Show();
			} else if(totalCoins < coinValues[currentIndex]){
				noCoinsDialog.Show();
			}
		}
		
	}
	
	void UnlockCar_No_OnClick(){
		Play_ButtonClickSound();
		unlockCarDialog.Hide();
		enableGUI = true;
	}
	
	void Update (){
		
		// Escape only shows an interstitial ad; it does not leave the scene.
		if(Input.GetKeyDown(KeyCode.Escape)){
			AdMob.showInterstitial();
		}
	}
			
	void OnGUI () {
		
		// Once texture_loading2 is active, no buttons are drawn. hasNewLevelLoaded ensures the
		// scene load is requested once, even though OnGUI runs repeatedly.
		if(texture_loading2.activeSelf && !hasNewLevelLoaded){
			hasNewLevelLoaded=true;
            Application.LoadLevel("Level Selection Scene");
		} else if(!texture_loading2.activeSelf){
			// This setting covers every button drawn after it, so a false enableGUI blocks the
			// arrows, back and play together.
			GUI.enabled = enableGUI;
			// The next arrow is hidden on the last car and the previous arrow on the first, which
			// keeps currentIndex within cars.
			if(currentIndex!=cars.Length-1){
				GUI.skin = skin_button_next;
				if (GUI.Button (new Rect (Screen.width - Utils.getX(10) - Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(180),  Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(skin_button_next.button.normal.background.height)), "")) {
					Play_ButtonClickSound();
					time.reset ();
					previousIndex = currentIndex;
					currentIndex++;
					cars [currentIndex].SetActive (true);
					cars [previousIndex].SetActive (false);
					isCurrentCarLocked = false;
					// A car counts as locked when its "car"+number key is missing or 0.
					if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
			
			if(currentIndex!=0){
				GUI.skin = skin_button_prev;
				if (GUI.Button (new Rect (Utils.getX(10), Utils.getY(180),  Utils.getX(skin_button_prev.button.normal.background.width), Utils.getY(skin_button_prev.button.normal.background.height)), "")) {
					Play_ButtonClickSound();
					time.reset ();
					previousIndex = currentIndex;
					currentIndex--;
					cars [currentIndex].SetActive (true);
					cars [previousIndex].SetActive (false);
					isCurrentCarLocked = false;
					if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
			
			GUI.skin = skin_button_back;
			if (GUI.Button (new Rect (Utils.getX(10),  Screen.height-Utils.getY(100),  Utils.getX(skin_button_back.button.normal.background.width), Utils.getY(skin_button_back.button.normal.background.height)), "")) {
				Play_ButtonClickSound();
				AdMob.showInterstitial ();
				texture_loading.SetActive(true);
				// The loading texture slides in, and iTween then calls finish on this object.
				iTween.MoveTo(texture_loading, iTween.Hash("x",0.5f, "easeType",iTween.EaseType.easeInOutBack, "oncomplete", "finish", "oncompletetarget", gameObject));
			}
			
			GUI.skin = skin_button_play;
			if (GUI.Button (new Rect (Screen.width - Utils.getX(350), Screen.height-Utils.getY(100),  Utils.getX(skin_button_play.button.normal.background.width), Utils.getY(skin_button_play.button.normal.background.height)), "")) {

				AdMob.showInterstitial();
				Play_ButtonClickSound();
				// For a locked car, this screen's buttons are frozen and the unlock dialog is
				// opened; nothing is saved.
				if (isCurrentCarLocked) {
					enableGUI = false;
					unlockCarDialog.Show();
				} else {
					// The chosen car's name and stats are saved under the same keys that
					// checkCarUnlock writes with its checkCarUnlock_ prefix.
					PlayerPrefs.SetString ("selected_car", cars [currentIndex].name);
					PlayerPrefs.SetInt ("steer", steerValues [currentIndex]);
					PlayerPrefs.SetInt ("engine", engineValues [currentIndex]);
					PlayerPrefs.SetInt ("carscore", carScoreValues [currentIndex]);
					PlayerPrefs.SetInt ("fourwheeldrive", isFourWheelDrive [currentIndex]);
					
					if(Application.platform == RuntimePlatform.Android && !Application.isEditor){
						FlurryAgent.Instance.logEvent(cars [currentIndex].name);
					}
					
					PlayerPrefs.Save ();
					// At level 9 and above, OnGUI loads the level selection once texture_loading2
					// shows.
					if (PlayerPrefs.GetInt ("level") >= 9) {
						texture_loading2.SetActive(true);
						if (PlayerPrefs.GetInt ("level") > 13) {
							TextMesh loadingtext = texture_loading2.transform.GetChild(2).GetComponent<TextMesh>();
						}
					} else {

						// Below level 9 the loading texture is shown and the scene loads at once.
						texture_loading.SetActive(true);
						Application.LoadLevel("Level Selection Scene");
					}
				}
			}
			
			GUI.skin = skin_button_play;
			// Only one dialog draws per pass, in this order of priority. The last three force
			// GUI.enabled on so their buttons work while enableGUI is false.
			if(noCoinsDialog.isShown){
				noCoinsDialog.OnGUI();
			} else if(notEnoughCashDialog.isShown){
				GUI.enabled=true;
				notEnoughCashDialog.OnGUI();
			} else if(notEnoughCoinsDialog.isShown){
				GUI.enabled=true;
				notEnoughCoinsDialog.OnGUI();
			} else if(unlockCarDialog.isShown){
				GUI.enabled=true;
				unlockCarDialog.OnGUI();
			}
		}
	}

	
	void Play_ButtonClickSound(){
		audio.PlayOneShot(sound_touch);
	}
	
	/// <summary>
	/// Set once the deferred scene load has been requested, and never reset in this class.
	/// </summary>
	bool hasNewLevelLoaded;
}
