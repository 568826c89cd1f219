using UnityEngine;

/// <summary>
/// Trigger zone that switches on four objects the first time anything enters.
/// </summary>
public class Publicmove : MonoBehaviour {
	public GameObject maxActive;
	public GameObject maxAcive2;
	public GameObject maxActive3;
	public GameObject maxAcive4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider triggers this; all four fields must be assigned.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		maxActive.SetActive(true);
		maxAcive2.SetActive(true);
		maxActive3.SetActive(true);
		maxAcive4.SetActive(true);
	
	}
}
