using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Player controller driven from Update; once hasFallen is set, all movement stops until
/// ResetAfterFall clears it, which iResetAfterFall calls 2.5 seconds after the fall.
/// </summary>
public class Skaterold : MonoBehaviour
{
	//Micellaneous Fields
	public int playerRotationSpeed = 90;			//Skater rotation speed while airborne or on a halfpipe
	public int inAirRotationMultiplier = 2;			//Multiplier applied to the rotation speed above while airborne
	public float pushPower = 3.5f;					//How hard the skater pushes
	public int maxSpeed = 12;						//Speed cap
	public float decelerationAmount = 0.1f; 		//How quickly skater slows down
	public Vector3 gravity = new Vector3(0,-7f,0);	//Gravity factor while skater moves

	//Skater Tricks
	public Trick ollieTrick;						//These Trick classes are where we manage the points, name, and required angle for each trick
	public Trick halfPipeTrick;
	public Trick oneEightyTrick;
	public Trick frontFlip;
	public Trick backFlip;
	public Trick manualToe;
	public Trick manualHeel;
	public Trick staleGrab;
	public Trick starJump;

	//Skater Sounds
	public AudioClip skatingLoopSound;				//Sound when skater is moving
	public AudioClip pedalSound;					//Sound for skater trying to go faster
	public AudioClip ollieSound;					//Sound for skater jumping
	public AudioClip fallSound;						//Sound for skater falling
	public AudioClip hitSound;						//Sound for skater hitting an object
	public AudioClip pipeUp;						//Sound for skater going up in-ramp
	public AudioClip pipeDown;						//Sound for skater coming down in-ramp
	public Transform skater;						//Skater gameobject
	public Transform skaterCrashRag;				//Ragdoll gameobject
	public Transform pedalModel;					//Actual foot used to push skater board
	public bool trickBalanceMode = false;

	private Transform skaterCrashInstant;			//Not used
	private Transform skaterCrashDollInstant;		//Ragdoll instantiated in place of the skater while it has fallen
	public bool isGrinding;							//Is the skate grinding a rail or some sort
	public GameObject grindEffect;					//A gameobject for particle sparks for grinding that sets active and not active, just an easier way than a particle system
	public string tricksString;						//Just a random string that gets printed for certain activation of trick events
	public int score;								//Players score
	public bool hasFallen;							//Has the skater fallen
	[HideInInspector]
	public bool halfPipeUp;							//Is the skater on a halfpipe ascending
	public float playerSpeed;						//Skaters driving speed
	public CameraPositions camPos;					//Camera positions is a script that manages camera views when the skater is doing certain things
	private float dotAngle;							//Alignment of the skaters forward vector with world up, evaluated with the Dot product
	public CharacterController skaterController;	//Obviously the skaters CharacterController component
	private Transform myTrans;						//And it's transform used often through this file
	private int raycastHitLayer;					//When raycasting to see if ground below (for alignment) we check the hit layer (for halfpipe activation)
	private Vector3 playerForward;					//Skaters forward vector based off transform.forward and hitInfo normal
	private Vector3 playerRight;					//This is derived by Cross product of the hit normal and transform.forward
	private Vector3 playerStartPos;					//These two fields are used for reseting the skater after a crash
	private Quaternion playerStartRot;				//As above
	private Quaternion targetRot;					//The skaters rotation in Quaternion must be calculated with playerForward and hitLayer.normal
	private UIHelper uiHelper;						//As the name goes, these UI fields are updated when we want
	private Animator anim;							//The skaters animator
	private AudioSource skateLoopAudioSound;		//When skater is moving, this played at constant volume or no volume
	private AudioSource trickAudio;					//When trick sounds are played for falling and ollieing and halfpipe activation this is the audio source
	private float pipeRotation;						//Rotation accumulated while airborne, checked on landing for spin points
	private float vertOrigRot;						//Not used
	public int collectablesDone;					//How many collectables in scene we found
	private SkaterInput input;						//The skaters input class, which has underlying axis and button states
	[HideInInspector]
	public SkaterAnimation skaterAnimation;			//The skater animation class, used as a reference to call its methods
	private int scoreThisTrick;						//Points gathered while holding a trick; added to the score on release, lost on a fall
	public bool isDoingTrick;						//A true or false for mid-trick?
	private float tempGrindScore = 0;				//Points gathered during the current grind
	
