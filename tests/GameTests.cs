/*
 * Xunit tests that play the game by passing text commands such as "click", "wait", "put", "press",
 * "set" and "scene" to Session.Do. They then check saved preferences, GamePlayScript statics, the
 * loaded level, logged lines in PlayerLoop.lines and drawn items in PlayerLoop.screen. Every test
 * shares these statics, so parallel runs are switched off. The Game constructor puts them back to
 * a known start before each test: cleared preferences, five lives, the editor platform, an 800x480
 * screen and scene 2. It then empties the log, so the helpers only see what the test itself
 * caused.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in car selection, built by the example's scene code, from fresh preferences and
/// statics, and plays through the example's commands as a player would.
/// </summary>
public abstract class Game
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	protected Game()
	{
		PlayerPrefs.DeleteAll();
		// These statics outlive a test in the shared process, so a crash or game over left by one
		// test would otherwise carry into the next.
		GamePlayScript.life = 5;
		GamePlayScript.isGameOver = GamePlayScript.isGamePaused = GamePlayScript.isCrashed = false;
		MainMenuSceneScript.disableButtons = false;
		// Mouse input is the default; tests that need touches switch with the "platform Android"
		// command.
		PlayerLoop.platform = RuntimePlatform.WindowsEditor;
		// 800x480 is the layout base that Utils scales from, so most positions used by the tests
		// assume this size.
		Screen.SetResolution(800, 480, false);
		Scenes.Install();
		Do("scene 2");
		// Cleared after loading scene 2, so Printed never matches setup output.
		PlayerLoop.lines.Clear();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Session.Do(line);
	}

	/// <summary>
	/// Matches a substring anywhere in any logged line, so "interstitial" or "Sounds/car1" need not
	/// be the whole line.
	/// </summary>
	protected static bool Printed(string text) { return PlayerLoop.lines.Any(l => l.Contains(text)); }
	/// <summary>
	/// Labels are skipped and names match by suffix, so "Help/taxi3" or "Button_Ok" finds a button
	/// or image whatever path precedes it.
	/// </summary>
	protected static bool Shown(string name) { return PlayerLoop.screen.Any(d => d.kind != "label" && d.name.EndsWith(name)); }
	protected static int Count(string name) { return PlayerLoop.screen.Count(d => d.name == name); }
	/// <summary>
	/// Single throws when the name is drawn zero times or more than once.
	/// </summary>
	protected static Drawn Drawing(string name) { return PlayerLoop.screen.Single(d => d.name == name); }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	/// <summary>
	/// Find returns null for a missing object, so this throws instead of returning null.
	/// </summary>
	protected static T Of<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static WheelCollider Wheel(int n) { return Of<WheelCollider>("wheel" + n); }
}

public class CarSelection : Game
{
	[Fact]
	public void PlaySavesTheChosenCarAndAsksForTheLevelSelection()
	{
		Do("click Button_Play");
		Assert.Equal("taxi1", PlayerPrefs.GetString("selected_car"));
		// These are the values saved for taxi1, the car shown first.
		Assert.Equal(new[] { 20, 50, 250, 0 }, new[] { Pref("steer"), Pref("engine"), Pref("carscore"), Pref("fourwheeldrive") });
		Assert.Equal("Level Selection Scene", Application.loadedLevelName);
		// From level 9 on, the loading panel shows and OnGUI asks for the scene.
		Do("scene 2", "set level 10", "click Button_Play");
		Assert.Equal("Level Selection Scene", Application.loadedLevelName);
	}

	[Fact]
	public void NextReachesLockedCarsWhoseUnlockChargesOrSaysWhatIsShort()
	{
		// The scene is reloaded after the "set" commands so car selection reads the new cash and
		// coins. Unlocking the first Next car takes 40000 down to 9000 and leaves the coins at
		// 5000.
		Do("set cash 40000", "set coins 5000", "scene 2", "click Button_Next", "click Button_Play");
		Assert.True(Shown("Dialog_Unlock_Car"));
		Do("click Button_Yes");
		Assert.Equal(new[] { 1, 9000, 5000 }, new[] { Pref("car2"), Pref("cash"), Pref("coins") });
		// The next car costs more than the 9000 left, so the cash dialog appears instead of a
		// charge.
		Do("click Button_Next", "click Button_Play", "click Button_Yes");
		Assert.True(Shown("Dialog_Not_Enough_Cash"));
		Do("click Button_Ok");
		Assert.False(Shown("Dialog_Not_Enough_Cash"));
		// Cash is plentiful but 100 coins is too few for the third car, so the coin dialog appears
		// and car3 stays locked.
		Do("set cash 400000", "set coins 100", "scene 2", "click Button_Next", "click Button_Next", "click Button_Play", "click Button_Yes");
		Assert.True(Shown("Dialog_NoCoins"));
		Do("click Button_Later");
		Assert.False(Shown("Dialog_NoCoins"));
		Assert.Equal(0, Pref("car3"));
	}

	[Fact]
	public void BackLoadsTheMainMenuAfterTheTweenAndEscapeAsksForAnAd()
	{
		Do("key Escape");
		Assert.True(Printed("interstitial"));
		// After 0.5 s the scene is still 2, and one second later the main menu is loaded, so the
		// load waits for the Back tween to finish.
		Do("click Button_Back", "wait 0.5");
		Assert.Equal(2, Application.loadedLevel);
		Do("wait 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheCarTurnsOnABackgroundThatFillsTheScreen()
	{
		float before = GameObject.Find("taxi1").transform.rotation.eulerAngles.y;
		Do("wait 0.1");
		Assert.NotEqual(before, GameObject.Find("taxi1").transform.rotation.eulerAngles.y);
		Rect inset = Of<GUITexture>("background").pixelInset;
		// The inset is centred on the screen: minus half of 800x480 for x and y, and the full size
		// for width and height.
		Assert.Equal(new[] { -400f, -240, 800, 480 }, new[] { inset.x, inset.y, inset.width, inset.height });
	}

	[Fact]
	public void CheckCarUnlockOffersThePriciestAffordableLockedCar()
	{
		// With 80000 cash and 1300 coins, taxi3 is returned and its 70000 and 1200 price is saved
		// with car number 3.
		Assert.Equal("taxi3", CarSelectionSceneScript.checkCarUnlock(80000, 1300));
		Assert.Equal(new[] { 70000, 1200, 3 }, new[] { Pref("checkCarUnlock_Cash"), Pref("checkCarUnlock_Coins"), Pref("checkCarUnlock_car") });
		PlayerPrefs.SetInt("car3", 1);
		Assert.Equal("taxi2", CarSelectionSceneScript.checkCarUnlock(80000, 1300));
		// When nothing is affordable, "" is returned and the saved offer is cleared, so a stale
		// offer cannot remain.
		Assert.Equal("", CarSelectionSceneScript.checkCarUnlock(1000, 0));
		Assert.Equal("", PlayerPrefs.GetString("checkCarUnlock_Name"));
		Assert.Equal(0, Pref("checkCarUnlock_Cash"));
	}

	[Fact]
	public void UtilsScalesTheLayoutToTheScreen()
	{
		Screen.SetResolution(1280, 720, false);
		// 1280 / 800 = 1.6 and 720 / 480 = 1.5, so 100 layout units become 160 and 150 pixels.
		Assert.Equal(160, Utils.getX(100));
		Assert.Equal(150, Utils.getY(100));
	}
}

public class Level : Game
{
	public Level()
	{
		// Play saves the selected car's values before any level is loaded, so every level test
		// drives taxi1 with them unless the test changes it.
		Do("click Button_Play");
	}

	/// <summary>Loads the level, answers a car hint, and waits out the intro.</summary>
	static void Start(string level)
	{
		Do("scene " + level, "wait 0.1");
		// A car hint blocks the level until Ok, so it is answered before waiting out the intro.
		if (Shown("Button_Ok")) Do("click Button_Ok");
		Do("wait 4.5");
	}

	static void Finish(string level)
	{
		Start(level);
		// Leaving the car at (0, 1, 40) for 11 s lets the level's completion bar run out, which is
		// what "StayingOnTheSpot" checks.
		Do("put " + PlayerPrefs.GetString("selected_car") + " 0 1 40", "wait 11");
	}

	/// <summary>
	/// The timer is found by the name Unity gives an instantiated prefab.
	/// </summary>
	static GameTimer Timer { get { return Of<GameTimer>("GameTimer(Clone)"); } }

	[Fact]
	public void TheIntroRunsBeforeTheControlsAndTheRunTimer()
	{
		Do("scene Level5", "click Button_Pause", "press Gas", "wait 0.2");
		// During the intro, Pause opens no dialog and Gas gives no torque.
		Assert.Null(GameObject.Find("pausedalog"));
		Assert.Equal(0, Wheel(2).motorTorque);
		Do("release", "wait 4.5");
		Assert.True(Printed("Sounds/car1"));
		Do("press Gas", "wait 2");
		Assert.Equal(40, Wheel(2).motorTorque, 3);
		// The timer only starts after the intro, so 2 s of driving reads between 1 and 2.
		Assert.InRange(Timer.GetElapsedTime(), 1, 2);
		Do("release");
	}

	[Fact]
	public void PedalsAndGearDriveTheWheelsByMouseAndTouch()
	{
		Do("set fourwheeldrive 1");
		Start("Level5");
		Do("press Gas", "wait 0.1");
		// With four-wheel drive all wheels get the motor torque.
		Assert.All(Enumerable.Range(0, 4), n => Assert.Equal(40, Wheel(n).motorTorque, 3));
		Do("release", "click Gearlevel", "press Gas", "wait 0.1");
		// Gearlevel switches to reverse, so the same pedal gives negative torque.
		Assert.Equal(-40, Wheel(3).motorTorque, 3);
		Do("press Break");
		Assert.All(Enumerable.Range(0, 4), n => Assert.Equal(135, Wheel(n).brakeTorque, 3));
		// Braking takes the motor torque away while it applies brake torque.
		Assert.All(Enumerable.Range(0, 4), n => Assert.Equal(0, Wheel(n).motorTorque));
		Do("release");
		Assert.Equal(0, Wheel(0).brakeTorque);
		Do("set fourwheeldrive 0", "platform Android");
		Start("Level5");
		Do("touch 1 Gas", "wait 0.1");
		// Without four-wheel drive, wheel 0 gets nothing and wheel 2 is driven; lifting the touch
		// takes the torque away.
		Assert.Equal(0, Wheel(0).motorTorque);
		Assert.Equal(40, Wheel(2).motorTorque, 3);
		Do("untouch 1", "wait 0.1");
		Assert.Equal(0, Wheel(2).motorTorque);
	}

	[Fact]
	public void TheWheelSteersWithinItsBoundsRecentresAndFreezesOnPause()
	{
		Start("Level5");
		CarController car = Of<CarController>("taxi1");
		// The touch starts at the wheel centre (95, 385) and drags straight down.
		Do("press 95 385", "move 95 460");
		Assert.Equal(90 / car.divider, car.steer, 3);
		// A full turn around the centre ends at 20 rather than growing with the angle turned.
		Do("move 20 385", "move 95 310", "move 170 385", "move 95 460");
		Assert.Equal(20, car.steer, 3);
		Do("release");
		Assert.Equal(0, car.steer);
		// Escape pauses the game, so the later drag is ignored and the steer keeps its value.
		Do("press 95 385", "move 95 460", "key Escape", "move 20 385", "release");
		Assert.Equal(90 / car.divider, car.steer, 3);
	}

	[Fact]
	public void CrashesCostLivesFromLevel9AndTheLastOrARolloverEndsTheRun()
	{
		Start("Level5");
		Do("put taxi1 10 1 10", "wait 0.1");
		// Level5 is below level 9, so the same collision costs no life.
		Assert.Equal(5, GamePlayScript.life);
		Assert.False(GamePlayScript.isGameOver);
		Start("Level10");
		// The second hit follows the first by 0.1 s and costs nothing, so five lives drop only to
		// four.
		Do("put taxi1 10 1 10", "wait 0.1", "put taxi1 0 1 0", "wait 0.1", "put taxi1 10 1 10", "wait 0.1");
		Assert.Equal(4, GamePlayScript.life);
		string frame = Drawing("GamePlay/lifebar").text;
		Do("wait 1");
		Assert.Contains(PlayerLoop.screen, d => d.text == "x 4");
		// The life bar text keeps changing after the loss, while "x 4" shows the count.
		Assert.NotEqual(frame, Drawing("GamePlay/lifebar").text);
		for (int life = 3; life >= 0; life--)
		{
			// With 0.6 s between hits, each one costs a life, and the fifth loss ends the run at
			// zero.
			Do("put taxi1 0 1 0", "wait 0.6", "put taxi1 10 1 10", "wait 0.1");
			Assert.Equal(life, GamePlayScript.life);
		}
		Assert.True(Shown("gameover dialog"));
		// Start does not reset lives, so the test restores them by hand.
		GamePlayScript.life = 5;
		Start("Level10");
		// Dropping the car to y = -1.6 counts as a rollover and ends the run at once, whatever the
		// lives.
		Do("put taxi1 0 -1.6 0", "wait 0.1");
		Assert.True(GamePlayScript.isGameOver);
		Assert.True(Shown("gameover dialog"));
	}

	[Fact]
	public void StayingOnTheSpotDrainsTheBarAndFinishesTheLevel()
	{
		Start("Level5");
		Do("put taxi1 0 1 40", "wait 1");
		float width = Drawing("GamePlay/loading2").rect.width;
		Assert.InRange(width, 1, 115);
		Do("wait 10.5");
		Assert.True(Shown("gamecomplete dialog") && Shown("Button_Next"));
		Assert.Equal(3, Count("Game Over/texture_star1"));
		int time = Pref("ss");
		// Example: a time of 12 gives (500 + 80 + 250) * 10 = 8300, where 80 = (60 - 12) / 60 *
		// 100 and 250 is carscore.
		Assert.Equal((500 + (int)((60 - time) / 60f * 100) + 250) * 10, Pref("cash"));
		// Level5 stores its results under index 4.
		Assert.Equal(new[] { 3, time, 6 }, new[] { Pref("level_star4"), Pref("time_level4"), Pref("levels") });
	}

	[Fact]
	public void FromLevel6TheCashFormulaAddsALifeBonus()
	{
		Finish("Level6");
		int time = Pref("ss");
		// With five lives the bonus is 100, and the time part counts from 30 instead of 60.
		Assert.Equal((600 + (int)((30 - time) / 60f * 100) + 100 + 250) * 10, Pref("cash"));
		GamePlayScript.life = 0;
		Finish("Level6");
		// At zero lives the bonus is 25; this run's cash is also saved under cash_level5.
		Assert.Equal((600 + (int)((30 - Pref("ss")) / 60f * 100) + 25 + 250) * 10, Pref("cash_level5"));
	}

	[Fact]
	public void StarBandsMeetAtTheirEdgesAndTheBestTimeIsKept()
	{
		// Level5: 3 stars up to 4 x 18 = 72 s, 2 up to the midpoint 156 s, then 1.
		foreach (int[] band in new[] { new[] { 72, 3 }, new[] { 73, 2 }, new[] { 156, 2 }, new[] { 157, 1 } })
		{
			Start("Level5");
			while (Timer.GetElapsedTime() < band[0]) PlayerLoop.Frame();
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
			Do("wait 2");
			Assert.Equal(band[1], Count("Game Over/texture_star1"));
		}
		// Later, slower runs leave the first 72 s, 3-star result in place.
		Assert.Equal(new[] { 72, 3 }, new[] { Pref("time_level4"), Pref("level_star4") });
	}

	[Fact]
	public void TheGameTimerLeavesPausesOutAndEndsTheRunOnceAtFourTimesTheWorstTime()
	{
		Start("Level1");
		int elapsed = Timer.GetElapsedTime();
		Do("click Button_Pause", "wait 10");
		// Ten paused seconds add nothing to the timer.
		Assert.Equal(elapsed, Timer.GetElapsedTime());
		Do("click resume", "wait 110");
		Assert.False(Shown("timeup dialog"));
		// Moving to the finish spot does not beat the clock; time up comes at 120 s, four times
		// 30.
		Do("put taxi1 0 1 40", "wait 10");
		Assert.True(Shown("timeup dialog"));
		Assert.Equal("120 sec", PlayerPrefs.GetString("time"));
		Do("wait 5", "key Escape");
		// More waiting and Escape after time up play the fail sound only once and neither pause
		// nor complete the level.
		Assert.Equal(1, PlayerLoop.lines.Count(l => l.Contains("Sounds/fail")));
		Assert.False(Shown("gamecomplete dialog") || GamePlayScript.isGamePaused);
		Assert.Equal(0, Pref("cash_level0"));
		Do("click Button_Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ThePauseMenuResumesRestartsOrAsksBeforeLeaving()
	{
		Start("Level5");
		Do("click Button_Pause");
		Assert.True(GamePlayScript.isGamePaused);
		Do("click resume");
		Assert.False(GamePlayScript.isGamePaused);
		Assert.Null(GameObject.Find("pausedalog"));
		Do("click Button_Pause", "click restart", "wait 4.5");
		// Restart reloads the level, so two loads are logged, counting Start's.
		Assert.Equal(2, PlayerLoop.lines.Count(l => l.Contains("\"Level5\" loaded")));
		Do("click Button_Pause", "click mainmenu");
		Assert.True(Shown("Dialog_Exit"));
		Do("click Button_No");
		Assert.NotNull(GameObject.Find("pausedalog"));
		Do("click mainmenu", "click Button_Yes");
		Assert.Equal(0, Application.loadedLevel);
		// Leaving for the menu through the Yes answer saves rateus as 1.
		Assert.Equal(1, Pref("rateus"));
	}

	[Fact]
	public void TheResultDialogMovesOnRestartsOrLeavesAndUnlocksTheNextLevelOnce()
	{
		Finish("Level5");
		Assert.Equal(new[] { 1, 1 }, new[] { Pref("UnlockedLevel"), Pref("Level") });
		Do("click Button_Next", "wait 0.1");
		Assert.Equal(9, Application.loadedLevel);
		Finish("Level5");
		Do("click Button_Restart");
		// Start loaded Level5 twice and Restart once more.
		Assert.Equal(3, PlayerLoop.lines.Count(l => l.Contains("\"Level5\" loaded")));
		Finish("Level5");
		Do("click Button_Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheNextLevelAndTheBonusAreUnlockedOnlyWhenUnlockedLevelIsTheLevel()
	{
		Do("set UnlockedLevel 3", "set Level 1");
		Finish("Level5");
		// UnlockedLevel 3 differs from Level 1, so only Level rises and no bonus is stored.
		Assert.Equal(new[] { 3, 2, 0 }, new[] { Pref("UnlockedLevel"), Pref("Level"), Pref("checkCarUnlock_Cash") });
		Do("set Level 3");
		Finish("Level5");
		// Once both values are 3, both rise to 4 and the bonus value 999 is stored.
		Assert.Equal(new[] { 4, 4, 999 }, new[] { Pref("UnlockedLevel"), Pref("Level"), Pref("checkCarUnlock_Cash") });
		Finish("Level10");
		Assert.Equal(4, Pref("Level"));
		// Level10 leaves Level at 4 and offers no Next button.
		Assert.False(Shown("Button_Next"));
	}

	[Fact]
	public void TheCarOfferAfterALevelChargesTheSavedTotalsAndCanBeUsedOrDismissed()
	{
		Do("set cash 100000", "set coins 2000");
		Finish("Level2");
		int cash = Pref("cash");
		Do("click Button_Next");
		Assert.True(Shown("Help/taxi3"));
		Do("click Button_UnlockIt", "click Button_Yes");
		// From 2000 coins, 1200 are taken, leaving 800; the cash drops by 70000 from the total
		// saved by the level.
		Assert.Equal(new[] { cash - 70000, 800, 1 }, new[] { Pref("cash"), Pref("coins"), Pref("car3") });
		Do("click Button_UseIt");
		// Use It selects taxi3, saving its steer of 28, and loads level 6.
		Assert.Equal(new object[] { "taxi3", 28, 6 }, new object[] { PlayerPrefs.GetString("selected_car"), Pref("steer"), Application.loadedLevel });
		Finish("Level2");
		Do("click Button_Next", "click Button_Dismiss");
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal(0, Pref("car2"));
	}

	[Fact]
	public void APickedCoinPaysBoxCoinsOncePerTierAndALeftCoinVanishes()
	{
		for (int run = 0; run < 2; run++)
		{
			Start("Level6");
			Do("put taxi1 0 1 20", "wait 0.2", "put taxi1 0 1 40", "wait 11");
			Assert.Equal(300, Pref("coins"));
			// 300 coins are paid on both runs, and the grab sound is logged only once sound has
			// been switched on.
			Assert.Equal(run == 1, Printed("Sounds/CoinGrab"));
			Do("set sound 1");
		}
		Assert.True(Printed("CoinCollisionAnimation"));
		Start("Level6");
		Do("wait 16");
		Assert.NotNull(GameObject.Find("Coin"));
		Do("wait 1");
		// A coin left alone is still there after 16 s and gone by 17 s, along with its box.
		Assert.Null(GameObject.Find("Coin"));
		Assert.Null(GameObject.Find("CoinBox"));
	}

	[Fact]
	public void ABetterCarHintHoldsTheLevelUntilOk()
	{
		Do("scene Level6", "wait 5");
		Assert.True(Shown("Help/taxi2"));
		// Gas before Ok does nothing; after Ok and the intro it drives.
		Do("press Gas", "wait 0.1", "release", "click Button_Ok", "wait 4.5", "press Gas", "wait 0.1");
		Assert.Equal(40, Wheel(2).motorTorque, 3);
		Do("release");
	}

	[Fact]
	public void ThePropsAnswerWhatEntersThemAndTheCameraFollowsTheCar()
	{
		Start("Level5");
		Assert.InRange(Vector3.Distance(GameObject.Find("Play Camera").transform.position, new Vector3(0, 6, -10)), 0, 0.5f);
		// Entering this spot switches to the car camera and removes guiCam.
		Do("put taxi1 -30 1 0", "wait 0.1");
		Assert.NotNull(GameObject.Find("carcam"));
		Assert.Null(GameObject.Find("guiCam"));
		Do("put taxi1 -60 1 30", "wait 0.1");
		Assert.NotNull(GameObject.Find("public1"));
		// Driving away and waiting 5 s removes both public objects.
		Do("put taxi1 0 1 0", "wait 5");
		Assert.Null(GameObject.Find("public1"));
		Assert.Null(GameObject.Find("public2"));
		Do("put taxi1 -30 1 60", "wait 0.1");
		Assert.Equal(4, Enumerable.Range(1, 4).Count(i => GameObject.Find("people" + i) != null));
		Transform walker = GameObject.Find("walker").transform;
		string visits = "";
		// Over 600 frames the walker should pass the points in order and start the loop again.
		for (int frame = 0; frame < 600; frame++)
		{
			PlayerLoop.Frame();
			string at = new[] { "point1", "point2", "point3" }.FirstOrDefault(p => Vector3.Distance(GameObject.Find(p).transform.position, walker.position) < 0.01f);
			if (at != null && !visits.EndsWith(at)) visits += at;
		}
		Assert.Contains("point1point2point3point1", visits);
		Transform bus = GameObject.Find("bus1").transform;
		// Turned to face +x, the bus moves about 3 units along x in one second.
		bus.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 from = bus.position;
		Do("wait 1");
		Assert.InRange(Vector3.Distance(bus.position - from, new Vector3(3, 0, 0)), 0, 0.01f);
	}
}

public class Dialogs : Game
{
	[Fact]
	public void TheDialogsRaiseTheirButtonsEvents()
	{
		Do("dialog RateUsDialog", "click Button_Sure", "click Button_NotNow");
		Do("dialog LevelLockedDialog", "click Button_Ok");
		Assert.False(Shown("Dialog_Level_Locked"));
		Do("dialog GamePauseDialog", "click Button_Menu", "click Button_Restart", "click Button_Resume");
		Do("dialog ConfirmationRestartDialog", "click Button_Yes", "click Button_No");
		string[] events = { "RateUs_Button_Sure_OnClick", "RateUs_Button_Later_OnClick", "sound_click", "Button_MainMenu_OnClick",
			"Button_Restart_OnClick", "Button_Resume_OnClick", "Restart_Button_Yes_OnClick", "Restart_Button_No_OnClick" };
		// The pause dialog's Menu button logs sound_click before its own event, and RateUs's Not
		// Now button raises the Later event.
		Assert.Equal(events, PlayerLoop.lines.Where(l => l.StartsWith("event ")).Select(l => l.Substring(6)));
	}

	[Fact]
	public void TheSpriteButtonFiresOnAReleaseOverItUnlessButtonsAreOff()
	{
		// Releasing after dragging off the button fires nothing.
		Do("dialog Button", "press Button", "move 10 10", "release");
		Assert.False(Printed("event"));
		Do("click Button");
		Assert.True(Printed("event TouchDown_Click_Event"));
		PlayerLoop.lines.Clear();
		// While disableButtons is set, even a full click fires no event.
		MainMenuSceneScript.disableButtons = true;
		Do("click Button");
		Assert.False(Printed("event"));
	}
}
