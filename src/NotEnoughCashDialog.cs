/*
 * Tells the player they lack cash. While isShown is set, OnGUI dims the screen, draws the centred
 * dialog and adds a single OK button at getY(290). Pressing OK hides the dialog and then raises
 * NoCash_Button_Ok_OnClick.
 */
using UnityEngine;

public class NotEnoughCashDialog
{
    public delegate void OnClickEvent();

    private GUISkin button_sure;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown;
    private Rect rect;
    /// <summary>
    /// Invoked directly, so a subscriber is needed before OK can be pressed.
    /// </summary>
    private event OnClickEvent okClicked;

    public NotEnoughCashDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Not_Enough_Cash", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_sure = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public event OnClickEvent NoCash_Button_Ok_OnClick
    {
        add
        {
            okClicked += value;
        }
        remove
        {
            okClicked -= value;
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
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);

            GUI.skin = button_sure;

            // X is half the screen width minus half the scaled button width, which centres the
            // button on any screen size.
            if (GUI.Button(new Rect(Screen.width / 2 - Utils.getX(button_sure.button.active.background.width) / 2, Utils.getY(290), Utils.getX(button_sure.button.active.background.width), Utils.getY(button_sure.button.active.background.height)), string.Empty))
            {
                // Hide runs before the event, so a handler that calls Show again leaves the dialog
                // visible.
                Hide();
                okClicked();
            }
        }
    }
}
