/*
 * Runs the skater's per-frame trick and scoring logic. Update reads ground contact from
 * SphereGroundDetection to detect take-off and landing, scores spins on landing, and then runs the
 * manual, fly, grind and flip checks in that order. The score, the shared scoreThisTrick,
 * isDoingTrick and tricksString are passed between these checks. Fall hands the body to the
 * ragdoll, and after a delay ResetAfterFall teleports the skater to the nearest "SP" respawn
 * point. Start looks up the "SkaterNew" and "Ragdoll" objects and sibling components, so these
 * must exist in the scene.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Demos;
using ECM.Helpers;
using ECM.Components;
using ECM.Examples;
using DarkTonic.MasterAudio;
using DG.Tweening;


public class NewSkater : MonoBehaviour
{

    public RagdollUtilityDemo ragDoll;

    public int playerRotationSpeed = 90;
    public int inAirRotationMultiplier = 2;



    public float pushPower = 3.5f;
    public int maxSpeed = 12;
    public float decelerationAmount = 0.1f; //how much to decelerate when colliding
    /// <summary>
    /// Seconds that must pass between two half-pipe launch impulses.
    /// </summary>
    private float halfPipeRate = 3f; //time between jumps in halfpipe
    Vector3 previousPosition;



    //tricks.
    public Trick ollieTrick;
    public Trick halfPipeTrick;
    public Trick oneEightyTrick;
    public Trick frontFlip;
    public Trick backFlip;
    public Trick manualToe;
    public Trick manualHeel;
    public Trick staleGrab;
    public Trick starJump;
	public Trick fly;

    //grind
    public bool isGrinding;
    public GameObject grindEffect;

    //used to pass score to gameoverscript
    public string tricksString;
    public int score;
    public bool hasFallen;
    public int collectablesDone;
    /// <summary>
    /// Points from the held manual and fly tricks build up here and are added to score only when
    /// the trick is released.
    /// </summary>
    int scoreThisTrick;
    public bool isDoingTrick;//block tricks by checking if doing a trick

    float tempGrindScore;

    public Transform playerModel;

    public SkaterAnimation skaterAnimation;
    //check for hitting half pipe
    public string raycastHitLayer;

  
    public float upImpulse;

    public bool halfPipeUp;

    public float playerSpeed;
    public bool isGrounded;
    public GameObject[] reSpawnPoints;
    float dotAngle;
    private bool canRotate = true;
    private ECM.Components.CharacterMovement move;
    ECM.Examples.EthanPlatformerController skaterController;
    private ECM.Helpers.OrientModelToGround orientToGround;
    private Rigidbody rigid;
    private SkaterInput input; //reference to skater input
    private float nextJump;
    private float pipeRotation;
    /// <summary>
    /// True from the first airborne frame until landing, so take-off and landing each run only once
    /// per jump.
    /// </summary>
    bool justJumped;

    PlayerStats playerStats;
    SphereGroundDetection ground;

    public bool canControl;


    bool canHalfpipeGround;



    void Start()
    {
        ground = GameObject.Find("SkaterNew").GetComponent<SphereGroundDetection>();

        ragDoll = GameObject.Find("Ragdoll").GetComponent<RagdollUtilityDemo>();

        skaterAnimation = GetComponent<SkaterAnimation>();
        input = GetComponent<SkaterInput>();
        move = GetComponent<CharacterMovement>();
        skaterController = GetComponent<EthanPlatformerController>();
        orientToGround = GetComponent<OrientModelToGround>();
        rigid = GetComponent<Rigidbody>();
        playerStats = GetComponent<PlayerStats>();
        previousPosition = transform.position;
        // GetClosetRespawnPoint reads the first entry, so at least one object tagged "SP" must
        // exist.
        reSpawnPoints = GameObject.FindGameObjectsWithTag("SP");
        canControl = true;
    }

    IEnumerator jumpCalmDown()
    {
        yield return new WaitForSeconds(1);
        canRotate = true;


    }





    #region   Update

    void Update()
    {
        playerSpeed = rigid.velocity.magnitude;
        dotAngle = Vector3.Dot(Vector3.up, playerModel.forward);


        // On the first airborne frame the spin counter is reset and ground orientation is turned
        // off so the model can turn freely in the air.
        if(!ground.matGrounded){


            if(!justJumped){

            
                canRotate = false;
                pipeRotation = 0;
                justJumped = true;
                MasterAudio.PlaySound("Jump");

                orientToGround.orientToGround = false;
            }


            // At 60 fps with a full input of 1 this is about 8.3 degrees per frame, so 360 degrees
            // is passed after about 43 frames.
            float tempRotateAmount = skaterController.moveDirection.x  * 500*Time.deltaTime;
            if(input.staleGrab){
            playerModel.Rotate(0,tempRotateAmount,0);}
            // The spin counter grows from the input even when the model is not rotating because
            // staleGrab is not held.
            pipeRotation += Mathf.Abs(tempRotateAmount);


        }else if (justJumped){
        MasterAudio.PlaySound("Land");
				justJumped = false;
				// A dot product below 0.3 in size means the model is more than about 72 degrees
				// away from both forward and backward, roughly sideways, which counts as a failed
				// landing.
				float dotRotate = Vector3.Dot(transform.forward, playerModel.forward);

				if(pipeRotation > 360){
                    if(Mathf.Abs(dotRotate)<0.3f){
                        Fall();
				    }else{

						// One point per 5 degrees: 540 degrees scores 108 points.
						int scoreAdd = Mathf.RoundToInt(pipeRotation / 5);
						tricksString = " Rotate! " + scoreAdd + " points!";
						score += scoreAdd;

						MasterAudio.PlaySound("Points");
				    }
                }

				orientToGround.orientToGround = true;
            }

        // isGrounded is refreshed here, before the trick checks below read it.
        isGrounded = ground.matGrounded;
        ManualHeel();
        Fly();

        Grinding();
        BackFlip();
        FrontFlip();


    }

    void DoAudio()
    {
    }
    #endregion

    #region CHECKS

    void CheckForHalfPipe()
    {
        // A launch needs ground contact, a nose pitched above the trick's dot threshold and enough
        // speed, and it is limited to one launch per halfPipeRate seconds.
        if (move.isGrounded && !halfPipeUp && dotAngle > halfPipeTrick.dotAngle && playerSpeed > halfPipeTrick.lauchSpeed)
        {
            if (Time.time > nextJump)
            { //make sure can only jump once per amount of seconds (halfPipeRate)
                move.ApplyVerticalImpulseNoForward(upImpulse);
                halfPipeUp = true;
                nextJump = Time.time + halfPipeRate;
				Debug.Log("Impulse ");

                // This blocks the landing reset for 3 seconds, so the frames still grounded right
                // after the impulse do not clear halfPipeUp.
                canHalfpipeGround = false;
                StartCoroutine(StopHalfpipe());
            }
        }
        if (halfPipeUp && move.isGrounded && canHalfpipeGround) //reset halfPipeUp = false when lands
        {
            halfPipeUp = false;
        }
    }

    IEnumerator StopHalfpipe(){

        yield return new WaitForSeconds(3);
        canHalfpipeGround = true;

    }

    float forwardVelocity(){
		// Each call moves previousPosition forward, so a second call in the same frame measures
		// zero distance.
		float vel =  (this.transform.localPosition - previousPosition).magnitude / Time.deltaTime;
		previousPosition = transform.localPosition;
		return vel;
    }

    void HitLayer()
    {
        // Casts down 3 units from one unit above the model and stores the tag of the hit object;
        // if nothing is hit, the previous tag is kept.
        Ray ray = new Ray(playerModel.position + Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, 3))
        {

            raycastHitLayer = hit.transform.gameObject.tag;


        }


    }

    void Fly()
    {
		int points = fly.points;
        // Points are added every frame the trick is held in the air, so the total grows with frame
        // rate as well as with time.
        if (input.fly && !isGrounded)
        {
			scoreThisTrick += points;
			MasterAudio.PlaySound("Points");

			tricksString = fly.trickText + " " + scoreThisTrick + " points!";
			if(!fly.doingTrick){
                skaterAnimation.SetAnimByString("Fly", true);
            }
			fly.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.fly && fly.doingTrick)
		{
            isDoingTrick = false;

			score += scoreThisTrick;
			scoreThisTrick = 0;

			fly.doingTrick = false;
            skaterAnimation.SetAnimByString("Fly", false);
        }
        // Still holding fly on touchdown ends the trick in a fall, and the unbanked points are
        // lost.
        if (input.fly && fly.doingTrick && isGrounded)
        {
            isDoingTrick = false;

            fly.doingTrick = false;
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
        }

    }

    void ManualHeel()
    {
        int points = manualHeel.points;
        if (input.manualHeel && isGrounded)
        {
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");

            tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";
            if(!manualHeel.doingTrick){
                skaterAnimation.SetAnimByString("ManualHeel", true,1,1);
            }
            manualHeel.doingTrick = true;
            isDoingTrick = true;
            // Steering is locked during a manual; it comes back on release or in ResetAfterFall
            // after a fall.
            canControl = false;
        }
        else if (!input.manualHeel && manualHeel.doingTrick)
        {
			    isDoingTrick = false;

			    score += scoreThisTrick;
			    scoreThisTrick = 0;

			    manualHeel.doingTrick = false;
			    skaterAnimation.SetAnimByString("ManualHeel", false,1,0);
            canControl = true;
        }
        // Holding the manual below speed 1 causes a fall, and the points gathered, including this
        // frame's, are thrown away.
        if (input.manualHeel && manualHeel.doingTrick && isGrounded && playerSpeed < 1)
        {
            isDoingTrick = false;

            manualHeel.doingTrick = false;
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
        }

    }
    public void Grinding()
    {
        // isGrinding is set from FootTrigger's physics callback. Each frame it adds 3 points,
        // which at 60 fps is 180 points a second.
        if (isGrinding)
        {
            skaterAnimation.SetAnimByString("Grind", true);
			grindEffect.SetActive(true);
			// The text shows the grind total as it was before this frame's 3 points are added.
			tricksString = " -- Royal! + " + tempGrindScore;
			score += 3;
			tempGrindScore += 3;
			MasterAudio.PlaySound("Grind");
			if (playerSpeed < 1)
            {
                Fall();
                isGrinding = false;
            }
        } else {
            tempGrindScore = 0;
			skaterAnimation.SetAnimByString("Grind", false);
			grindEffect.SetActive(false);
		}
    }

    void BackFlip()
    {
        if (input.backFlip && !isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;

            skaterAnimation.SetAnimByString("BackFlip", true);
			// isDoingTrick blocks any other flip for one second and is then cleared by
			// iResetTrick.
			StartCoroutine(iResetTrick());

			tricksString += " -- " + backFlip.trickText + " + " + backFlip.points;
			score += backFlip.points;
        }
        else
        {
            // The flip animation flag is true only on the frame the flip starts and is cleared on
            // every other frame.
            skaterAnimation.SetAnimByString("BackFlip", false);
        }
    }

    void FrontFlip()
    {
        if (input.frontFlip && !isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;

            skaterAnimation.SetAnimByString("FrontFlip", true);
			tricksString += " -- " + frontFlip.trickText + " + " + frontFlip.points;
			StartCoroutine(iResetTrick());
			score += frontFlip.points;
        }
        else
        {
            skaterAnimation.SetAnimByString("FrontFlip", false);
        }
    }


    public void ResetAfterFall()
    {
        hasFallen = false;
        skaterAnimation.SetAnimByString("ManualHeel", false,1,0);
        ragDoll.Reset();
        // Physics is switched back on only after the teleport, so the body starts again from the
        // respawn point.
        transform.position = GetClosetRespawnPoint().position;
        rigid.isKinematic = false;
        canControl = true;

    }

    IEnumerator iResetAfterFall()
    {
        skaterAnimation.SetAnimByString("Fly", false);
        skaterAnimation.SetAnimByString("ManualHeel", false);
		skaterAnimation.SetAnimByString("ManualToe", false);

		// The two waits add up to 3.5 seconds of ragdoll before the reset.
		yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(2.5f);
        ResetAfterFall();
    }

    IEnumerator iResetTrick()
    {
       
        yield return new WaitForSeconds(1);
        isDoingTrick = false;
    }


    public Transform GetClosetRespawnPoint()
    {
        Transform returnTransform = reSpawnPoints[0].transform;
        foreach (GameObject respawn in reSpawnPoints)
        {
            // The comparison is strict, so when two points are equally near, the one found first
            // is kept.
            if (Vector3.Distance(transform.position, respawn.transform.position) < Vector3.Distance(transform.position, returnTransform.position))
            {
                returnTransform = respawn.transform;
            }
        }

        return returnTransform;
    }

    public void Fall()
    {
        // hasFallen stays set until ResetAfterFall, so repeated calls from trick checks during a
        // fall do nothing.
        if (hasFallen == false)
        {
			MasterAudio.PlaySound("Fall1");
			hasFallen = true;

            // A kinematic body stops the rigidbody's physics while the ragdoll plays the fall.
            rigid.isKinematic = true;

            playerModel.localEulerAngles = Vector3.zero;
            ragDoll.Fall();
            StartCoroutine(iResetAfterFall());
        }

    }

    #endregion
}
