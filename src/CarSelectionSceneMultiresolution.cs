using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour {
	
	
	private GUITexture texture1;
	private GUITexture texture2;
	
	
	
	// Use this for initialization
	void Start () {
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		
		// Offset by half the screen so a texture anchored at screen centre fills it; for example
		// 1280×720 gives (-640, -360, 1280, 720).
		Rect pos = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		
		
		texture1.pixelInset= pos;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
