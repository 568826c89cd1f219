using UnityEngine;

/// <summary>
/// The in-play HUD: a pause button at the top right. The owner draws it from its own OnGUI.
/// </summary>
public class GameGUI
{
    public delegate void OnClickEvent();

    private GUISkin button_pause;
    private event OnClickEvent pauseClicked;

    public GameGUI()
    {
        button_pause = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Pause", typeof(GUISkin));
    }

    public event OnClickEvent MainMenu_Button_Pause_OnClick
    {
        add
        {
            pauseClicked += value;
        }
        remove
        {
            pauseClicked -= value;
        }
    }

    public void OnGUI()
    {
        GUI.skin = button_pause;

        if (GUI.Button(new Rect(Screen.width - Utils.getX(90), Utils.getY(10), Utils.getX(button_pause.button.active.background.width), Utils.getY(button_pause.button.active.background.height)), string.Empty))
        {
            pauseClicked();
        }
    }
}