	/// <summary>
	/// Start is only called once in the lifetime of the behaviour.
	/// The difference between Awake and Start is that Start is only called if the script instance is enabled.
	/// This allows you to delay any initialization code, until it is really needed.
	/// Awake is always called before any Start functions.
	/// This allows you to order initialization of scripts.
	/// </summary>
	public void Start()
	{
		anim = GetComponent<Animator>();
		uiHelper = GetComponent<UIHelper> ();
		skaterAnimation = GetComponent<SkaterAnimation> ();
		input = GetComponent<SkaterInput> ();
		skaterController = GetComponent<CharacterController>();
		myTrans = transform;
		playerForward = myTrans.forward;
		skateLoopAudioSound = gameObject.AddComponent<AudioSource>();
		skateLoopAudioSound.playOnAwake = false;
		skateLoopAudioSound.clip = skatingLoopSound;
		skateLoopAudioSound.volume = 0;
		skateLoopAudioSound.loop = true;
		trickAudio = gameObject.AddComponent<AudioSource>();
		playerStartPos = transform.position;
		playerStartRot = transform.rotation;
	}

	// Update is called once per frame
	public void Update ()
	{
		// While fallen, speed is held at zero and nothing else runs, so the ragdoll and fade are
		// not fighting input.
		if(hasFallen)
		{
			playerSpeed = 0;
			return;
		}

		// Uses playerForward from the previous frame's RotateToNormal, so the slope value lags one
		// frame behind.
		dotAngle = Vector3.Dot(Vector3.up,playerForward);

		if(skaterController.isGrounded && input.verticalInput < 0 && isDoingTrick == false)
		{
			SlowDown();
		}

		if(isGrinding) 
		{ 
			SpeedUp(); 
		}
		
		if(skaterAnimation)
		{
			skaterAnimation.SetDuckAnimation(Mathf.Abs(dotAngle));
		}
		
		// The ollie only winds up here; the jump itself fires on button release in
		// CheckForHalfPipeAndOllie.
		if(input.ollieButtonDown && !skaterAnimation.IsDoingATrick() && skaterController.isGrounded && isDoingTrick == false ) 
		{ 
			skaterAnimation.SetOllieDown();
		}

		FrontFlip();
		BackFlip();
		ManualToe();
		ManualHeel();
		StaleGrab();

		if(halfPipeUp)
		{
			skateLoopAudioSound.volume = 0;
		}
		else
		{
			skateLoopAudioSound.volume = 1;
		}

		float horAxis = input.horizontalInput;
		float vertAxis = input.verticalInput;

		if(isGrinding)
		{
			horAxis = 0;
		}
		else
		{
			skaterAnimation.SetHorizontalAnimation(horAxis);
		}

		Vector3 localVelocity;
	
		// Ground steering only; on a half-pipe or in the air the horizontal axis spins the board
		// instead.
		if(!halfPipeUp && !trickUp)
		{
			float rot = -horAxis * 10.0f;
			Quaternion rotQ = Quaternion.Euler(skater.localEulerAngles.x, skater.localEulerAngles.y, rot);
			skater.localRotation = Quaternion.Slerp(skater.localRotation, rotQ, Time.deltaTime * 1);

			Vector3 moveDir = new Vector3(horAxis,0,vertAxis);

			if(moveDir != Vector3.zero)
			{
				var targetRotation = Quaternion.LookRotation(moveDir);
				myTrans.rotation = Quaternion.Lerp(transform.rotation,targetRotation, Time.deltaTime * 6f);
			}

			float analogMag = moveDir.magnitude; 

			if(analogMag > 0)
			{
				SpeedUp(analogMag);
			}
			else
			{
				SlowDown();
			}

			skaterAnimation.SetVerticalAnimation(analogMag);
		}
		else
		{
			// Example: at 90 speed, multiplier 2 and full stick, the board turns 180 degrees per
			// second, and pipeRotation gains the same amount regardless of direction.
			float lurch = horAxis * playerRotationSpeed * inAirRotationMultiplier * Time.deltaTime;
			pipeRotation += Mathf.Abs(lurch);
			skater.Rotate(0,lurch,0);
		}
	
		localVelocity = myTrans.forward * playerSpeed;
		float dot =  Vector3.Dot(Vector3.up, myTrans.forward);
		// Flat ground blends toward 0.7 of gravity; on a vertical face the blend pushes back along
		// forward, with the sign taken from whether the rider faces up or down.
		localVelocity += Vector3.Lerp(gravity * 0.7f, -myTrans.forward * gravity.magnitude * Mathf.Sign(dot), Mathf.Clamp(Mathf.Abs(dot),0f,1f));
		CheckForHalfPipeAndOllie(localVelocity);
		CheckForTrick();
		RotateToNormal();	
		// RotateToNormal only refreshes targetRot while grounded, so in the air the rider keeps
		// easing toward the last ground rotation.
		myTrans.rotation = Quaternion.Slerp(myTrans.rotation,targetRot,Time.deltaTime * 2);

		if(skaterController.isGrounded && skaterAnimation.IsDoingATrick() == false && skaterController.velocity.sqrMagnitude > 10.0f)
		{
			skateLoopAudioSound.volume = 0.75f;

			// Crawl speeds of 0.4 or less snap to zero so decay cannot leave the rider creeping.
			if ( Mathf.Abs(playerSpeed) <= 0.4f ) 
			{
				playerSpeed = 0;
				skateLoopAudioSound.Stop();
			}
		}
		else
		{
			skateLoopAudioSound.volume = 0;
		}
	
		// SpeedUp already caps speed; this catch also covers speed reached by other routes.
		if(playerSpeed > maxSpeed)
		{
			playerSpeed = maxSpeed;
		}
			
		if(trickBalanceMode)
		{
			CheckBalanceToFall();
		}
	}
	
