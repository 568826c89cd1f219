/*
 * Spins a collectible coin and reacts to its first trigger contact. On that contact it plays the
 * parent's collision animation and a grab sound, raises Coin_Tick with 1, and switches to fast
 * rotation. Update takes the fast rotation as the cue to shrink the coin until it deactivates. If
 * the timer given by SetTimer toggles before any contact, isDestroyMe is set and both coin and
 * parent are deactivated.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	
	private Timer coinDestroyTimer;	
	public bool isDestroyMe;
	private int coinLaneType;
	
	private float rotationSpeed;
	private bool collided;
	public bool IsRotate;
	
	public event OnClickEvent Coin_Tick;
	public delegate void OnClickEvent(int coins);
	
	AudioClip sound_coinGrab;
	
	// Use this for initialization
	void Start () {
		isDestroyMe = false;
		rotationSpeed = 2;
		collided = false;
		sound_coinGrab=(AudioClip)Resources.Load("Sounds/CoinGrab",typeof(AudioClip));
		gameObject.AddComponent(typeof(AudioSource));
	}

	public void SetTimer (Timer time)
	{
		time.reset ();
		this.coinDestroyTimer = time;
	}

	public Timer GetTimer ()
	{
		return this.coinDestroyTimer;
	}

	public int GetLaneType ()
	{
		return this.coinLaneType;
	}

	public void SetLaneType (int t)
	{
		this.coinLaneType=t;
	}

	public void SetCollided (bool v)
	{
		// Only the first call has an effect. A rotation speed of 7 is what starts the shrinking in
		// Update.
		if(!IsCollided()){
			collided = v;
			rotationSpeed=7;
			if(v && PlayerPrefs.GetInt("sound")==1){
				audio.Play(0);
			}
		}
	}
	
	public bool IsCollided ()
	{
		return collided;
	}

	// Update is called once per frame
	void Update () {
		
		if(IsRotate){
			transform.Rotate (0, rotationSpeed, 0);
		}
		
		Vector3 scale = transform.localScale;
		// The coin shrinks by 0.009 per frame on each axis. From scale 1 it goes below zero on
		// frame 112, and the following frame hides it.
		if (scale.x>0 && rotationSpeed==7){
			transform.localScale = new Vector3 (transform.localScale.x-0.009f, transform.localScale.y-0.009f, transform.localScale.z-0.009f);
		}
		else if( transform.localScale.x<0){
			gameObject.SetActive (false);
		}

		if (!IsCollided () && coinDestroyTimer && coinDestroyTimer.Toggle()) {
			isDestroyMe=true;
			gameObject.SetActive (false);
			transform.parent.gameObject.SetActive(false);
		}
	}
	
	void ToggleDestroy (int t)
	{
		
		isDestroyMe=true;
	}
	
	void OnTriggerEnter (Collider collider)
	{		
		if(!IsCollided ()){	
			transform.parent.animation.Play("CoinCollisionAnimation");
			if(PlayerPrefs.GetInt("sound")==1){
				audio.PlayOneShot(sound_coinGrab);
			}
			Coin_Tick(1);
			SetCollided(true);
		}
	}
}
