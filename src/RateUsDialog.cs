/*
 * Asks the player to rate the game. While isShown is set, OnGUI dims the screen, draws the centred
 * dialog and two buttons on a row at getY(280): Sure at getX(210) and Not Now at getX(450). Each
 * raises its own event. Neither button calls Hide, so the dialog stays up unless a handler hides
 * it.
 */
using UnityEngine;

public class RateUsDialog
{
    public delegate void OnClickEvent();

    private GUISkin button_sure;
    private GUISkin button_notNow;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown;
    private Rect rect;
    /// <summary>
    /// laterClicked belongs to the Not Now button and is exposed as RateUs_Button_Later_OnClick.
    /// Both events are invoked directly, so each needs a subscriber before its button can be
    /// pressed.
    /// </summary>
    private event OnClickEvent sureClicked;
    private event OnClickEvent laterClicked;

    public RateUsDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure", typeof(GUISkin));
        button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow", typeof(GUISkin));
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public event OnClickEvent RateUs_Button_Sure_OnClick
    {
        add
        {
            sureClicked += value;
        }
        remove
        {
            sureClicked -= value;
        }
    }

    public event OnClickEvent RateUs_Button_Later_OnClick
    {
        add
        {
            laterClicked += value;
        }
        remove
        {
            laterClicked -= value;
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
            // The full-screen overlay is drawn first so the dialog and buttons sit on top of it.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);

            GUI.skin = button_sure;

            if (GUI.Button(new Rect(Utils.getX(210), Utils.getY(280), Utils.getX(button_sure.button.active.background.width), Utils.getY(button_sure.button.active.background.height)), string.Empty))
            {
                sureClicked();
            }

            GUI.skin = button_notNow;

            if (GUI.Button(new Rect(Utils.getX(450), Utils.getY(280), Utils.getX(button_notNow.button.active.background.width), Utils.getY(button_notNow.button.active.background.height)), string.Empty))
            {
                laterClicked();
            }
        }
    }
}
