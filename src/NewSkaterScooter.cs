/*
 * Runs the skater's per-frame trick scoring, free air rotation, grinding and the fall-and-respawn
 * cycle. Update reads speed from the Rigidbody, adds up the model's yaw while airborne and scores
 * or punishes it on landing, then calls the held tricks, grinding and flips in a fixed order.
 * These share isDoingTrick, scoreThisTrick, tricksString and score, and flips use isDoingTrick as
 * a one-second lock that iResetTrick releases. Fall freezes the Rigidbody and drops the ragdoll,
 * and 3.5 seconds later ResetAfterFall moves the skater to the nearest respawn point and gives
 * control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using RootMotion.Demos;


public class NewSkaterScooter : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start by the component on the scene object named "Ragdoll", so any value set
    /// in the inspector is replaced.
    /// </summary>
    public RagdollUtilityDemo ragDoll;

    //Trick initzialation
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

    /// <summary>
    /// Grinding reads this every frame; this class only clears it, when a grind stalls below speed
    /// 1.
    /// </summary>
    public bool isGrinding;
    public GameObject grindEffect;

    /// <summary>
    /// Last trick message: held tricks and rotations replace it, while flips append to whatever is
    /// already there.
    /// </summary>
    public string tricksString;
    public int score;
    public bool hasFallen;
    public int collectablesDone;
    /// <summary>
    /// Points from the held tricks (fly, heel manual), built up per frame and moved into score on
    /// release, or thrown away on a fall.
    /// </summary>
    private int scoreThisTrick;

    public bool isDoingTrick;

    /// <summary>
    /// Running grind total for the message; it goes back to 0 on any frame without a grind.
    /// </summary>
    float tempGrindScore;
    //Mostly things relted to the skater

    //Main character related

    public int playerRotationSpeed = 90;
    public int inAirRotationMultiplier = 2;
    public float pushPower = 3.5f;
    public int maxSpeed = 12;
    public float decelerationAmount = 0.1f;

    public Transform playerModel;
    public SkaterAnimation skaterAnimation;

    public string raycastHitLayer;

    // Stuff for the half pipe
    public float upImpulse;
    public bool halfPipeUp;
    public float playerSpeed;
    /// <summary>
    /// Cooldown in seconds between half-pipe impulses, applied through nextJump.
    /// </summary>
    float halfPipeRate = 3f;


    public bool isGrounded;

    public GameObject[] reSpawnPoints;

    /// <summary>
    /// Dot of world up with the model's forward: 1 when the model points straight up, 0 when level,
    /// -1 when pointing down.
    /// </summary>
    float dotAngle;

    ECM.Components.CharacterMovement move;
    ECM.Examples.EthanPlatformerController skaterController;
    ECM.Helpers.OrientModelToGround orientToGround;

    Rigidbody rigid;
    SkaterInput input;

    float nextJump = 0f;

    /// <summary>
    /// Unsigned degrees of yaw added up over one airborne spell.
    /// </summary>
    float pipeRotation;

    /// <summary>
    /// Edge flag: set on the first airborne frame and cleared on the landing frame, so the jump and
    /// land code each run once per jump.
    /// </summary>
    bool justJumped;


    PlayerStats playerStats;

    private void Start()
    {
        ragDoll = GameObject.Find("Ragdoll").GetComponent<RagdollUtilityDemo>();

        skaterAnimation = GetComponent<SkaterAnimation>();
        input = GetComponent<SkaterInput>();
        move = GetComponent<ECM.Components.CharacterMovement>();
        skaterController = GetComponent<ECM.Examples.EthanPlatformerController>();
        orientToGround = GetComponent<ECM.Helpers.OrientModelToGround>();
        rigid = GetComponent<Rigidbody>();
        playerStats = GetComponent<PlayerStats>();

        // Seeds forwardVelocity so its first call doesn't measure from the origin.
        previousPosition = transform.position;

        // GetClosetRespawnPoint needs at least one object tagged "SP" in the scene.
        reSpawnPoints = GameObject.FindGameObjectsWithTag("SP");

        canControl = true;
      
    }

    public bool canControl;

    private void Update()
    {


       // Rigidbody speed in any direction; the half-pipe launch and the below-1 stall checks for
       // grind and manual both use it.
       playerSpeed = rigid.velocity.magnitude;



        dotAngle = Vector3.Dot(Vector3.up, playerModel.forward);

        if (!move.isGrounded)
        {
            // Rotate player by how much the player is going L OR R 

            if (!justJumped)
            {
                pipeRotation = 0f;
                justJumped = true;
                MasterAudio.PlaySound("Jump");


                // Ground alignment is turned off so the yaw added below isn't undone while in the
                // air.
                orientToGround.orientToGround = false;
            }



            // Left/right input turns the model up to 500 degrees per second; for example x = 0.5
            // at 60 fps gives about 4.17 degrees per frame.
            float moveAmount = skaterController.moveDirection.x * 500 * Time.deltaTime;

            playerModel.Rotate(0f, moveAmount, 0f);

            // The absolute value counts left and right turns alike, so spinning back and forth
            // still builds up rotation.
            pipeRotation += Mathf.Abs(moveAmount);
        }
        else
        {
            if (justJumped)
            {
                MasterAudio.PlaySound("Land");
                justJumped = false;
                // Compares the body's forward with the model's: near 0 means the model landed
                // sideways to the direction of travel, and near ±1 means it landed aligned or
                // reversed.
                float differenceInRotations = Vector3.Dot(transform.forward, playerModel.forward);

                if (pipeRotation > 360f)
                {
                    // Only a turn of more than 360 degrees is judged: |dot| under 0.3 (roughly 72
                    // to 108 degrees off) falls, and anything else scores pipeRotation / 5, so 540
                    // degrees gives 108 points.
                    if (Mathf.Abs(differenceInRotations) < .3f)
                    {
                        Fall();
                    }
                    else
                    {
                        int points = Mathf.RoundToInt(pipeRotation / 5);

                        tricksString = " Rotate! " + points + " points!";
                        score += points;
                        MasterAudio.PlaySound("Points");

                    }
                }

                orientToGround.orientToGround = true;


            }



        }



        // Copied after the air handling, so every trick below sees this frame's ground state.
        isGrounded = move.isGrounded;



        // Order matters: the held tricks run before the flips, so a fly or manual in progress sets
        // isDoingTrick and blocks a flip on the same frame.
        ManualHeel();
        Fly();

        Grinding();

        BackFlip();
        FrontFlip();



    }


    void DoAudio()
    {

    }




    void CheckForHalfPipe()
    {
        // A launch needs all of these: grounded, the model tilted up past the trick's dotAngle,
        // faster than its launch speed, and the cooldown passed.
        if (move.isGrounded && !halfPipeUp && dotAngle > halfPipeTrick.dotAngle && playerSpeed > halfPipeTrick.lauchSpeed && Time.time > nextJump)
        {

            move.ApplyVerticalImpulseNoForward(upImpulse);
            halfPipeUp = true;
            nextJump = Time.time + halfPipeRate;
            Debug.Log("Impulse ");
            // While this is false, the launch frame (still grounded) can't clear halfPipeUp at
            // once; StopHalfpipe sets it again after 3 seconds.
            canHalfpipeGround = false;
            StartCoroutine(StopHalfpipe());
        }





        if (halfPipeUp && move.isGrounded && canHalfpipeGround)
        {
            halfPipeUp = false;
        }
    }

    bool canHalfpipeGround;
    IEnumerator StopHalfpipe()
    {
        yield return new WaitForSeconds(3f);
        canHalfpipeGround = true;
    }


    Vector3 previousPosition;

    float forwardVelocity()
    {
        // Speed is found from the change in local position since the previous call, and each call
        // moves previousPosition on, so a second call in the same frame returns 0.
        var velocity = (transform.localPosition - previousPosition).magnitude / Time.deltaTime;
        previousPosition = transform.localPosition;
        return velocity;

    }

    void HitLayer()
    {
        // Starts one unit above the model and casts 3 units down; when nothing is hit, the last
        // stored tag stays.
        Ray ray = new Ray(playerModel.position + Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, 3f))
        {
            raycastHitLayer = hit.transform.gameObject.tag;
        }


    }

    /// <summary>
    /// While fly is held in the air, fly.points is added every frame, so 2 points at 60 fps builds
    /// 120 per second. Letting go banks the total, and still holding it on touchdown makes the
    /// skater fall and lose the points.
    /// </summary>
    void Fly()
    {
        int points = fly.points;
        if (input.fly && !isGrounded)
        {
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");
            tricksString = fly.trickText + " " + scoreThisTrick + " points!";

            if (!fly.doingTrick)
            {
                // The animation starts only on the first held frame; later frames only add points.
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

        if (input.fly && fly.doingTrick && isGrounded)
        {
            isDoingTrick = false;
            fly.doingTrick = false;
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
        }

    }



    /// <summary>
    /// Grounded counterpart of Fly that also takes away control while held. Leaving the ground
    /// while still holding stops the points without ending the trick, and slowing below speed 1
    /// while holding causes a fall.
    /// </summary>
    void ManualHeel()
    {
        int points = manualHeel.points;
        if (input.manualHeel && isGrounded)
        {
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");
            tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";

            if (!manualHeel.doingTrick)
            {
                skaterAnimation.SetAnimByString("ManualHeel", true, 1, 1);
            }
            manualHeel.doingTrick = true;
            isDoingTrick = true;
            canControl = false;

        }
        else if (!input.manualHeel && manualHeel.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            manualHeel.doingTrick = false;
            skaterAnimation.SetAnimByString("ManualHeel", false, 1, 0);
            canControl = true;
        }

        if (input.manualHeel && manualHeel.doingTrick && isGrounded && playerSpeed < 1f)
        {
            isDoingTrick = false;
            manualHeel.doingTrick = false;
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
        }

    }



    /// <summary>
    /// Each grinding frame adds 3 straight to score, so 60 frames give 180. The message shows the
    /// total before this frame's 3 is added, and a stall below speed 1 makes the skater fall and
    /// ends the grind.
    /// </summary>
    public void Grinding()
    {
        if (isGrinding)
        {
            skaterAnimation.SetAnimByString("Grind", true);
            grindEffect.SetActive(true);

            tricksString = " -- Royal! + " + tempGrindScore;
            score += 3;
            tempGrindScore += 3;
            MasterAudio.PlaySound("Grind");


            if (playerSpeed < 1f)
            {
                Fall();
                isGrinding = false;
            }


        }
        else
        {
            tempGrindScore = 0;

            skaterAnimation.SetAnimByString("Grind", false);
            grindEffect.SetActive(false);
        }
    }





    /// <summary>
    /// Fires only in the air and outside another trick: it awards points at once and locks for one
    /// second. On the next frame the else branch clears the animation flag, so the flag stays true
    /// for a single frame.
    /// </summary>
    void BackFlip()
    {
        if (input.backFlip && !isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("BackFlip", true);
            StartCoroutine(iResetTrick());
            tricksString = tricksString + " -- " + backFlip.trickText + " + " + backFlip.points;
            score += backFlip.points;
        }
        else
        {
            skaterAnimation.SetAnimByString("BackFlip", false);
        }
    }

    /// <summary>
    /// Same rules as BackFlip. BackFlip runs first in Update, so when both inputs are held, only
    /// the back flip fires.
    /// </summary>
    void FrontFlip()
    {
        if (input.frontFlip && !isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("FrontFlip", true);
            tricksString = tricksString + " -- " + frontFlip.trickText + " + " + frontFlip.points;
            StartCoroutine(iResetTrick());
            score += frontFlip.points;
        }
        else
        {
            skaterAnimation.SetAnimByString("FrontFlip", false);
        }
    }






    /// <summary>
    /// Clearing hasFallen lets Fall run again, and turning kinematic off gives physics control back
    /// at the respawn point.
    /// </summary>
    public void ResetAfterFall()
    {
        hasFallen = false;
        skaterAnimation.SetAnimByString("ManualHeel", false, 1, 0);
        ragDoll.Reset();
        transform.position = GetClosetRespawnPoint().position;
        rigid.isKinematic = false;
        canControl = true;
    }

    IEnumerator iResetAfterFall()
    {
        // The held-trick animations stop at once; the two waits together delay the reset by 3.5
        // seconds.
        skaterAnimation.SetAnimByString("Fly", false);
        skaterAnimation.SetAnimByString("ManualHeel", false);
        skaterAnimation.SetAnimByString("ManualToe", false);
        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(2.5f);

        ResetAfterFall();
    }

    IEnumerator iResetTrick()
    {
        yield return new WaitForSeconds(1f);
        isDoingTrick = false;
    }




    /// <summary>
    /// Linear search for the nearest spawn point, starting from the first one. The strict &lt;
    /// keeps the earlier point on a tie, and an empty array throws at index 0.
    /// </summary>
    public Transform GetClosetRespawnPoint()
    {
        Transform bestTarget = reSpawnPoints[0].transform;

        foreach (GameObject spawnPoints in reSpawnPoints)
        {
            if (Vector3.Distance(transform.position, spawnPoints.transform.position) < Vector3.Distance(transform.position, bestTarget.position))
            {
                bestTarget = spawnPoints.transform;
            }
        }

        return bestTarget;
    }

    public void Fall()
    {
        // The hasFallen guard stops repeated calls, such as a stalled grind on every frame, from
        // restarting the fall before the reset.
        if (!hasFallen)
        {
            MasterAudio.PlaySound("Fall1");
            hasFallen = true;
            rigid.isKinematic = true;
            // Zeroing the model's local rotation removes any spin left over from the air.
            playerModel.localEulerAngles = Vector3.zero;
            ragDoll.Fall();
            StartCoroutine(iResetAfterFall());

        }
    }
}
