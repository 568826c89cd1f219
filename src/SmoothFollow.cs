using UnityEngine;

/// <summary>
/// Camera follow: each LateUpdate it moves smoothly to distance behind the target and height above
/// it, looking at it.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;
	private Transform target;

	public void SetTarget (Transform target) {
		this.target = target;
	}

	void LateUpdate () {
		if (!target) {
			return;
		}
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
