using UnityEngine;

/// <summary>
/// The GUI is laid out for an 800x480 screen; these scale a length from that layout to the current
/// screen, e.g. getX(100) is 160 on a 1280-wide screen.
/// </summary>
public class Utils {

	public static float getX(float x){
		return x * Screen.width / 800f;
	}

	public static float getY(float y){
		return y * Screen.height / 480f;
	}
}