	private void CheckForTrick()
	{
		// Leaving the ground starts a fresh airborne spin count, except on a half-pipe, which has
		// its own landing check.
		if( skaterController.isGrounded == false && halfPipeUp == false && trickUp == false)
		{
			trickUp = true;
			pipeRotation = 0;
		}

		if(trickUp && skaterController.isGrounded)
		{
			trickUp = false;
			// Landing with the board nearly sideways to the body counts as a fall.
			if(Mathf.Abs(Vector3.Dot(myTrans.forward,skater.forward)) < 0.1f)
			{
				Fall();
			}
			else if (pipeRotation > (oneEightyTrick.rotation.z * oneEightyTrick.dotAngle))
			{
				float multiplier = Mathf.Round(pipeRotation/180f);
				int extraPoints = (int)(oneEightyTrick.points * multiplier);
				score += extraPoints; 
				MasterAudio.PlaySound("Points");
				tricksString +=  " -- " + oneEightyTrick.trickText + " " + (180f * multiplier) + " --  " + extraPoints + " points!!!";
			}

			StartCoroutine(ResetTrickString());
		}
	}
	
	private void CheckForHalfPipeAndOllie(Vector3 moveDirection)
	{
		// A half-pipe run starts only when the rider points steeply up, moves faster than 65% of
		// maxSpeed, and the ground below is on layer 8.
		if(dotAngle >= halfPipeTrick.dotAngle && playerSpeed > (maxSpeed * 0.65f) && halfPipeUp == false && raycastHitLayer == 8)
		{
			halfPipeUp = true;
			pipeRotation = 0;
			tricksString += " -- " + halfPipeTrick.trickText;
			trickAudio.PlayOneShot(pipeUp);
		}
	
		if(halfPipeUp)
		{
			if(input.staleGrab)
			{
				skaterAnimation.SetLayerMaskByLayerNumber(1,0f);
			}
			else
			{
				skaterAnimation.SetLayerMaskByLayerNumber(1,1);
			}
		
			// This replaces the velocity passed in with a straight climb, and the climb fades as
			// playerSpeed drains each frame.
			moveDirection = (Vector3.up * playerSpeed) * 1.5f;
			playerSpeed -= (Time.deltaTime * (gravity.magnitude/2.0f));
		}

		if(input.ollieButtonUp && !JumpDown && skaterController.isGrounded && isDoingTrick == false) 
		{ 
			StartCoroutine(OllieJump());
		}
		
		// The 8 upward lift is held for the 0.4 seconds that OllieJump keeps JumpDown true.
		if(JumpDown && !halfPipeUp)
		{
			moveDirection.y = 8; 
		}
		
		moveDirection.y -= (Time.deltaTime * (gravity.magnitude * 0.5f));

		skaterController.Move((moveDirection * Time.deltaTime));
	
		if(halfPipeUp && skaterController.isGrounded)
		{
			skaterAnimation.SetLayerMaskByLayerNumber(1,0f);
			trickAudio.PlayOneShot(pipeDown);
			halfPipeUp = false;
			// Coming back down, the rider faces the other way and speed is negated to match; the
			// body must then be within about 53 degrees of the board, or the rider falls.
			myTrans.forward = -myTrans.forward;
			playerSpeed *= -1;
			if(Mathf.Abs(Vector3.Dot(myTrans.forward,skater.forward)) < 0.6f)
			{
				Fall();
			}
			else
			{
				if(pipeRotation > (oneEightyTrick.rotation.z * oneEightyTrick.dotAngle))
				{
				    float multiplier = Mathf.Round(pipeRotation/180f);
				    int extraPoints = (int)(oneEightyTrick.points * multiplier);
				    score += extraPoints; 
				    MasterAudio.PlaySound("Points");
				    tricksString +=  " -- " + oneEightyTrick.trickText + " " + (180f * multiplier) + " --  " + extraPoints + " points!!!";
				}
			}
		
			// The body snaps to the board's new facing so the next landing check starts aligned.
			skater.forward = myTrans.forward;
			StartCoroutine(ResetTrickString());
		}
	}
	
