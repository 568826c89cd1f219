/*
 * Runs one gameplay level scene. At start it turns on the car named in saved preferences, hides
 * the other tagged cars, points the follow camera at that car, builds the timers and dialogs, and
 * wires their button events to the handlers here. Play stays paused until a tween on the
 * level-name label, or the hint dialog's OK button, leads to f1. f1 resumes play, and its own
 * tween then calls f2, which starts the car, the game timer and the coin timer. The public
 * SetGameOverWithCrash takes 0, 1 or 2; it scores the run, writes progress to PlayerPrefs and
 * shows the game-over dialog, while OnGUI draws the HUD and any open dialog.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour {

    public GameGUI gameGUI;

    private GameTimer gameTimer;
    private GameObject prefab_timer;
    private GameObject prefab_game_timer;

    public GameObject pausedalog;
    private GUISkin skin_font;

    /// <summary>
    /// Static, so the count survives scene reloads. Only DecreaseLife changes it, and nothing in
    /// this class sets it back to 5.
    /// </summary>
    public static int life = 5;
    /// <summary>
    /// These static flags let other scripts read the game state. ResetGame clears all three when
    /// the scene starts.
    /// </summary>
    public static bool isGameOver;
    public static bool isGamePaused;
	public static bool isCrashed;
    private GameObject selectedCar;
    private int totalCars = 5;
    private SmoothFollow smoothFollowScript;
    private ArrayList cars_array;

    /// <summary>
    /// Holds the cash figure drawn in the HUD by OnGUI. UnlockCar_Yes_OnClick replaces it with the
    /// balance left after a purchase.
    /// </summary>
    private int totalcash;
    /// <summary>
    /// Holds the latest coin count from the coin script. Any value of 1 or more allows the box
    /// reward on a finish.
    /// </summary>
    private int totalcoins;
    private int highscore;
    /// <summary>
    /// Build index of the loaded scene. The per-level tables are read at level - 4, so gameplay
    /// scenes start at index 4.
    /// </summary>
    private int level;

    private bool isGameStarted;
    private GamePauseDialog pauseDialog;
    private GameOverDialog gameOverDialog;
    private ConfirmationExitDialog exitDialog;
    private ConfirmationRestartDialog restartDialog;
    private control_help help;
    private Dailogesbutton pausedalogscript;
    /// <summary>
    /// Turns drawing of gameGUI in OnGUI on or off. It is cleared while the pause or exit dialog is
    /// open.
    /// </summary>
    public bool gamegui = true;
    private Rotation rotate;
    SpritesheetAnimation lifebar;
    private Texture2D bg_transparent;
    public GameObject loading;
    private int count;

    AudioClip sound_ignition;
    private AudioClip sound_win;
    private AudioClip sound_fail;
    private AudioClip sound_star;
    private AudioClip sound_touch;
    private AudioClip sound_crash;
    private AudioClip sound_coinMixer;
    /// <summary>
    /// Score worked out in SetGameOverWithCrash. On a finish it is multiplied by 10 to give the
    /// cash reward.
    /// </summary>
    int formula;
    /// <summary>
    /// Per-level tables read at level - 4. The two time tables are multiplied by 4 to give the game
    /// timer length and the star thresholds.
    /// </summary>
    int[] Level_BestTime;
    int[] Level_WorstTime;
    int[] CoinDelay_Array;
    private Texture2D levelName;

    #region Hint and unlock dialogs

    GameObject coin;
    CoinScript coinScript;
    GameObject label;

    public GameObject resume;
    public GameObject mainmenu;
    public GameObject restart;

    int showUnlockDialog = 0; //0:false,1:unlockDialog,2:unlockedDialog
    bool showHintDialog;
    Texture2D texture_dialog_carUnlock;
    Texture2D texture_dialog_carHint;

    Texture2D texture_Car;

    Texture2D texture_dialog_sureUnlock;
    Texture2D texture_dialog_useit;

    GUISkin button_Ok;
    GUISkin button_Dismiss;
    GUISkin button_UnlockIt;
    GUISkin button_GetIt;
    GUISkin button_UseIt;
    GUISkin button_Later;

    private GUISkin skin_font_hint;

    int unlockedCash;
    int unlockedCoins;
    string unlockedName;
    /// <summary>
    /// Stays null until loadCarUnlockDialog finds a car that can be unlocked. OnGUI checks for null
    /// before using it.
    /// </summary>
    private UnlockCarDialog unlockCarDialog;

    #endregion

    /// <summary>
    /// Needs gameTimer to exist, so Start calls it only after CreateGameTimer. isGameStarted stays
    /// false until f2 runs, which blocks pausing.
    /// </summary>
    private void ResetGame() {
        isGameOver = false;
        isGamePaused = false;
		isCrashed = false;
        totalcash = PlayerPrefs.GetInt("cash", 0);
        totalcoins = 0;
        gameTimer.Resume();
        isGameStarted = false;
    }

    void Start() {
        // One field is reused for all three pause buttons. After these lines it points only at the
        // restart button's script.
        pausedalogscript = resume.GetComponent<Dailogesbutton>();
        pausedalogscript.Touch_down_click += Button_Resume_OnClick;
        pausedalogscript = mainmenu.GetComponent<Dailogesbutton>();
        pausedalogscript.Touch_down_click += Button_MainMenu_OnClick;
        pausedalogscript = restart.GetComponent<Dailogesbutton>();
        pausedalogscript.Touch_down_click += Button_Restart_OnClick;

        level = Application.loadedLevel;
        label = GameObject.Find("Label");
        GUITexture gt = (GUITexture)label.GetComponent(typeof(GUITexture));
        // Loads the level-name image by number: scene 4 loads "Names/l1", scene 5 loads
        // "Names/l2", and so on.
        gt.texture = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));

        Level_BestTime=new int[]{17,19,24,23,18,25,25,20,26,35,32,40,30,40,50,43,35,28,54,36};
        Level_WorstTime=new int[]{30,30,30,120,60,30,50,50,55,35,50,50,60,120,120,120,60,60,120,120};
        CoinDelay_Array=new int[]{10,10,10,10,10,17,20,17,18,15,23,21,20,21,30,35,18,20,27,27};  

        levelName = (Texture2D)Resources.Load ("Names/l" + (level - 3), typeof(Texture2D));

        // Name of the car chosen earlier. It is matched against the names of the objects tagged
        // Cars below.
        string selectedcar = PlayerPrefs.GetString("selected_car");

        Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayerPrefs.SetFloat("gametime", 2000);

        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));


        // Every tagged car except the chosen one is turned off. The saved name must match one of
        // them, or selectedCar stays null when the next step uses it.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Cars");
        foreach (GameObject obj in objs) {
            if (obj.name==selectedcar) {
                selectedCar = GameObject.Find(selectedcar);
            }
            else{
                obj.SetActive(false);
            }
        }
        selectedCar.SetActive(true);
        rotate = selectedCar.GetComponent<Rotation>();

		// Sets the camera script on this object to follow the chosen car at a fixed height.
		smoothFollowScript = (SmoothFollow) gameObject.GetComponent("SmoothFollow");
		smoothFollowScript.SetTarget(selectedCar.transform);
		smoothFollowScript.height = 5.0f;
        // Adds the AudioSource that every audio.PlayOneShot call in this class plays through.
        gameObject.AddComponent(typeof(AudioSource));
        cars_array = new ArrayList();

        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;
        
        // Marks car1 as owned every time a level starts.
        PlayerPrefs.SetInt("car1", 1);   

        // These two holder objects are templates. CreateTimer and CreateGameTimer clone them and
        // set the clone's duration.
        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");
        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        // The game timer runs for four times the level's worst time. For scene 4, index 0 gives 4
        // * 30 = 120.
        gameTimer = CreateGameTimer(4 * Level_WorstTime[level-4]);
        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);       
        // The dialogs are plain objects that OnGUI draws and Update steps. Their button events are
        // connected here, once per scene.
        gameGUI = new GameGUI();
        help = new control_help();
        help.button_k += button_k;
        gameGUI.MainMenu_Button_Pause_OnClick += MainMenu_Button_Pause_OnClick;

        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += Button_Restart_OnClick;
        gameOverDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
        gameOverDialog.Button_Next_OnClick += Button_Next_OnClick;
        gameOverDialog.Audio_Star += Audio_Star;
        pauseDialog = new GamePauseDialog();
        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += Exit_Button_Yes_OnClick;
        exitDialog.Exit_Button_No_OnClick += Exit_Button_No_OnClick;
        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += Restart_Button_Yes_OnClick;
        restartDialog.Restart_Button_No_OnClick += Restart_Button_No_OnClick;

        // The life bar starts hidden. OnGUI shows the "x life" label only while it is active.
        gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        // Replaces the totalcash value read from "score" just above with the saved "cash" balance.
        ResetGame();
        gameObject.transform.tag = "GamePlay";

        // Needs selectedCar and label to be set already. Either path inside it pauses the car
        // until f1 runs.
        LoadHintDialog();
        skin_font.label.fontSize = (int)Utils.getY(20);

        {
            var x = loading.transform.localPosition.x;            
            // Rescales the x offset from an 800x480 layout to the current aspect ratio. Example: x
            // = 100 on 1280x720 gives 100 * 480 / 800 * 1.778 ≈ 106.7.
            float newX = (((x * 480)/800) * Screen.width / Screen.height);
            loading.transform.localPosition = new Vector3(newX, loading.transform.localPosition.y, loading.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Runs when the label tween finishes. It plays the ignition sound and unpauses the car and
    /// timer, then moves the label again; two seconds later that tween calls f2.
    /// </summary>
    public void f1()
    {
        iTween.MoveTo(label, iTween.Hash("y", Utils.getX(2), "easetype", "easeInOutBack", "delay", 2.0f, "oncomplete", "f2", "oncompletetarget", this.gameObject));
        audio.PlayOneShot(sound_ignition);
        ResumeGame();
    }
    /// <summary>
    /// Starts the run: it tells the car controller to go, starts the game timer and sets
    /// isGameStarted, which allows pausing from then on.
    /// </summary>
    private void f2()
    {
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
        gameTimer.StartTime();
        isGameStarted = true;
        coin = GameObject.Find("Coin");
        coinScript = coin.GetComponent<CoinScript>();
        coinScript.Coin_Tick += Coin_Tick;
        // The coin script gets its own timer. Its length comes from CoinDelay_Array, for example
        // 10 for scene 4.
        coinScript.SetTimer(CreateTimer(CoinDelay_Array[level - 4]));
    }

    /// <summary>
    /// Stores the count the coin script reports. The new value replaces the old one rather than
    /// adding to it.
    /// </summary>
    private void Coin_Tick(int coins) {
        totalcoins = coins;
    }

    private void Audio_Star() {
        audio.PlayOneShot(sound_star);
    } 
  
    /// <summary>
    /// Lives are used only in scenes 9 to 23; in other scenes this returns false, so a crash never
    /// ends the game there. Example: life 1 drops to 0, the bar plays its animation and the method
    /// returns true. At 0 it returns true again without going below 0.
    /// </summary>
    private bool DecreaseLife() {
        if (level > 8 && level <= 23) {
            if (life > 0) {
                life--;
                lifebar.Animate(4, prefab_timer);                
            }

            if (life <= 0) {                
                return true;
            }
        }
        return false;        
    }
    
    void button_k() {        
    }

    /// <summary>
    /// Saves progress, shows the loading screen and closes the dialog. It then offers a car unlock
    /// or loads the next scene.
    /// </summary>
    private void Button_Next_OnClick() {
        AdMob.showInterstitial();
        PlayerPrefs.Save();
        loading.SetActive(true);
        Play_ButtonClickSound();
        gameOverDialog.Hide();
        loadCarUnlockDialog();
    }

	/// <summary>
	/// Used by both the game-over dialog and the pause menu. After a game over it also pauses the
	/// timer and sets the car's pause state to false before reloading the same scene.
	/// </summary>
	private void Button_Restart_OnClick() {
        Play_ButtonClickSound();
        AdMob.showInterstitial();
        if (isGameOver) {
            loading.SetActive(true);
            gameOverDialog.Hide();
            gameTimer.Pause();
            StopGameObjects(false);
            Application.LoadLevel(Application.loadedLevel);                            
        }
        else {
            loading.SetActive(true);
            gamegui = true;
            rotate.stopsteer = true;
            Play_ButtonClickSound();
            Application.LoadLevel(Application.loadedLevel);
            pausedalog.SetActive(false);
        }
	}    
    
    /// <summary>
    /// Reloads the current scene from the restart confirmation.
    /// </summary>
    private void Restart_Button_Yes_OnClick() {
        AdMob.showInterstitial();
        loading.SetActive(true);
        gamegui = true;
        rotate.stopsteer = true;
        Play_ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Closes the restart confirmation and shows the pause menu again.
    /// </summary>
    private void Restart_Button_No_OnClick() {
        AdMob.showInterstitial();
        Play_ButtonClickSound();
        restartDialog.Hide();
        pausedalog.SetActive(true);
    }

    /// <summary>
    /// After a game over it goes straight to scene 0. During play it opens the exit confirmation
    /// instead and hides the HUD and the pause menu.
    /// </summary>
    private void Button_MainMenu_OnClick() {
        Play_ButtonClickSound();
        AdMob.showInterstitial();
        if (isGameOver) {
            loading.SetActive(true);
            // The rateus counter goes up by one on each exit to the menu, for example 0 becomes 1.
            // A stored -1 is left as it is.
            if (PlayerPrefs.GetInt("rateus",0) !=-1)
            {
                PlayerPrefs.SetInt("rateus", (PlayerPrefs.GetInt("rateus", 0)+1));
            }
            PlayerPrefs.SetInt("ad_flag", 2);
            PlayerPrefs.Save();            
            Application.LoadLevel(0);
        }
        else {
            exitDialog.Show();
            gamegui = false;
            pausedalog.SetActive(false);
        }
    }
    /// <summary>
    /// Closes the pause menu, clears the paused flag and unpauses the car and the game timer.
    /// </summary>
    private void Button_Resume_OnClick() {
        rotate.stopsteer = true;
        gamegui = true;
        Play_ButtonClickSound();
        pausedalog.SetActive(false);
        isGamePaused = false;
        ResumeGame();
    }

    /// <summary>
    /// Does nothing before f2 has started the run. Update also calls it when Escape is pressed
    /// during play.
    /// </summary>
    private void MainMenu_Button_Pause_OnClick() {
		if (isGameStarted) {
            gamegui = false;
            Play_ButtonClickSound();
            rotate.stopsteer = false;
            pausedalog.SetActive(true);
            PlayerPrefs.SetInt("pause", 1);
            isGamePaused = true;        
			PauseGame();
		}
    }

    /// <summary>
    /// Same exit steps as the game-over branch of Button_MainMenu_OnClick: update the rateus
    /// counter, set ad_flag, save and load scene 0.
    /// </summary>
    private void Exit_Button_Yes_OnClick() {
        AdMob.showInterstitial();
        loading.SetActive(true);
        Play_ButtonClickSound();
        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", (PlayerPrefs.GetInt("rateus", 0) + 1));
        }
        PlayerPrefs.SetInt("ad_flag", 2);
        PlayerPrefs.Save();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Closes the exit confirmation and shows the pause menu again.
    /// </summary>
    private void Exit_Button_No_OnClick() {
        AdMob.showInterstitial();
        Play_ButtonClickSound();
        exitDialog.Hide();
        pausedalog.SetActive(true);
    }

	/// <summary>
	/// PauseGame and ResumeGame always change the game timer and the car's pause state together.
	/// </summary>
	private void PauseGame() {
		gameTimer.Pause();
		StopGameObjects(true);
	}

	private void ResumeGame() {
        gameTimer.Resume();
		StopGameObjects(false);
	}

	/// <summary>
	/// Sends Pause with the flag to the car's Rotation and CarController components: true freezes
	/// the car, false lets it move.
	/// </summary>
	private void StopGameObjects(bool stop) {
        selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
        selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
	}

    private void RateUs_Button_Sure_OnClick() {
        Play_ButtonClickSound();
    }

    private void Button_Continue_OnClick() {
        Play_ButtonClickSound();
    }

    /// <summary>
    /// val 0 is a crash, val 1 a finish and val 2 a failure. The score is worked out first,
    /// whichever case it is, and any other val only saves the preferences.
    /// </summary>
    public void SetGameOverWithCrash(int val) {
        // Saves the elapsed time as text and as minutes and seconds. For example, 125 gives "125
        // sec", mm 2 and ss 5.
        int elapsedTime = gameTimer.GetElapsedTime();
        PlayerPrefs.SetString("time", elapsedTime + " sec");
        PlayerPrefs.SetInt("mm",  (elapsedTime / 60));
        PlayerPrefs.SetInt("ss", elapsedTime % 60);
        Handheld.Vibrate();

        // Score = (scene - 3) * 100 + time bonus + car score. The time bonus is (worst time -
        // elapsed) / 60 * 100, cut to an integer, and it is negative once elapsed passes the worst
        // time. Example: scene 4, worst 30, elapsed 18 gives 100 + 20 + carscore.
        int formula_level = ((Application.loadedLevel - 3) * 100);
        float formula_time = (Level_WorstTime[Application.loadedLevel - 4] - elapsedTime) / 60.0f * 100;
        int formula_car = PlayerPrefs.GetInt("carscore");
        int[] formula_life = { 25, 50, 100, 100, 100, 100 };
        // The first five levels get no life bonus. Later levels add formula_life[life - 1], for
        // example 100 for 3 lives, or formula_life[0] when no lives are left.
        if ((Application.loadedLevel - 4) <= 4) {
            formula = formula_level + (int)formula_time + formula_car;
        }
        else {
            if (life > 0) {
                 formula = formula_level + (int)formula_time + formula_life[life - 1] + formula_car;                
            }
            else {
                formula = formula_level + (int)formula_time + formula_life[0] + formula_car;                
            }
        }

        // A crash always shakes the camera. The game ends only when DecreaseLife reports that no
        // lives are left; then the car is frozen and the level's cash record is set to 0.
        if (val == 0) {
            audio.PlayOneShot(sound_crash);
            iTween.ShakeRotation(this.gameObject, iTween.Hash("x",1.0f,"y",1.0f,"time",1.0f));
            iTween.ShakePosition(this.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
            if (DecreaseLife()) {
                selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
                StopGameObjects(true);
                isCrashed = true;
                isGameOver = true;
                gameOverDialog.Show(val, 0);
                audio.PlayOneShot(sound_fail);
                PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
                PlayerPrefs.Save();
            }               
        }
        else if (val == 1) {
            // A finish pays formula * 10 into the saved cash. It raises "levels" to the next level
            // number if that is higher, so scene 4 lifts a stored 1 to 2.
            StopGameObjects(true);
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + formula*10);
            if (PlayerPrefs.GetInt("levels",1) <= Application.loadedLevel - 3)
            {
                PlayerPrefs.SetInt("levels", (Application.loadedLevel - 3)+1);
            }

            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), formula * 10);
            PlayerPrefs.Save();
            isGameOver = true;
            isCrashed = false;
			// Star thresholds: up to fromTime earns 3 stars, up to the midpoint between fromTime
			// and toTime earns 2, and anything slower earns 1. Scene 4: 4 * 17 = 68 and 4 * 30 =
			// 120, so the midpoint is 68 + 26 = 94, and an elapsed time of 80 gets 2 stars.
			int fromTime = 4*Level_BestTime[level-4];
			int toTime = 4*Level_WorstTime[level-4];

            // -1 means no best time is stored yet, so the first finish is saved. After that a
            // record is replaced only by a smaller time.
            if (PlayerPrefs.GetInt("time_level" + (Application.loadedLevel - 4), -1) == -1) {
                PlayerPrefs.SetInt("time_level" + (Application.loadedLevel - 4), elapsedTime);
                PlayerPrefs.Save();
            }
            if (elapsedTime < PlayerPrefs.GetInt("time_level" + (Application.loadedLevel - 4), 0)) {
                PlayerPrefs.SetInt("time_level" + (Application.loadedLevel - 4), elapsedTime);
                PlayerPrefs.Save();
            }        

			if (elapsedTime <= fromTime) {
                gameOverDialog.Show(val, 3);                
                    // The box reward applies only from level index 5 up, when at least one coin
                    // was collected and the stored box tier is lower. The full amount for the new
                    // tier, here 300, is added to the saved coins.
                    if ((level - 4) >= 5 && PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 3 && totalcoins >= 1) {
                        PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 3);
                        PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 300);
                        PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 300));
                    }
                    // The stored star count is only ever raised, never lowered.
                    if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 3) {
                        PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 3);
                    }
			}
			else if (elapsedTime <= fromTime + (toTime-fromTime)/2) {
                gameOverDialog.Show(val, 2);
                    if ((level - 4) >= 5 && PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 2 && totalcoins >= 1) {
                        PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 2);
                        PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 200);
                        PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 200));
                    }
                    if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 2) {
                        PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 2);
                    }
			}
			else if (elapsedTime > fromTime + (toTime - fromTime) / 2) {
                gameOverDialog.Show(val, 1);
                    if ((level - 4) >= 5 && PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 1 && totalcoins >= 1) {
                        PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 1);
                        PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 100);
                        PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 100));
                    }
                    // The guard holds only for a stored 0 or 1, so writing 1 never lowers a better
                    // result.
                    if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 2) {
                        PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 1);
                    }
			}
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            PlayerPrefs.Save();
            audio.PlayOneShot(sound_win);
        }
        else if (val == 2) {
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
            PlayerPrefs.Save();
            audio.PlayOneShot(sound_fail);
            StopGameObjects(true);
            isGameOver = true;
            gameOverDialog.Show(val, 0);
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
        }
        PlayerPrefs.Save();       
    }

    /// <summary>
    /// Steps the game-over dialog each frame while it is shown. Escape opens the pause menu until
    /// the game is over.
    /// </summary>
    void Update() {
        if (gameOverDialog.isShown) {
            gameOverDialog.Update();
        }
        if (!isGameOver && Input.GetKeyDown(KeyCode.Escape)) {
            MainMenu_Button_Pause_OnClick();
        }

	}

    /// <summary>
    /// Clones the Timer template, sets the clone's duration and returns its Timer component.
    /// </summary>
    private Timer CreateTimer(int delay_) {
        GameObject obj = (GameObject)GameObject.Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer timerScript = (Timer)obj.GetComponent("Timer");
        timerScript.SetTimeDuration(delay_);
        return timerScript;
    }

    /// <summary>
    /// Same as CreateTimer but for the GameTimer template. Start uses it once to make the level
    /// clock.
    /// </summary>
    private GameTimer CreateGameTimer(int delay_) {
        GameObject obj = (GameObject)GameObject.Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
        GameTimer timerScript = (GameTimer)obj.GetComponent("GameTimer");
        timerScript.SetTimeDuration(delay_);
        return timerScript;
    }

    /// <summary>
    /// Later draws appear on top of earlier ones. Each open dialog first covers the screen with the
    /// see-through background, and the car hint is drawn last.
    /// </summary>
    void OnGUI() {
        if (gamegui)
        {
            gameGUI.OnGUI();
        }
        GUI.skin = skin_font;
        // HUD cash value. It is followed by the life count, shown only while the life bar is
        // active.
        GUI.Label(new Rect(Utils.getX(70), Utils.getY(78), 200, 100), string.Empty + totalcash);
        if (lifebar.IsActive())
        {
            GUI.Label(new Rect(Utils.getX(630), Utils.getY(57), 200, 100), "x " + life);
        }
        
        GUI.depth = 1;
        if (gameOverDialog.isShown) {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            gameOverDialog.OnGUI();
        }

        

        if (pauseDialog.isShown) {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            pauseDialog.OnGUI();
        }

        if (exitDialog.isShown) {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            exitDialog.OnGUI();
        }

        if (restartDialog.isShown) {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            restartDialog.OnGUI();
        }

        // While the confirmation dialog is open it is drawn instead of the unlock panel. Once it
        // is hidden, the panel comes back whenever showUnlockDialog is above 0.
        if (unlockCarDialog != null) {
            if (unlockCarDialog.isShown) {
                unlockCarDialog.OnGUI();
            }
            else {
                if (showUnlockDialog > 0) {
                    GUI_CarUnlock();
                }
            }
        }

        if (showHintDialog)
        {
            GUI_CarHint();
        }

    }

    /// <summary>
    /// Picks a car hint from the last character of the car's name, read as a digit. int.Parse
    /// throws if that character is not a digit.
    /// </summary>
    void LoadHintDialog() {        
        texture_Car = null;
       
        skin_font_hint = (GUISkin)Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
        skin_font_hint.label.fontSize = (int) Utils.getX(20);

        int currentLv = Application.loadedLevel - 4;
        int index = int.Parse(selectedCar.name[selectedCar.name.Length-1].ToString());        
        // The branches are checked in order. Example: "car1" at level index 7 shows taxi2. Because
        // the second branch takes every index below 3 past level index 9, the third branch is
        // reached only with index 3 past level index 16.
        if (index<2 && currentLv>4 && currentLv <= 9) {
            texture_Car = (Texture2D)Resources.Load("Help/taxi2", typeof(Texture2D));  
            showHintDialog = true;
        }
        else if (index<3 && currentLv>9) {
            texture_Car = (Texture2D)Resources.Load("Help/taxi3", typeof(Texture2D));  
            showHintDialog = true;
        }
        else if (index<4 && currentLv>16){
            texture_Car = (Texture2D)Resources.Load("Help/taxi4", typeof(Texture2D));
            showHintDialog = true;
        }

        // With a hint, play stays paused until the hint's OK button starts the label tween that
        // leads to f1. Without one, the tween starts here and calls f1 when it finishes.
        if (showHintDialog) {            
            button_Ok = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_Ok", typeof(GUISkin));
            button_GetIt = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_GetIt", typeof(GUISkin));
            texture_dialog_carHint = (Texture2D)Resources.Load("Help/dialog_can_hint", typeof(Texture2D));
            PauseGame();
            PlayerPrefs.SetInt("level_play_count" + level, 0);           
        }
        else {
            PauseGame();
            float value = 0.2f;
            label.transform.localPosition = new Vector3(value, label.transform.localPosition.y, label.transform.localPosition.z);
            iTween.MoveTo(label, iTween.Hash("y", Utils.getX(value), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.gameObject));
        }
        
    }

    /// <summary>
    /// Passes the saved cash and coins to CarSelectionSceneScript.checkCarUnlock. A non-empty name
    /// opens the unlock panel, whose details come from the checkCarUnlock_ keys in PlayerPrefs; an
    /// empty one loads the next scene.
    /// </summary>
    void loadCarUnlockDialog() {
        if ((unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("coins"))) != string.Empty)
        {            
            showUnlockDialog = 1;
            texture_dialog_carUnlock = (Texture2D)Resources.Load("Help/dialog_can_unlock", typeof(Texture2D));
            texture_dialog_useit = (Texture2D)Resources.Load("Help/dialog_useit", typeof(Texture2D));
            button_UnlockIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt", typeof(GUISkin));
            button_Dismiss = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss", typeof(GUISkin));
            button_UseIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt", typeof(GUISkin));
            button_Later = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Later", typeof(GUISkin));
            texture_Car = (Texture2D)Resources.Load("Help/" + PlayerPrefs.GetString("checkCarUnlock_Name"), typeof(Texture2D));  
            unlockedCash = PlayerPrefs.GetInt("checkCarUnlock_Cash");
            unlockedCoins = PlayerPrefs.GetInt("checkCarUnlock_Coins");
            unlockCarDialog = new UnlockCarDialog();
            unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
            unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
        }
        else
        {                       
            Application.LoadLevel(Application.loadedLevel + 1);         
        }   
    }

    /// <summary>
    /// Marks the car as owned under its name and its "car" number, and takes away its price. A
    /// balance below 0 is stored as 0, so cash 500 with a price of 800 is stored as 0, and
    /// totalcash also becomes 0 for the HUD.
    /// </summary>
    public void UnlockCar_Yes_OnClick()
    {
        audio.PlayOneShot(sound_coinMixer); 
        PlayerPrefs.SetInt(unlockedName, 1);
        totalcash = PlayerPrefs.GetInt("cash") - unlockedCash;
        totalcoins = PlayerPrefs.GetInt("coins") - unlockedCoins;
        PlayerPrefs.SetInt("cash", totalcash < 0 ? totalcash = 0 : totalcash);
		PlayerPrefs.SetInt("coins", totalcoins < 0 ? totalcoins = 0 : totalcoins);
        PlayerPrefs.SetInt("car" + PlayerPrefs.GetInt("checkCarUnlock_car"), 1);
        // State 2 switches the panel to the "use it" view once the confirmation dialog hides.
        showUnlockDialog = 2;
		PlayerPrefs.Save();
        unlockCarDialog.Hide();
    }

    /// <summary>
    /// Closes the confirmation only. showUnlockDialog stays 1, so the unlock offer is drawn again.
    /// </summary>
    public void UnlockCar_No_OnClick()
    {
        unlockCarDialog.Hide();
        Play_ButtonClickSound();
    }

    /// <summary>
    /// Both states are centred using the unlock texture's scaled size. For example, with a screen
    /// 1280 wide and a scaled width of 600, xPos is 340.
    /// </summary>
    void GUI_CarUnlock() {        
        float xPos = Screen.width / 2 - Utils.getX(texture_dialog_carUnlock.width) / 2;
        float yPos = Screen.height / 2 - Utils.getY(texture_dialog_carUnlock.height) / 2;
        
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        if (showUnlockDialog == 1) {            
            GUI.DrawTexture(new Rect(xPos, yPos, Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);
            GUI.DrawTexture(new Rect(xPos + Utils.getX(45), yPos + Utils.getY(100), Utils.getX(texture_Car.width), Utils.getY(texture_Car.height)), texture_Car);
            GUI.skin = button_Dismiss;        
            // Dismiss in either state moves on to the next scene without changing the active car.
            if (GUI.Button(new Rect(xPos + Utils.getX(240), yPos + Utils.getY(195), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)) {
                Play_ButtonClickSound();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            
            GUI.skin = button_UnlockIt;
            if (GUI.Button(new Rect(xPos + Utils.getX(70), yPos + Utils.getY(195), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty))
            {
                Play_ButtonClickSound();
                showHintDialog = false;
                unlockCarDialog.Show();
            }

            GUI.skin = skin_font_hint;
            // Sets the font size each frame before drawing the price labels.
            skin_font_hint.label.fontSize = (int)Utils.getX(12);
            GUI.Label(new Rect(xPos + Utils.getX(300), yPos + Utils.getY(144), 200f, 100), string.Empty + unlockedCash);
            GUI.Label(new Rect(xPos + Utils.getX(290), yPos + Utils.getY(100), 200f, 100), string.Empty + unlockedCoins);
        }
        else if (showUnlockDialog == 2) {            
            GUI.DrawTexture(new Rect(xPos, yPos, Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);
            GUI.skin = button_Dismiss;
            if (GUI.Button(new Rect(xPos + Utils.getX(240), yPos + Utils.getY(195), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty))
            {
                Play_ButtonClickSound();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            GUI.skin = button_UseIt;
            // Copies the unlocked car's saved settings into the active car's preference keys, then
            // loads the next scene with it.
            if (GUI.Button(new Rect(xPos + Utils.getX(70), yPos + Utils.getY(195), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty))
            {
                Play_ButtonClickSound();
                showHintDialog = false;
                Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
                PlayerPrefs.SetString("selected_car", PlayerPrefs.GetString("checkCarUnlock_selected_car"));
                PlayerPrefs.SetInt("steer", PlayerPrefs.GetInt("checkCarUnlock_steer"));
                PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("checkCarUnlock_engine"));
                PlayerPrefs.SetInt("carscore", PlayerPrefs.GetInt("checkCarUnlock_carscore"));
                PlayerPrefs.SetInt("fourwheeldrive", PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));
                PlayerPrefs.Save();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }   
    }

    /// <summary>
    /// OK closes the hint and clears the unlock state, then tweens the label. When the tween
    /// finishes, f1 resumes play and later starts the run.
    /// </summary>
    void GUI_CarHint() {
        float xPos = Screen.width / 2 - Utils.getX(texture_dialog_carHint.width) / 2;
        float yPos = Screen.height / 2 - Utils.getY(texture_dialog_carHint.height) / 2;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        GUI.DrawTexture(new Rect(xPos, yPos, Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
        GUI.DrawTexture(new Rect(xPos + Utils.getX(55), yPos + Utils.getY(120), Utils.getX(texture_Car.width), Utils.getY(texture_Car.height)), texture_Car);
        GUI.skin = button_Ok;
        if (GUI.Button(new Rect(Screen.width / 2 - Utils.getX(button_Ok.button.active.background.width) / 2, yPos+Utils.getY(188), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), string.Empty))
        {            
            Play_ButtonClickSound();
            showHintDialog = false;
            showUnlockDialog = 0; 
            iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.gameObject));
        }
        
    } 

    #region Sound Controller
    /// <summary>
    /// Plays the click through the AudioSource added in Start.
    /// </summary>
    void Play_ButtonClickSound() {
        audio.PlayOneShot(sound_touch);
    }
    #endregion

}
