using UnityEngine;

/// <summary>
/// Every handler is empty; attaching this component has no effect.
/// </summary>
public class ColliderScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision){
	}
}
