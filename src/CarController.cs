/*
 * Drives a car on four WheelColliders from on-screen gas, brake and gear controls, picked by
 * raycasts through the camera named hcamera. Start places those controls against the right screen
 * edge, reads steering, engine and drive settings from PlayerPrefs and starts a looping idle
 * sound, but nothing is driven until isGameStarted(true) is called. Each Update turns mouse input
 * (editor) or touch input into the apply_gas and apply_brakes flags, converts them into motor and
 * brake torque, spins the wheel meshes and bends the engine pitch. Collisions with tagged
 * colliders report a crash to GamePlayScript, debounced for half a second.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	/// <summary>
	/// Transforms carrying the WheelColliders. GetCollider reads indices 0 to 3, where 0 and 1
	/// steer and 2 and 3 always get motor torque.
	/// </summary>
	public Transform[] wheels;		
	/// <summary>
	/// Meshes turned about their y axis to the steer angle of colliders 0 and 1.
	/// </summary>
	public Transform[] frdisks;
	/// <summary>
	/// Meshes spun each frame from the rpm of the matching collider, indices 0 to 3.
	/// </summary>
	public Transform[] tyre;
	public Transform[] handle;
	private  GameObject car;

	/// <summary>
	/// Center of mass used while driving. Update resets the rigidbody to it every frame before any
	/// braking swap.
	/// </summary>
	public Vector3 Center_of_Mass;
	/// <summary>
	/// Center of mass put on the rigidbody only in frames where the brakes are applied.
	/// </summary>
	public Vector3 Center_of_Mass_Break;
	
	/// <summary>
	/// Per-frame motor input, set to 0.8 or -0.8 and then multiplied by enginePower.
	/// </summary>
	public float power;
	public float brake;
	public float steer;
	/// <summary>
	/// Overwritten in Start by the PlayerPrefs key engine, default 30.
	/// </summary>
	public float enginePower = 30.0f;
	public float maxSteer = 30.0f;
	/// <summary>
	/// True drives forward. Each press on Gearlevel flips it and plays the matching gear animation.
	/// </summary>
	public bool isForwardGear;
	private int keypressed;

	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;



	private  Camera hcamera ;
	private bool apply_gas;
	private bool apply_brakes;
	
	public float divider = 30.0f;
	private string gearstring = "Forward";
	private bool isPaused;
	private bool animat;
	private CarController carscript;
	
	// rotation of the wheels
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle;
	private bool flag;
	private Vector2 lastMousePosition;
	public float totalRotation;
	private bool reachedMaxRotation;
	private bool isMouseUp;
	private RuntimePlatform platform;
	public int i;
	public GameObject lights;
	public GameObject light1;
	public GameObject light2;
	private RaycastHit hit;
	private RaycastHit hit2;
	private Ray ray;
	private bool isGameOver;
	public bool isFourWheelDrive = false;
	private bool isGameStart = false;
	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;


	private string  previousCollider = string.Empty;
	/// <summary>
	/// Time since level load of the last collision. OnCollisionEnter refreshes it, and Update
	/// reopens crash checks 0.5 s later.
	/// </summary>
	private float timeToCollide;
	/// <summary>
	/// Debounce flag: it stays false for at least 0.5 s after a non-Terrain collision, so one
	/// impact runs the crash check only once.
	/// </summary>
	private bool isCollisionEnable = true;
	private Texture2D handleTexture;
	private bool touchDown;
	
	void Start () {
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		// Set before any input so the car starts on the driving center of mass.
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;
		platform = Application.platform;
	
		carscript = (CarController)transform.GetComponent("CarController");

		flag = false;
		isGameStart = false;
		// The controls are found by name. Update compares raycast hit names against Gas, Break and
		// Gearlevel, so the scene names must match.
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find ("Break");
		gear = GameObject.Find ("Gearlevel");
		gear_base = GameObject.Find ("Gear_Base");


		//New Code for gas and break button position PROPER
		breakpad.transform.localScale = new Vector3(7.5F, 7.5F, 7.0F);

		gas.transform.localScale = new Vector3(4, 4, 4);


		// The depth from WorldToScreenPoint is kept so that ScreenToWorldPoint returns a point at
		// the same camera distance with only x changed. Gas ends up Utils.getX(70) from the right
		// edge, the brake Utils.getX(180) and the gear Utils.getX(80).
		Vector3 inputpos = Camera.main.WorldToScreenPoint(gas.transform.position);
		inputpos.x = Screen.width - Utils.getX(70);
		gas.transform.position = Camera.main.ScreenToWorldPoint(inputpos);
		tank = GameObject.Find("bus1");

		inputpos= Camera.main.WorldToScreenPoint(breakpad.transform.position);
		inputpos.x = Screen.width - Utils.getX(180);
		breakpad.transform.position = Camera.main.ScreenToWorldPoint(inputpos);

		inputpos = Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position);
		inputpos.x = Screen.width - Utils.getX(80);
		GameObject.Find("gear").transform.position = Camera.main.ScreenToWorldPoint(inputpos);

		// Picks the camera named hcamera; if several match, the last one wins. Update casts every
		// input ray through it.
		for(int i = 0; i < Camera.allCameras.Length; i ++)
		{
			if(Camera.allCameras[i].name == "hcamera")
				hcamera = Camera.allCameras[i];
		}


		// Example: with the default steer value 10, divider is 270 / 10 = 27.0.
		divider = 270.0f / PlayerPrefs.GetInt("steer", 10);
		enginePower = PlayerPrefs.GetInt("engine",30);
		// Four-wheel drive is on only when the stored value is exactly 1; a missing key reads as
		// 0.
		isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
		sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

		// The idle clip loops and starts after a 2 second delay. Its pitch later rises and falls
		// with the gas as a rev sound.
		carIdle_audio = gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip =  sound_carIdle; 	
		carIdle_audio.playOnAwake = false;
		carIdle_audio.volume=1.0F;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2);


	}
	
	/// <summary>
	/// Gates all driving in Update and shows or hides the four control objects together.
	/// </summary>
	public void isGameStarted(bool started)
	{
		isGameStart = started;
		gas.SetActive(started);
		breakpad.SetActive (started);
		gear.SetActive (started);
		gear_base.SetActive (started);
	}

    void Update()
	{
		// Input, torque and wheel updates run only while the game is started, not paused and not
		// over; otherwise the colliders keep their last torque values.
		if (!isPaused && !isGameOver && isGameStart) {
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			if(Input.touchCount > 0)
			{
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			}

		
			// Reset every frame so the braking center of mass lasts only while braking.
			rigidbody.centerOfMass = Center_of_Mass;
			gas.transform.localRotation = Quaternion.Euler(90, 180, 0);
			breakpad.transform.localRotation=Quaternion.Euler(90, 180, 0);
			// power and brake are rebuilt each frame from apply_gas and apply_brakes, and those
			// flags persist across frames until a release clears them.
			power = 0.0f;
			brake = 0.0f;
			// handle input bellow

			int i = 0;
			int tCount = Input.touchCount;
			if(tCount == 0)
			{

				// On Android and iPhone, having no touches releases both pedals.
				if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
				{
					power = 0.0f;
					brake = 0.0f;
					apply_brakes = false;
					apply_gas = false;
				}
			}
			// Recomputed each frame. Only a held press on Gas sets it, and it drives the engine
			// pitch below.
			touchDown = false;
			// The mouse is read only in the OS X and Windows editors; all other platforms use the
			// touch branch.
			if(platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit))
				{
					// Gas acts for as long as the button is held, while Break and Gearlevel react
					// only on the press frame, so holding on Gearlevel toggles the gear once.
					if(Input.GetMouseButton(0))
					{
						if(hit.collider.gameObject.name == "Gas")
						{
							apply_gas = true;
							apply_brakes = false;
							touchDown = true;
						}
					}
					if(Input.GetMouseButtonDown(0))
					{

						if(hit.collider.gameObject.name == "Break")
						{
							apply_brakes = true;
							apply_gas = false;
						}

						if(hit.collider.gameObject.name == "Gearlevel")
						{
							if(isForwardGear == true)
							{
								hit.collider.gameObject.animation.Play("GearDownAnimation");
							}
							else if(isForwardGear == false)
							{
								hit.collider.gameObject.animation.Play("GearUpAnimation");
							}
							isForwardGear = !isForwardGear;
						}
					}
				
					
					// On release the ray is cast again. Releasing over Gas or Break clears both
					// pedals; releasing elsewhere leaves them set.
					if(Input.GetMouseButtonUp(0))
					{
						if(Physics.Raycast(ray, out hit))
						{
							if(hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
							{
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}
				}

			// Pitch rises 0.01 per frame while Gas is held and stops once it passes 1.4, so it can
			// reach about 1.41. After release it falls 0.02 per frame while above 1.
			if (touchDown) 
			{
							if(carIdle_audio.pitch <= 1.4F)
							{							
								carIdle_audio.pitch += 0.01f;
							}
			}
			if(touchDown==false)
					{
								
						if(carIdle_audio.pitch > 1)
						{
							
							carIdle_audio.pitch -= 0.02f;
							}
						else if(carIdle_audio.pitch < 0)
						{
							carIdle_audio.pitch = 0;
						}
					}

			}

			else 
			{
				// Each touch is raycast on its own, so one finger can hold Gas while another taps
				// Gearlevel. Began presses a control, and Ended over Gas or Break clears both
				// pedals and the brake lights.
				for(; i < tCount && !isGameOver; i++)
				{
					Touch t1 = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(t1.position);
					if(Physics.Raycast(ray, out hit))
					{
						if(t1.phase == TouchPhase.Began)
						{
							if(hit.collider.gameObject.name == "Gas")
							{
								apply_gas = true;
								apply_brakes = false;

							}
					
							if(hit.collider.gameObject.name == "Break")
							{
								apply_brakes = true;		
								apply_gas = false;									
								// The brake lights are switched only on the touch path; the editor
								// mouse path never changes them.
								lights.SetActive(true);
							}
						
							if(hit.collider.gameObject.name == "Gearlevel")
							{
								if(isForwardGear == true)
								{
									hit.collider.gameObject.animation.Play("GearDownAnimation");
								}
								else if(isForwardGear == false)
								{
									hit.collider.gameObject.animation.Play("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}
						}
				
						if(t1.phase == TouchPhase.Ended)
						{
							if(hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
							{
								lights.SetActive(false);
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}
				}
			
				touchDown = false;
				i = 0;
			
				// Second pass: touchDown becomes true if any current touch, in any phase, is over
				// Gas.
				for(; i < tCount && !isGameOver; i++)
				{
					Touch t1 = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(t1.position);
				
					if(Physics.Raycast(ray, out hit))
					{
						if(hit.collider.gameObject.name == "Gas")
						{
							touchDown = true;
							break;
						}
					}
				}

				// While a finger stays on Gas and pitch is at most 1.4, gas is reasserted. With no
				// finger on Gas and pitch at least 1, gas is released and pitch falls.
				if(carIdle_audio.isPlaying && touchDown)
				{
					if(carIdle_audio.pitch <= 1.4f)
					{	
						carIdle_audio.pitch += 0.01f;
						apply_gas = true;
						apply_brakes=false;

					}

				}
				else if(carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1)
				{
					carIdle_audio.pitch -= 0.02f;
					power = 0.0f;
					brake = 0.0f;
					apply_gas = false;

				}

				
			}
			
			// Gas wins over the brakes if both flags are set. Example: forward gear with
			// enginePower 30 gives 0.8 * 30 = 24 motor torque, and reverse gives -24.
			if(apply_gas)
			{
				gas.transform.localRotation=Quaternion.Euler(65, 180, 0);
				if(isForwardGear)
				{
					power = 0.8f;
				}else{
					power = -0.8f;
				}
				
			}else if(apply_brakes)
			{
				// Brake torque scales with body mass: a mass of 1000 gives 1000 * 0.09 = 90.
				breakpad.transform.localRotation=Quaternion.Euler(115, 180, 0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				brake = rigidbody.mass * 0.09f; // decrease factor to prevent flipping of the car,  put between 0.09 to 0.12
			}

			// input end
			// tell the tires to turn
			power *= enginePower;

			// steer
			GetCollider(0).steerAngle = steer; 
			// steer is not assigned anywhere in this class, so the steer angle comes from the
			// Inspector or from other scripts.
			GetCollider(1).steerAngle = steer;
			// While braking, all four wheels brake and their motor torque is cut.
			if(brake > 0.0f)
				{
				
					GetCollider(0).brakeTorque = brake;
					GetCollider(1).brakeTorque = brake;
					GetCollider(2).brakeTorque = brake;
					GetCollider(3).brakeTorque = brake;
					GetCollider(0).motorTorque = 0.0f;
					GetCollider(1).motorTorque = 0.0f;
					GetCollider(2).motorTorque = 0.0f;
					GetCollider(3).motorTorque = 0.0f;
				}else{
					GetCollider(0).brakeTorque = 0.0f;
					GetCollider(1).brakeTorque = 0.0f;
					GetCollider(2).brakeTorque = 0.0f;
					GetCollider(3).brakeTorque = 0.0f;
					// Without brakes, colliders 2 and 3 always get motor torque, and 0 and 1 get
					// it only with four-wheel drive.
					GetCollider(2).motorTorque = power;
					GetCollider(3).motorTorque = power;
					if(isFourWheelDrive)
					{
						GetCollider(0).motorTorque = power;
						GetCollider(1).motorTorque = power;
					}
				}

			//--------car wheels..........
			frdisks[0].localRotation = Quaternion.Euler(0,GetCollider(0).steerAngle,0);
			frdisks[1].localRotation = Quaternion.Euler(0,GetCollider(1).steerAngle,0);
			// rpm is revolutions per minute, and one rpm is 360 / 60 = 6 degrees per second, so
			// rpm * 6 * deltaTime gives the degrees to spin in this frame.
			tyre[0].Rotate (GetCollider (0).rpm * 6.0F * Time.deltaTime, 0, 0);
			tyre[1].Rotate (GetCollider (1).rpm * 6.0F * Time.deltaTime, 0, 0);
			tyre[2].Rotate (GetCollider (2).rpm * 6.0F * Time.deltaTime, 0, 0);
			tyre[3].Rotate (GetCollider (3).rpm * 6.0F * Time.deltaTime, 0, 0);


			// Reopens crash detection 0.5 s after the last collision event.
			if(Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
			{
				isCollisionEnable = true;
			}
		}
	}
	
public GameObject tank;
	/// <summary>
	/// Stops only the looping idle engine sound.
	/// </summary>
	public void stopAllSounds()
	{


		carIdle_audio.Stop();

		}



	/// <summary>
	/// Looks up the WheelCollider on wheels[n] on every call; n must be 0 to 3.
	/// </summary>
	WheelCollider GetCollider(int n){
		    
		return  wheels [n].gameObject.GetComponent<WheelCollider>();
		
		}
	
	/// <summary>
	/// Either value holds the car with brake torque of mass * 0.9 on all wheels, ten times the
	/// driving brake factor, and zero motor torque. After unpausing, the next Update rewrites the
	/// torques.
	/// </summary>
	void Pause(bool val){
		isPaused = val;
		power = 0.0f;
		brake = 0.0f;
		apply_brakes = false;
		apply_gas = false;
		GetCollider(0).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(0).motorTorque = 0.0f;
		GetCollider(1).motorTorque = 0.0f;
		GetCollider(2).motorTorque = 0.0f;
		GetCollider(3).motorTorque = 0.0f;
	}

	/// <summary>
	/// Only stops Update's input handling; crashes are reported through GamePlayScript instead.
	/// </summary>
	void SetGameOverWithCrash(bool val)
	{
		isGameOver = val;
	}
	
	/// <summary>
	/// A non-Terrain collision arms the 0.5 s debounce, and a report is made only if one of its
	/// contacts has a collider tagged Collider, once per event. A collision that arrives during the
	/// debounce just restarts it.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{

		if(isCollisionEnable && collision.collider.tag !=   "Terrain"){
			timeToCollide = Time.timeSinceLevelLoad;
			isCollisionEnable = false;
			for(int i = 0; i < collision.contacts.Length; i ++)
			{
				ContactPoint contact = collision.contacts[i];
				if(contact.thisCollider.tag == "Collider" || contact.otherCollider.tag == "Collider")
				{
					GameObject gamePlay = GameObject.FindGameObjectWithTag("GamePlay");
					GamePlayScript gameplayScript = gamePlay.GetComponent<GamePlayScript>();
					gameplayScript.SetGameOverWithCrash(0);
					break;
				}
			}
		}else{
			timeToCollide = Time.timeSinceLevelLoad;
		}

	}
	
	/// <summary>
	/// While the car is touching Terrain and the game is still running, a contact tagged Collider2
	/// ends the game: it zeroes life, sets the static game-over flag and reports the crash.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{

		if(  collision.collider.tag == "Terrain" )
		{
			
	
			if(  GamePlayScript.isGameOver  == false)
		{

			for(int i = 0; i < collision.contacts.Length; i ++)
			{
				ContactPoint contact = collision.contacts[i];
				if(contact.thisCollider.tag == "Collider2" || contact.otherCollider.tag == "Collider2")
				{

					GameObject gamePlay = GameObject.FindGameObjectWithTag("GamePlay");
					GamePlayScript gameplayScript = gamePlay.GetComponent<GamePlayScript>();
					GamePlayScript.life = 0;
					GamePlayScript.isGameOver = true;
					gameplayScript.SetGameOverWithCrash(0);
					break;
				}
			}

		}

	}
}
	
	/// <summary>
	/// Checks only the first touch, returning true on the frame it begins.
	/// </summary>
	private bool isTouchDown() {
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Checks only the first touch, returning true while it is moving.
	/// </summary>
	private bool isTouchMoved() {
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Checks only the first touch, returning true on the frame it lifts.
	/// </summary>
	private bool isTouchEnded() {
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
				return true;
		}
		return false;
	}
}
