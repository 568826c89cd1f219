/*
 * While play is running, casts a ray 20 units down from the car each frame. Over an object named
 * "Parking", OnGUI drains a progress bar; leaving the spot refills the bar and restarts the start
 * time. When the bar is used up, SetGameOverWithCrash(1) is sent to the object tagged "GamePlay".
 */
using UnityEngine;

public class Detection : MonoBehaviour {
	
	public bool startDetection;
	public float start;
	
	private Texture2D loading1,loading2;
	private Rect rect1;
	private RaycastHit hit;
	private int layerMask = 8;
	
	// Use this for initialization
	void Start () {
		startDetection = false;
		start = Time.time;
		loading1 = (Texture2D) Resources.Load("GamePlay/loading1", typeof(Texture2D));
		loading2 = (Texture2D) Resources.Load("GamePlay/loading2", typeof(Texture2D));
		rect1 = new Rect(Screen.width/2-Utils.getX(116)/2,Utils.getY(100),Utils.getX(116),Utils.getY(20));
	}
	
	// Update is called once per frame
	void Update () {
		if(!GamePlayScript.isCrashed&&!GamePlayScript.isGameOver&&!GamePlayScript.isGamePaused){
			Vector3 up = transform.TransformDirection(Vector3.up);
			// The flag is cleared every frame, so the bar drains only while the latest ray hits
			// the parking spot.
			startDetection=false;
			if (Physics.Raycast (transform.position, -up, out hit, 20)) {
				if(hit.collider.name=="Parking"&&!GamePlayScript.isCrashed&&!GamePlayScript.isGameOver){
					Debug.DrawLine (transform.position, hit.point);						
					// The bar keeps its width while the car stays on the spot, so OnGUI drains it.
					startDetection=true;
				} else {
					startDetection=false;
					start=Time.time;
					rect1.width=Utils.getX(116);
				}
			} else {
				if(hit.collider==null && startDetection==false){
					start=Time.time;
					rect1.width=Utils.getX(116);
					startDetection=false;
				} else {
					start=Time.time;
					rect1.width=Utils.getX(116);
					startDetection=false;
				}
			}
		}
	}
	
	void OnGUI(){
		if(startDetection&&!GamePlayScript.isCrashed&&!GamePlayScript.isGameOver&&!GamePlayScript.isGamePaused){
			// The bar shrinks by getX(0.4) per OnGUI call, and Unity can call OnGUI more than once
			// per frame, so the drain is counted in GUI events rather than frames. The texture
			// coordinates crop loading2 to the remaining width.
			if(rect1.width>0){
				rect1.width-=Utils.getX(0.4f);
				GUI.DrawTexture(new Rect(Screen.width/2-Utils.getX(116)/2,Utils.getY(100),Utils.getX(116),Utils.getY(20)),loading1);
				GUI.DrawTextureWithTexCoords(rect1, loading2, new Rect(0, 0, rect1.width / Utils.getX(116), 1));
			} else { //ゲームが終了する
				startDetection=false;
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage("SetGameOverWithCrash",1);
			}
		}
	}
}