	public bool JumpDown = false;
	IEnumerator OllieJump()
	{
		JumpDown = true;
		Ollie();
		yield return new WaitForSeconds(0.4f);
		JumpDown = false;
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// This runs on every contact with a rail, so score rises by 3 for each collision report
		// during a grind.
		if(hit.collider.CompareTag("Slider"))
		{
			// Balance mode toggles, so it is flipped only on the first contact of a grind and
			// flipped back when the grind ends.
			if(!isGrinding)
			{
				BalanceMode();
				tempGrindScore = 0;
			}
		    skaterAnimation.SetAnimByString("Grind", true);
		    grindEffect.SetActive(true);
		    isGrinding = true;
			isDoingTrick = true;
		    camPos.SetGrindPosition();
			tricksString = " -- Royal! + " + tempGrindScore;
		    score += (3);
			tempGrindScore += 3;
			MasterAudio.PlaySound("Grind");
		}
		
		// Any contact with something other than a rail, or losing ground, ends the grind.
		if(!hit.collider.CompareTag("Slider") || !skaterController.isGrounded)
		{
			if(isGrinding) 
			{
				BalanceMode();
			    skaterAnimation.SetAnimByString("Grind",false);
			    grindEffect.SetActive(false);
			    isGrinding = false;
				isDoingTrick = false;
			    camPos.SetHomePosition();
				tricksString = "";
			}
		}
	
		if(hit.collider.CompareTag("Hitable"))
		{
			
			Rigidbody body = hit.collider.attachedRigidbody;
			HitAble hitable = body.gameObject.GetComponent<HitAble>();
			
			// Props that were already hit are skipped so they cannot be scored twice during their
			// deactivate delay.
			if(hitable.beenHit) 
			{
				return;
			}
		    score += hitable.points;
			
			// A message that is already showing is not replaced.
			if(uiHelper.showingInfoToo == false)
			{
		    	uiHelper.StartCoroutine(uiHelper.ShowInfoToo(hitable.nameOfProp));
			}
			hitable.StartCoroutine(hitable.WaitAndDeactivate());
			hitable.PlaySound();
		    if (body != null && !body.isKinematic)
		    {
		        body.velocity += hit.controller.velocity * 2;
		    }   
		}
		
		if(hit.collider.CompareTag("Death"))
		{
		    Fall();
		}
		
		if(hit.collider.CompareTag("Bounce"))
		{
			Bounce bounce = hit.gameObject.GetComponent<Bounce>();
			bounce.PlaySound();
		    score += bounce.points;
			if(uiHelper.showingInfoToo == false)
			{
		    	uiHelper.StartCoroutine(uiHelper.ShowInfoToo(bounce.nameOfProp));
			}
		}
		
		if(hit.collider.CompareTag("Collectable"))
		{
			
			Rigidbody body = hit.collider.attachedRigidbody;
			Collectable collect = body.gameObject.GetComponent<Collectable>();
			
			if(collect.beenHit) 
			{
				return;
			}
		    score += collect.points;
			collectablesDone++;
			if(uiHelper.showingInfoToo == false)
			{
		    	uiHelper.StartCoroutine(uiHelper.ShowInfoToo(collectablesDone + " out of 5 " + collect.nameOfProp + " found"));
			}
			collect.StartCoroutine(collect.WaitAndDeactivate());
			collect.PlaySound();
		}
	}
	
