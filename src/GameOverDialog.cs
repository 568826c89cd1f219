/*
 * Runs the end-of-level dialog. Show picks a background from an outcome code and resets the star
 * state. Update then reveals up to three stars, one every half second, and raises starAudio for
 * each earned one. OnGUI draws the dialog, stars, scores and buttons while isShown is set, and
 * passes presses on through events the owner subscribes to. After a successful finish below scene
 * index 13, OnGUI also advances the saved Level count once per result. The owner must call both
 * Update and OnGUI itself.
 */
using UnityEngine;

public class GameOverDialog
{
    public delegate void OnClickEvent();

    private GUISkin button_restart;
    private GUISkin button_mainmenu;
    private GUISkin button_next;
    private Texture2D dialog;
    private Texture2D caption;
    /// <summary>
    /// The three slot textures set by ShowStars: earned slots hold texture_star1 and the rest hold
    /// texture_star2.
    /// </summary>
    private Texture2D[] stars;
    /// <summary>
    /// Always texture_star2, drawn under every slot as its empty backing.
    /// </summary>
    private Texture2D star;
    public bool isShown;
    /// <summary>
    /// True for outcome codes 0 and 2; it hides the stars and Next and stops the reveal in Update.
    /// </summary>
    private bool isGameOverWithCrash;
    private Rect rect;
    private Texture2D animation;
    private float starTimer;
    /// <summary>
    /// Index of the highest revealed slot: -1 before the first reveal, and it never passes 2.
    /// </summary>
    private float starsCounter;
    private float starGained;
    private float starGainedCounter;
    /// <summary>
    /// Each event is invoked directly, so it needs a subscriber before its button is pressed or,
    /// for starAudio, before a star is revealed.
    /// </summary>
    private event OnClickEvent restartClicked;
    private event OnClickEvent mainMenuClicked;
    private event OnClickEvent nextClicked;
    private event OnClickEvent starAudio;
    private bool isLevelCountPending = true;

