/*
 * Shows a level-locked notice. While isShown is set, OnGUI dims the whole screen with a
 * transparent overlay, draws the centred dialog and adds one OK button. That button hides the
 * dialog and raises sound_click.
 */
using UnityEngine;
using System;

public class LevelLockedDialog
{
    private GUISkin button_sure;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown;
    private Rect rect;
    /// <summary>
    /// Invoked directly, so a handler must be subscribed to sound_click before OK can be pressed.
    /// </summary>
    private event Action soundClick;

    public LevelLockedDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Level_Locked", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_sure = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public event Action sound_click
    {
        add
        {
            soundClick += value;
        }
        remove
        {
            soundClick -= value;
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

            if (GUI.Button(new Rect(Utils.getX(325), Utils.getY(285), Utils.getX(button_sure.button.active.background.width), Utils.getY(button_sure.button.active.background.height)), string.Empty))
            {
                // Hide runs before the sound event, so the dialog stops drawing from the next GUI
                // pass even if the handler throws.
                Hide();
                Debug.Log("HIDE");

                soundClick();
            }
        }
    }
}
