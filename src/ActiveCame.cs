using UnityEngine;

/// <summary>
/// Trigger zone that switches from the GUI camera to the car and man cameras.
/// </summary>
public class ActiveCame : MonoBehaviour {
	public GameObject carcam;
	public GameObject mancam;
	public GameObject guiCam;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Fires for any collider entering; there is no tag check here.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		carcam.SetActive (true);
		mancam.SetActive (true);
		guiCam.SetActive (false);
	
	}
}