	private void Fall()
	{
		// A second cause while fallen is the same crash: no second ragdoll or reset.
		if(hasFallen)
		{
			return;
		}
		skater.forward = myTrans.forward;
		hasFallen = true;
		this.skateLoopAudioSound.Stop();
		this.trickAudio.PlayOneShot(fallSound);
		skater.gameObject.SetActive(false);
		// The ragdoll is spawned at the hidden body's pose and destroyed in ResetAfterFall.
		skaterCrashDollInstant = Instantiate(skaterCrashRag, skater.position, skater.rotation);
		StartCoroutine(iResetAfterFall());
	}

	private void Ollie()
	{
		int points = ollieTrick.points;
		score += points;
		tricksString += " -- " + ollieTrick.trickText + " " + points;
		skaterAnimation.StartCoroutine(skaterAnimation.DoOllie());
		if(halfPipeUp == false)
		{
		    trickAudio.PlayOneShot(ollieSound);
		}
		StartCoroutine(ResetTrickString());			
	}
	
	private void StaleGrab()
	{
		int points = staleGrab.points;
		
		if(input.staleGrab && !skaterController.isGrounded)
		{
			if(halfPipeUp)
			{
				points *= 2;
			}
			// Held-trick points pile up every frame and are doubled on a half-pipe; they bank only
			// on release.
			scoreThisTrick += points;
			MasterAudio.PlaySound("Points");
			tricksString = staleGrab.trickText + " " + scoreThisTrick + " points!";
			if(!staleGrab.doingTrick)
			{
				skaterAnimation.SetAnimByString("StaleGrab",true);
			}
			staleGrab.doingTrick = true;
			isDoingTrick = true;
		}
		else if(!input.staleGrab && staleGrab.doingTrick)
		{	isDoingTrick = false;
			score += scoreThisTrick;
			scoreThisTrick = 0;
			staleGrab.doingTrick = false;
			skaterAnimation.SetAnimByString("StaleGrab",false);
		}
		
		// Still holding the grab when touching the ground counts as a crash, and the pending
		// points are lost. The crash ends the grab, so holding it through the reset does not
		// crash again.
		if(input.staleGrab && staleGrab.doingTrick && skaterController.isGrounded)
		{	
			isDoingTrick = false;
			staleGrab.doingTrick = false;
			skaterAnimation.SetAnimByString("StaleGrab",false);
			Fall();
			tricksString = "Points lost";
			scoreThisTrick = 0;
		}

	}
	
