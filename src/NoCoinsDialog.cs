/*
 * Offers a choice when the player lacks coins. While isShown is set, OnGUI dims the screen, draws
 * the centred dialog and two buttons on one row: Get More Coins at getX(440) on the right and
 * Later at getX(210) on the left. Each raises its own event. Neither button calls Hide, so the
 * dialog stays up until a handler hides it.
 */
using UnityEngine;

public class NoCoinsDialog
{
    public delegate void OnClickEvent();

    private GUISkin button_morecoins;
    private GUISkin button_later;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown;
    private Rect rect;
    /// <summary>
    /// Both events are invoked directly, so each needs a subscriber before its button can be
    /// pressed.
    /// </summary>
    private event OnClickEvent moreCoinsClicked;
    private event OnClickEvent laterClicked;

    public NoCoinsDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_NoCoins", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_morecoins = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_GetMoreCoins", typeof(GUISkin));
        button_later = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Later", typeof(GUISkin));
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public event OnClickEvent NoCoins_Button_Morecoins_OnClick
    {
        add
        {
            moreCoinsClicked += value;
        }
        remove
        {
            moreCoinsClicked -= value;
        }
    }

    public event OnClickEvent NoCoins_Button_Later_OnClick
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
            // Forces GUI.enabled on so both buttons respond even if earlier code in this pass
            // turned it off. The setting remains on for anything drawn after this dialog.
            GUI.enabled = true;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);

            GUI.skin = button_morecoins;

            if (GUI.Button(new Rect(Utils.getX(440), Utils.getY(305), Utils.getX(button_morecoins.button.active.background.width), Utils.getY(button_morecoins.button.active.background.height)), string.Empty))
            {
                moreCoinsClicked();
            }

            GUI.skin = button_later;

            if (GUI.Button(new Rect(Utils.getX(210), Utils.getY(305), Utils.getX(button_later.button.active.background.width), Utils.getY(button_later.button.active.background.height)), string.Empty))
            {
                laterClicked();
            }
        }
    }
}
