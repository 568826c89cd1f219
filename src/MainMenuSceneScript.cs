using UnityEngine;

/// <summary>
/// The main menu scene is not in this code; only its switch for every sprite Button is.
/// </summary>
public class MainMenuSceneScript : MonoBehaviour {

	public static bool disableButtons;
}
