using UnityEngine;

public class HidePublic : MonoBehaviour {
	public GameObject HideMax;
	public GameObject HideMax2;
	/// <summary>
	/// Matched exactly against the entering object's tag.
	/// </summary>
	public string playerTag = "DestryIt";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
	/// <summary>
	/// Hides both objects only when the tagged object enters; nothing here shows them again.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == playerTag)
		{
			HideMax.SetActive(false);
			HideMax2.SetActive(false);
			Debug.Log ("destry");
	
		}
	
	}

}
