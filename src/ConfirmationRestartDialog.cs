/*
 * A yes/no restart prompt drawn with immediate-mode GUI. The constructor loads its texture and
 * skins from Resources and centers the dialog, and Show and Hide flip isShown. The owner must call
 * OnGUI from its own OnGUI every frame. A click raises the matching event; both events are invoked
 * directly, so each needs a subscriber before the dialog is shown.
 */
using UnityEngine;

public class ConfirmationRestartDialog {

	private GUISkin button_yes,button_no;
	private Texture2D dialog;
	public bool isShown;
	private Rect rect;
	
	public event OnClickEvent Restart_Button_Yes_OnClick;
	public delegate void OnClickEvent();
	public event OnClickEvent Restart_Button_No_OnClick;
	
	public ConfirmationRestartDialog() {
		this.dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Restart",typeof(Texture2D));
		this.button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes",typeof(GUISkin));
		this.button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No",typeof(GUISkin));
		this.rect = new Rect(Screen.width/2-Utils.getX(dialog.width)/2, Screen.height/2-Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));
	}
	
	public void Show() {
		this.isShown=true;
	}	
	
	public void Hide() {
		this.isShown=false;
	}	
	
	public void OnGUI() {
		GUI.depth = 1;
		if(isShown){
			GUI.DrawTexture(rect, dialog);
			GUI.skin = button_yes;
			if(GUI.Button(new Rect(Utils.getX(240), Utils.getY(290), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), "")) {
				Restart_Button_Yes_OnClick();
			}
			GUI.skin = button_no;
			// The no button sits at x 420, and both buttons take their size from the yes skin's
			// active background.
			if(GUI.Button(new Rect(Utils.getX(420), Utils.getY(290), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), "")) {
				Restart_Button_No_OnClick();
			}
		}
	}
}