	private void ManualToe()
	{
		int points = manualToe.points;
		
		if(input.manualToe && skaterController.isGrounded)
		{
			// The manual bleeds 30% of the normal deceleration, proportional to speed; dropping
			// below 1 while holding it causes a fall.
			playerSpeed -= (decelerationAmount * 0.3F *Time.deltaTime * playerSpeed);
			scoreThisTrick += points;
			MasterAudio.PlaySound("Points");
			tricksString = manualToe.trickText + " " + scoreThisTrick + " points!";
			if(!manualToe.doingTrick)
			{
				skaterAnimation.SetAnimByString("ManualToe",true);
			}
			manualToe.doingTrick = true;
			isDoingTrick = true;
		}
		else if(!input.manualToe && manualToe.doingTrick)
		{	
			isDoingTrick = false;
			score += scoreThisTrick;
			scoreThisTrick = 0;
			manualToe.doingTrick = false;
			skaterAnimation.SetAnimByString("ManualToe",false);
		}

		if(input.manualToe && manualToe.doingTrick && skaterController.isGrounded && playerSpeed < 1)
		{	
			isDoingTrick = false;
			manualToe.doingTrick = false;
			Fall();
			tricksString = "Points lost";
			scoreThisTrick = 0;
		} 
	}
	
	private void ManualHeel()
	{
		int points = manualHeel.points;

		if(input.manualHeel && skaterController.isGrounded)
		{
			playerSpeed -= decelerationAmount * 0.3F * Time.deltaTime * playerSpeed;
			scoreThisTrick += points;
			MasterAudio.PlaySound("Points");
			tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";
			if(!manualHeel.doingTrick)
			{
				skaterAnimation.SetAnimByString("ManualHeel",true);
			}
			manualHeel.doingTrick = true;
			isDoingTrick = true;
		}
		else if(!input.manualHeel && manualHeel.doingTrick)
		{	
			isDoingTrick = false;
			score += scoreThisTrick;
			scoreThisTrick = 0;
			manualHeel.doingTrick = false;
			skaterAnimation.SetAnimByString("ManualHeel",false);
		}
		
		if(input.manualHeel && manualHeel.doingTrick && skaterController.isGrounded && playerSpeed < 1)
		{	
			isDoingTrick = false;
			manualHeel.doingTrick = false;
			Fall();
			tricksString = "Points lost";
			scoreThisTrick = 0;
		}  
	}
		
	private void SpeedUp()
	{
		if(skaterAnimation.IsDoingATrick())
		{
			return;
		}
		
		// The argument-free version adds the full pushPower every frame; it is used while
		// grinding.
		playerSpeed += pushPower;
		playerSpeed = Mathf.Min(playerSpeed,maxSpeed);
		
		if(!skateLoopAudioSound.isPlaying)
		{
			skateLoopAudioSound.Play();
		}
	}
	
	private void SpeedUp(float amount)
	{
		if(skaterAnimation.IsDoingATrick())
		{
			return;
		}
		
		playerSpeed += (pushPower * amount);
		playerSpeed = Mathf.Min(playerSpeed,maxSpeed);
		
		if(!skateLoopAudioSound.isPlaying)
		{
			skateLoopAudioSound.Play();
		}
	}
	
