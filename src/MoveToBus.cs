using UnityEngine;

public class MoveToBus : MonoBehaviour {
	public float speed = 5.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves speed units every frame, so distance per second grows with frame rate.
		transform.Translate(Vector3.forward * speed);
	}
}
