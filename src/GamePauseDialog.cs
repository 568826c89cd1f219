/*
 * Draws the pause dialog centred on screen with Main Menu, Restart and Resume buttons while
 * isShown is true, and raises the matching event on a press. Show and Hide only toggle isShown. No
 * button calls Hide, so closing the dialog after a press is up to the event handlers. The owner
 * must call OnGUI from its own OnGUI.
 */
using UnityEngine;

public class GamePauseDialog
{
    public delegate void OnClickEvent();

    private GUISkin button_restart;
    private GUISkin button_mainmenu;
    private GUISkin button_resume;
    private Texture2D dialog;
    public bool isShown;
    private Rect rect;
    /// <summary>
    /// Each event is invoked directly, so it needs a subscriber before its button can be pressed.
    /// </summary>
    private event OnClickEvent restartClicked;
    private event OnClickEvent mainMenuClicked;
    private event OnClickEvent resumeClicked;

    public GamePauseDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Pause", typeof(Texture2D));
        button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin));
        button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        button_resume = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Resume", typeof(GUISkin));
        // Centres the dialog using its texture size scaled by Utils.getX and getY.
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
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

    public event OnClickEvent Button_Resume_OnClick
    {
        add
        {
            resumeClicked += value;
        }
        remove
        {
            resumeClicked -= value;
        }
    }

    public void Show()
    {
        isShown = true;
    }

    public void Hide()
    {
        isShown = false;
    }

    public void OnGUI()
    {
        if (isShown)
        {
            GUI.DrawTexture(rect, dialog);

            // The buttons share a row at getY(240) and run left to right at getX(195), getX(330)
            // and getX(465). Each is sized from its skin's active background, and the empty string
            // leaves the skin image as the only content.
            GUI.skin = button_mainmenu;

            if (GUI.Button(new Rect(Utils.getX(195), Utils.getY(240), Utils.getX(button_mainmenu.button.active.background.width), Utils.getY(button_mainmenu.button.active.background.height)), string.Empty))
            {
                mainMenuClicked();
            }


            GUI.skin = button_restart;

            if (GUI.Button(new Rect(Utils.getX(330), Utils.getY(240), Utils.getX(button_restart.button.active.background.width), Utils.getY(button_restart.button.active.background.height)), string.Empty))
            {
                restartClicked();
            }


            GUI.skin = button_resume;

            if (GUI.Button(new Rect(Utils.getX(465), Utils.getY(240), Utils.getX(button_resume.button.active.background.width), Utils.getY(button_resume.button.active.background.height)), string.Empty))
            {
                resumeClicked();
            }
        }
    }
}