    public GameOverDialog()
    {
        dialog = (Texture2D)Resources.Load("Game Over/gameover dialog", typeof(Texture2D));
        star = (Texture2D)Resources.Load("Game Over/texture_star2", typeof(Texture2D));
        button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin));
        button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        button_next = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Next", typeof(GUISkin));
        // Centres the scaled dialog, lifts it 20 pixels and makes it 50 pixels taller than the
        // scaled texture.
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2 - 20, Utils.getX(dialog.width), Utils.getY(dialog.height) + 50);
        button_next.label.fontSize = (int)Utils.getX(38);
        button_restart.label.fontSize = (int)Utils.getX(22);
        stars = new Texture2D[3];
    }

    public event OnClickEvent Button_Restart_OnClick
    {
        add
        {
            restartClicked += value;
        }
        remove
        {
            restartClicked -= value;
        }
    }

    public event OnClickEvent Button_MainMenu_OnClick
    {
        add
        {
            mainMenuClicked += value;
        }
        remove
        {
            mainMenuClicked -= value;
        }
    }

    public event OnClickEvent Button_Next_OnClick
    {
        add
        {
            nextClicked += value;
        }
        remove
        {
            nextClicked -= value;
        }
    }

    public event OnClickEvent Audio_Star
    {
        add
        {
            starAudio += value;
        }
        remove
        {
            starAudio -= value;
        }
    }

    /// <summary>
    /// crash 0 loads the game over art, 1 the complete art and 2 the time up art; 0 and 2 count as
    /// a crash. Any other code counts as a finish and keeps the previous background. stars must be
    /// 0 to 3, since ShowStars fills a three-slot array.
    /// </summary>
    public void Show(int crash, int stars)
    {
        isShown = true;

        if (crash == 0 || crash == 2)
        {
            isGameOverWithCrash = true;
        }
        else
        {
            isGameOverWithCrash = false;
        }

        starGained = stars;
        starGainedCounter = 0;

        if (crash == 0)

            dialog = (Texture2D)Resources.Load("Game Over/gameover dialog", typeof(Texture2D));

        else if (crash == 1)
            dialog = (Texture2D)Resources.Load("Game Over/gamecomplete dialog", typeof(Texture2D));
        else if (crash == 2)
            dialog = (Texture2D)Resources.Load("Game Over/timeup dialog", typeof(Texture2D));

        // Resetting the timer here delays the first reveal by half a second, and -1 keeps every
        // slot hidden until then.
        starTimer = Time.time;
        starsCounter = -1;
        ShowStars(stars);
    }

    public void Hide()
    {
        isShown = false;
    }

    /// <summary>
    /// The first earned slots get the earned texture and the rest get the empty one. With earned = 0
    /// every slot is empty.
    /// </summary>
    private void ShowStars(int earned)
    {
        int i = 0;

        for (; i < earned; i++)
        {
            stars[i] = (Texture2D)Resources.Load("Game Over/texture_star1", typeof(Texture2D));
        }

        for (; i < 3; i++)
        {
            stars[i] = (Texture2D)Resources.Load("Game Over/texture_star2", typeof(Texture2D));
        }
    }

    /// <summary>
    /// Only after a finish: every 0.5 s the next slot is revealed until starsCounter reaches 2,
    /// giving three ticks. With starGained 2, ticks one and two see counters 0 and 1, which are
    /// below 2, so they play the sound; tick three sees 2 and stays silent.
    /// </summary>
    public void Update()
    {
        if (!isGameOverWithCrash && Time.time - starTimer >= 0.5 && starsCounter < 2)
        {
            starTimer = Time.time;
            starsCounter++;

            if (starGainedCounter < starGained)
            {
                starAudio();
            }

            starGainedCounter++;
        }
    }

    public void OnGUI()
    {
        if (isShown)
        {
            GUI.DrawTexture(rect, dialog);

            float startX = Utils.getX(300);

            if (!isGameOverWithCrash)
            {
                // First pass draws the empty backing in all three slots, starting at getX(300) and
                // stepping by getX(70). Each slot is the scaled slot size less getX(40) by
                // getY(40).
                for (int i = 0; i < 3; i++)
                {
                    GUI.DrawTexture(new Rect(startX, Utils.getY(260), Utils.getX(stars[i].width) - Utils.getX(40), Utils.getY(stars[i].height) - Utils.getY(40)), star);
                    startX += Utils.getX(70);
                }

                startX = Utils.getX(300);

                // Second pass overlays slot i only once Update has raised starsCounter to i, so
                // stars appear left to right.
                for (int i = 0; i < 3; i++)
                {
                    if (i <= starsCounter)
                    {
                        GUI.DrawTexture(new Rect(startX, Utils.getY(260), Utils.getX(stars[i].width) - Utils.getX(40), Utils.getY(stars[i].height) - Utils.getY(40)), stars[i]);
                    }
                    startX += Utils.getX(70);
                }

                GUI.skin = button_next;
                // The text is the loaded scene index minus 3; for example, scene 5 shows "2".
                GUI.Label(new Rect(Utils.getX(352), rect.y + Utils.getY(50), Utils.getX(button_next.button.active.background.width), Utils.getY(200)), Application.loadedLevel - 3 + "");
            }
            GUI.skin = button_mainmenu;

            if (GUI.Button(new Rect(Utils.getX(200), Utils.getY(310), Utils.getX(button_mainmenu.button.active.background.width), Utils.getY(button_mainmenu.button.active.background.height)), string.Empty))
            {
                mainMenuClicked();
            }


            float restartX = 490;

            if (isGameOverWithCrash)
            {
                restartX = Utils.getX(470);
            }
            else
            {
                // Restart moves to getX(335) to leave room for Next at getX(460); otherwise it
                // sits at getX(470).
                restartX = Utils.getX(335);

                // OnGUI runs several times per frame, so isLevelCountPending keeps this block to a
                // single run. UnlockedLevel and the 999 bonus change only when UnlockedLevel equals
                // Level, but Level always goes up by one. The flag resets only on Next, so Restart or
                // Main Menu leave it false on this instance.
                if (Application.loadedLevel < 13)
                {
                    if (isLevelCountPending)
                    {
                        // Example: with UnlockedLevel 3 and Level 3, UnlockedLevel becomes 4,
                        // checkCarUnlock_Cash gains 999 and Level becomes 4. With UnlockedLevel 5
                        // and Level 3, only Level changes, to 4.
                        if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
                        {
                            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
                            PlayerPrefs.SetInt("checkCarUnlock_Cash", PlayerPrefs.GetInt("checkCarUnlock_Cash") + 999);
                        }

                        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                        isLevelCountPending = false;
                    }

                    GUI.skin = button_next;

                    if (GUI.Button(new Rect(Utils.getX(460), Utils.getY(310), Utils.getX(button_next.button.active.background.width), Utils.getY(button_next.button.active.background.height)), string.Empty))
                    {
                        // Setting the flag again before raising nextClicked lets the next result
                        // shown by this instance advance Level again.
                        isLevelCountPending = true;

                        nextClicked();
                    }
                }
                else
                {
                    // From scene index 13 on there is no Next button, so Restart takes the same
                    // spot as in the crash layout.
                    restartX = Utils.getX(470);
                }
            }

            GUI.skin = button_restart;

            if (GUI.Button(new Rect(restartX, Utils.getY(310), Utils.getX(button_restart.button.active.background.width), Utils.getY(button_restart.button.active.background.height)), string.Empty))
            {
                restartClicked();
            }

            // The restart skin is still active, so this size applies to the three score labels
            // below. It also replaces the 22 set in the constructor from the first pass on.
            button_restart.label.fontSize = (int)Utils.getX(17);


            // Per-level keys are offset by 4 from the scene index; for example, scene 5 reads
            // cash_level1 and coins_level1. The label sizes of 200 by 100 are not scaled.
            GUI.Label(new Rect(Utils.getX(520), Utils.getY(220), 200, 100), PlayerPrefs.GetInt("cash_level" + (Application.loadedLevel - 4)) + "");
            GUI.Label(new Rect(Utils.getX(400), Utils.getY(220), 200, 100), PlayerPrefs.GetInt("coins_level" + (Application.loadedLevel - 4)) + "");
            GUI.Label(new Rect(Utils.getX(250), Utils.getY(220), 200, 100), PlayerPrefs.GetString("time"));
        }
    }
}
