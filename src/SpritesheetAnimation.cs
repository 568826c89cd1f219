using UnityEngine;

/// <summary>
/// Life bar drawn beside the "x lives" label. Animate shows it and steps through the frames of its
/// sheet, one per tick of a Timer cloned from the given prefab, then it stays shown.
/// </summary>
public class SpritesheetAnimation : MonoBehaviour {

	private bool isActive;
	private int frames, frame;
	private Timer timer;
	private Texture2D sheet;

	void Start () {
		sheet = (Texture2D)Resources.Load("GamePlay/lifebar", typeof(Texture2D));
	}

	public void SetActive (bool val) {
		isActive = val;
	}

	public bool IsActive () {
		return isActive;
	}

	public void Animate (int frames, GameObject timerPrefab) {
		isActive = true;
		this.frames = frames;
		frame = 0;
		timer = (Timer)((GameObject)Instantiate(timerPrefab, Vector3.zero, Quaternion.identity)).GetComponent("Timer");
		timer.SetTimeDuration(1);
		timer.reset();
	}

	void Update () {
		if (timer && frame < frames - 1 && timer.Toggle()) {
			frame++;
		}
	}

	void OnGUI () {
		if (isActive) {
			GUI.DrawTextureWithTexCoords(new Rect(Utils.getX(580), Utils.getY(50), Utils.getX(45), Utils.getY(30)), sheet, new Rect((float)frame / frames, 0, 1f / frames, 1));
		}
	}
}
