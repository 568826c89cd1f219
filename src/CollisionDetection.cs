/*
 * Records whether this body touches something through one of its own colliders tagged "Collider".
 * isCollideEnter is set on entry and cleared on any exit, while each stay step recomputes
 * touchesCollider and isCollided.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

	private bool isCollided;
	private bool isCollideEnter;
	private bool touchesCollider;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter (Collision collision)
	{
		for (int i=0; i<collision.contacts.Length; i++) {
			ContactPoint contact = collision.contacts [i];
			Debug.Log (contact.thisCollider.name+"     "+contact.thisCollider.tag +"     "+ contact.otherCollider.name+"    "+contact.otherCollider.tag);
			if (contact.thisCollider.tag == "Collider") {
				isCollideEnter=true;
				break;
			}
		}
	}
	
	void OnCollisionExit (Collision collision)
	{
		isCollideEnter = false;
		Debug.Log ("Exit Stay");
	}
	
	void OnCollisionStay (Collision collision)
	{
		// The loop stops once the game is over, so the flags keep their last values.
		for (int i=0; i<collision.contacts.Length && !GamePlayScript.isGameOver; i++) {
			ContactPoint contact = collision.contacts [i];
			if(contact.otherCollider.tag=="Terrain"){

			}
			if (contact.thisCollider.tag == "Collider") {
				touchesCollider=true;
				break;
			}
			touchesCollider=false;
		}
		if (touchesCollider && !isCollided) {
			
				isCollided = true;
			
		} else if(!touchesCollider) {
			isCollided=false;
		}
	}
}
