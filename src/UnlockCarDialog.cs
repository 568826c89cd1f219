/*
 * A yes-or-no prompt drawn with immediate-mode GUI. The constructor loads the art and centres the
 * dialog once, Show and Hide flip isShown, and while it is shown, each OnGUI call from the owner
 * draws a full-screen backdrop, the dialog and two skinned buttons. A click raises the Yes or No
 * event in that same call.
 */
using UnityEngine;

/// <summary>
/// Asks to unlock a car, with Yes on the left and No on the right. Neither button hides the
/// dialog, so handlers must call Hide. Both events need subscribers, as they are invoked without a
/// null check.
/// </summary>
public class UnlockCarDialog
{
    public delegate void OnClickEvent();

    private GUISkin button_yes;
    private GUISkin button_no;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    /// <summary>
    /// isShown is public, so an owner can read it or set it directly, as Show and Hide do.
    /// </summary>
    public bool isShown;
    private Rect rect;
    private event OnClickEvent yesClicked;
    private event OnClickEvent noClicked;

    public UnlockCarDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Unlock_Car", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
        button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
        // The rect is worked out once from the screen size at construction. A 100x100 texture on
        // 800x480 gives (350, 190, 100, 100).
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public event OnClickEvent UnlockCar_Yes_OnClick
    {
        add
        {
            yesClicked += value;
        }
        remove
        {
            yesClicked -= value;
        }
    }

    public event OnClickEvent UnlockCar_No_OnClick
    {
        add
        {
            noClicked += value;
        }
        remove
        {
            noClicked -= value;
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

            // GUI.skin is set before each button, so each GUI.Button draws with its own skin.
            GUI.skin = button_yes;

            // The size comes from the skin's active background, scaled like the layout. Yes sits
            // at 240 and No at 430 layout pixels across, both 290 down.
            if (GUI.Button(new Rect(Utils.getX(240), Utils.getY(290), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), string.Empty))
            {
                yesClicked();
            }

            GUI.skin = button_no;

            if (GUI.Button(new Rect(Utils.getX(430), Utils.getY(290), Utils.getX(button_no.button.active.background.width), Utils.getY(button_no.button.active.background.height)), string.Empty))
            {
                noClicked();
            }
        }
    }
}