	private void SlowDown()
	{
		if(skaterAnimation.IsDoingATrick())
		{
			return;
		}
		// Decay is proportional to speed, so it slows down exponentially and never reaches zero by
		// itself.
		playerSpeed -= (decelerationAmount * Time.deltaTime * playerSpeed);
		
		if(!skateLoopAudioSound.isPlaying)
		{
			skateLoopAudioSound.Play();
		}		
	}
	
	void FrontFlip()
	{
		if(input.frontFlip && !skaterController.isGrounded && isDoingTrick == false)
		{
			isDoingTrick = true;
			skaterAnimation.SetAnimByString("FrontFlip", true);
			tricksString += " -- " + frontFlip.trickText + " + " + frontFlip.points;
			// Flips lock out other tricks for one second; points are awarded immediately.
			StartCoroutine(iResetTrick());
			score += frontFlip.points;
		}
	}
	
	void BackFlip()
	{
		if(input.backFlip && !skaterController.isGrounded && isDoingTrick == false)
		{
			isDoingTrick = true;
			skaterAnimation.SetAnimByString("BackFlip", true);
			StartCoroutine(iResetTrick());
			tricksString += " -- " + backFlip.trickText + " + " + backFlip.points;
			score += backFlip.points;
		}
	}
	
	IEnumerator iResetTrick()
	{
		yield return new WaitForSeconds(1f);
		isDoingTrick = false;
	}
	
	public void ResetAfterFall()
	{
		hasFallen = false;
		Destroy(skaterCrashDollInstant.gameObject);
		skater.gameObject.SetActive(true);
		
		// Every fall puts the rider back at the start point, away from what felled it. A rider
		// who fell while grinding also has grind state plus balance mode undone.
		transform.position = playerStartPos;
		if(isGrinding)
		{
			BalanceMode();
			skaterAnimation.SetAnimByString("Grind",false);
		    grindEffect.SetActive(false);
		    isGrinding = false;
			isDoingTrick = false;
		    camPos.SetHomePosition();
			tricksString = "";
		}
	}
	
	IEnumerator iResetAfterFall()
	{
		yield return new WaitForSeconds(1f);
		// The 1.5 second wait gives the fade time to cover the reset.
		GetComponent<FadeInOut>().StartCoroutine(GetComponent<FadeInOut>().FadeToBlackThenBack());
		yield return new WaitForSeconds(1.5f);
		ResetAfterFall();
	}
	
	void RotateToNormal()
	{
		//Skater raycast under with offset
		Ray rayForNormal = new Ray(myTrans.position + Vector3.up, -Vector3.up);
		RaycastHit hitInfo = new RaycastHit();
		if(Physics.Raycast(rayForNormal, out hitInfo, 120.0f))
		{
			// Forward is projected onto the hit surface, so the rider stays flush with slopes and
			// ramp walls.
			playerRight = Vector3.Cross(hitInfo.normal,myTrans.forward);
			playerForward = Vector3.Cross(playerRight,hitInfo.normal); 

			if(skaterController.isGrounded)
			{
				targetRot = Quaternion.LookRotation(playerForward,hitInfo.normal);
			}
			raycastHitLayer = hitInfo.transform.gameObject.layer;
		}		
	}
	
	private void CheckBalanceToFall()
	{
		// The slider runs both ways; going past 0.6 either way is a fall.
		if(Mathf.Abs(uiHelper.slider.value) > 0.6f)
		{
			Fall();
		}
	}
	
	/// <summary>
	/// Toggles rather than sets, so calls must come in pairs to keep the slider and the mode in
	/// step.
	/// </summary>
	public void BalanceMode()
	{
		if(trickBalanceMode)
		{
			trickBalanceMode = false;
		}
		else
		{
			trickBalanceMode = true;
		}
		uiHelper.BalanceSliderMode();
	}
	
	public bool trickUp;
	
	IEnumerator ResetTrickString()
	{
		yield return new WaitForSeconds(1.5f);
		tricksString = "";
	}
	
}
