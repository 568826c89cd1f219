using UnityEngine;

/// <summary>
/// On-screen steering wheel at the bottom left. Held by the mouse (in the OS X and Windows
/// editors, as CarController reads it) or a touch, it turns with the drag around its centre, up to
/// 270° each way, and sets the car's steer to the wheel angle over CarController.divider; released,
/// it springs back to 0.
/// </summary>
public class Rotation : MonoBehaviour {

	/// <summary>
	/// Steering is on while this is true; GamePlayScript clears it for the pause menu.
	/// </summary>
	public bool stopsteer = true;
	public float angle;
	private bool isPaused, isHeld;
	private float lastAngle;
	private int fingerId;
	private RuntimePlatform platform;
	private Rect rect;
	private Texture2D handleTexture;
	private CarController car;

	void Start () {
		platform = Application.platform;
		car = GetComponent<CarController>();
		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
		rect = new Rect(Utils.getX(20), Screen.height - Utils.getY(170), Utils.getX(150), Utils.getY(150));
	}

	void Update () {
		if (!stopsteer || isPaused) {
			return;
		}
		bool down = false, held = false;
		Vector2 point = new Vector2();
		if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor) {
			down = Input.GetMouseButtonDown(0);
			held = Input.GetMouseButton(0);
			point = Input.mousePosition;
		} else {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch(i);
				if (isHeld ? t.fingerId == fingerId : t.phase == TouchPhase.Began && rect.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) {
					fingerId = t.fingerId;
					down = t.phase == TouchPhase.Began;
					held = t.phase != TouchPhase.Ended;
					point = t.position;
				}
			}
		}
		// Input runs from the bottom left, the GUI from the top left.
		point.y = Screen.height - point.y;
		if (down && rect.Contains(point)) {
			isHeld = true;
			lastAngle = AngleAt(point);
		}
		float oldAngle = angle;
		if (isHeld && held) {
			float a = AngleAt(point);
			angle = Mathf.Clamp(angle + Mathf.DeltaAngle(lastAngle, a), -270, 270);
			lastAngle = a;
		} else {
			isHeld = false;
			angle = 0;
		}
		car.steer = angle / car.divider;
		foreach (Transform h in car.handle) {
			h.Rotate(0, 0, oldAngle - angle);
		}
	}

	/// <summary>
	/// Clockwise on the screen is positive, which steers right.
	/// </summary>
	float AngleAt (Vector2 point) {
		return Mathf.Atan2(point.y - (rect.y + rect.height / 2), point.x - (rect.x + rect.width / 2)) * Mathf.Rad2Deg;
	}

	void Pause (bool val) {
		isPaused = val;
	}

	void OnGUI () {
		GUI.DrawTexture(rect, handleTexture);
	}
}
