/*
 * Drives a skateboarder from SkaterInput: Updates steers, pushes or brakes playerSpeed, leans and
 * turns the rig, and checks every trick each call, adding points to score and text to
 * tricksString. Flips, manuals, the grab, ollies, half-pipe lips and air spins share isDoingTrick,
 * trickUp, halfPipeUp, pipeRotation and scoreThisTrick, so a change to one trick can block or end
 * another. Controller hits sorted by tag start and stop grinds and score props, bounces and
 * collectables. Any crash goes through Fall, which hides the model, spawns a ragdoll and starts a
 * timed chain that fades the screen and calls ResetAfterFall. Start must run first, because the
 * other methods use its cached components without checks.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Skater : MonoBehaviour
{
    /// <summary>
    /// Trick assets give each move its points, text and, for the spin and half-pipe, the rotation
    /// and dot thresholds; the manuals and the grab also store their running doingTrick flag on the
    /// asset.
    /// </summary>
    public Trick ollieTrick;
    public Trick halfPipeTrick;
    public Trick oneEightyTrick;
    public Trick frontFlip;
    public Trick backFlip;
    public Trick manualToe;
    public Trick manualHeel;
    public Trick staleGrab;
    public Trick starJump;

    public AudioClip skatingLoopSound;
    public AudioClip pedalSound;
    public AudioClip ollieSound;
    public AudioClip fallSound;
    public AudioClip hitSound;
    public AudioClip pipeUp;
    public AudioClip pipeDown;

    public Transform skater;
    public Transform skaterCrashRag;
    public Transform pedalModel;
    /// <summary>
    /// Flipped by BalanceMode on grind start and end; while true, each Updates call checks the
    /// balance slider for a crash.
    /// </summary>
    public bool trickBalanceMode;
    private Transform skaterCrashInstant;
    private Transform skaterCrashDollInstant;
    public bool isGrinding;
    public GameObject grindEffect;
    /// <summary>
    /// Text built up as tricks land; ResetTrickString coroutines clear it 1.5 s after many of them.
    /// </summary>
    public string tricksString;
    public int score;
    public bool hasFallen;
    /// <summary>
    /// True from entering the half-pipe until landing from it; it switches Updates from steering to
    /// in-air spinning.
    /// </summary>
    [HideInInspector]
    public bool halfPipeUp;
    public float playerSpeed;
    public CameraPositions camPos;
    private float dotAngle;
    public ECM.Components.CharacterMovement skaterController;
    private Transform myTrans;
    private int raycastHitLayer;
    private Vector3 playerForward;
    private Vector3 playerRight;
    private Vector3 playerStartPos;
    private Quaternion playerStartRot;
    private Quaternion targetRot;
    private UIHelper uiHelper;
    private Animator anim;
    private AudioSource skateLoopAudioSound;
    private AudioSource trickAudio;
    /// <summary>
    /// Sum of absolute spin degrees since take-off, turned into half-turns for the spin bonus on
    /// landing.
    /// </summary>
    private float pipeRotation;
    private float vertOrigRot;
    public int collectablesDone;
    private SkaterInput input;
    [HideInInspector]
    public SkaterAnimation skaterAnimation;
    /// <summary>
    /// Running points of the held manual or grab; banked into score on release, lost on a crash.
    /// </summary>
    private int scoreThisTrick;
    public bool isDoingTrick;
    private float tempGrindScore;
    public AudioSource skateLoop;
    /// <summary>
    /// Marks an ordinary jump, as opposed to a half-pipe launch, so landing can score the spin.
    /// </summary>
    public bool trickUp;
    /// <summary>
    /// Held for 0.4 s by OllieJump so holding the button cannot start a second ollie at once.
    /// </summary>
    public bool JumpDown;

    public int playerRotationSpeed = 90;
    public int inAirRotationMultiplier = 2;
    public float pushPower = 3.5f;
    public int maxSpeed = 12;
    public float decelerationAmount = 0.1f;
    /// <summary>
    /// Only the magnitude (7 by default) and direction feed the move, slope and half-pipe sums.
    /// </summary>
    public Vector3 gravity = new Vector3(0f, -7f, 0f);

    /// <summary>
    /// Caches components and remembers the start pose used after a crash. Every
    /// component fetched here is used without null checks later.
    /// </summary>
    public void Start()
    {
        anim = GetComponent<Animator>();
        uiHelper = GetComponent<UIHelper>();
        skaterAnimation = GetComponent<SkaterAnimation>();
        input = GetComponent<SkaterInput>();
        skaterController = GetComponent<ECM.Components.CharacterMovement>();
        myTrans = transform;
        playerForward = myTrans.forward;
        trickAudio = gameObject.AddComponent<AudioSource>();
        skateLoopAudioSound = gameObject.AddComponent<AudioSource>();
        skateLoopAudioSound.clip = skatingLoopSound;
        skateLoopAudioSound.loop = true;
        playerStartPos = transform.position;
        playerStartRot = transform.rotation;
        skateLoop.volume = 0f;
    }

    public void Update()
    {
        // Only the assigned skateLoop source is faded here; the loop source made in Start is
        // handled in Updates.
        if (skaterController.isGrounded && skaterController.velocity.magnitude > 0.1f)
        {
            skateLoop.volume = 0.3f;
            return;
        }
        skateLoop.volume = 0f;
    }

    public void Updates()
    {
        if (hasFallen)
        {
            playerSpeed = 0f;
            return;
        }

        // Uses playerForward from the previous RotateToNormal call, so it lags one call: 0 on flat
        // ground, 1 when facing straight up a wall.
        dotAngle = Vector3.Dot(Vector3.up, playerForward);

        // Pulling back brakes only on the ground and outside a trick.
        if (skaterController.isGrounded && input.verticalInput < 0f && !isDoingTrick)
        {
            SlowDown();
        }
        // While grinding, SpeedUp adds the full pushPower each call, without deltaTime, up to
        // maxSpeed.
        if (isGrinding)
        {
            SpeedUp();
        }
        if (skaterAnimation)
        {
            skaterAnimation.SetDuckAnimation(Mathf.Abs(dotAngle));
        }
        // Only readies the ollie pose; the jump itself fires on button release in
        // CheckForHalfPipeAndOllie.
        if (input.ollieButtonDown && !skaterAnimation.IsDoingATrick() && skaterController.isGrounded && !isDoingTrick)
        {
            skaterAnimation.SetOllieDown();
        }

        // Each trick method checks its own button and ground state, so calling all of them every
        // time is needed for each to start or end.
        FrontFlip();
        BackFlip();
        ManualToe();
        ManualHeel();
        StaleGrab();

        // Overwritten later in this method by the grounded check, which has the last word.
        skateLoopAudioSound.volume = halfPipeUp ? 0f : 1f;

        float horizontal = input.horizontalInput;
        float vertical = input.verticalInput;
        // Steering is locked on a rail, so the grind follows the rail direction.
        if (isGrinding)
        {
            horizontal = 0f;
        }
        else
        {
            skaterAnimation.SetHorizontalAnimation(horizontal);
        }

        if (!halfPipeUp && !trickUp)
        {
            // Full right input (1) rolls the model to -10 degrees, eased in by the Slerp below.
            float lean = horizontal * -10f;
            Quaternion leanRotation = Quaternion.Euler(skater.localEulerAngles.x, skater.localEulerAngles.y, lean);
            skater.localRotation = Quaternion.Slerp(skater.localRotation, leanRotation, Time.deltaTime * 1f);

            Vector3 inputDirection = new Vector3(horizontal, 0f, vertical);
            if (inputDirection != Vector3.zero)
            {
                Quaternion lookRotation = Quaternion.LookRotation(inputDirection);
                // The blend factor is deltaTime times 6, about 0.1 at 60 frames per second, so
                // turning toward the stick is gradual.
                myTrans.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * 6f);
            }

            float inputAmount = inputDirection.magnitude;
            if (inputAmount > 0f)
            {
                SpeedUp(inputAmount);
            }
            else
            {
                SlowDown();
            }
            skaterAnimation.SetVerticalAnimation(inputAmount);
        }
        else
        {
            // In the air the model spins instead; at the defaults, full input turns 90 * 2 = 180
            // degrees per second, about 3 degrees per frame at 60 fps.
            float turn = horizontal * playerRotationSpeed * inAirRotationMultiplier * Time.deltaTime;
            pipeRotation += Mathf.Abs(turn);
            skater.Rotate(0f, turn, 0f);
        }

        Vector3 moveDirection = myTrans.forward * playerSpeed;
        float slope = Vector3.Dot(Vector3.up, myTrans.forward);
        // Blends gravity with a slope pull by steepness: slope 0 gives (0, -4.9, 0); facing
        // straight up (slope 1) gives backward 7 along forward, dragging the skater down the ramp.
        moveDirection += Vector3.Lerp(gravity * 0.7f, -myTrans.forward * gravity.magnitude * Mathf.Sign(slope), Mathf.Clamp(Mathf.Abs(slope), 0f, 1f));

        CheckForHalfPipeAndOllie(moveDirection);
        CheckForTrick();
        // RotateToNormal refreshes targetRot, which the next line eases toward at twice deltaTime.
        RotateToNormal();
        myTrans.rotation = Quaternion.Slerp(myTrans.rotation, targetRot, Time.deltaTime * 2f);

        if (skaterController.isGrounded && !skaterAnimation.IsDoingATrick())
        {
            skateLoopAudioSound.volume = 0.75f;
            // Speeds at or below 0.4 snap to zero and stop the loop sound, so tiny drift never
            // lingers.
            if (Mathf.Abs(playerSpeed) <= 0.4f)
            {
                playerSpeed = 0f;
                skateLoopAudioSound.Stop();
            }
        }
        else
        {
            skateLoopAudioSound.volume = 0f;
        }

        // Only the upper bound is clamped; speed can be negative after the half-pipe turnaround.
        if (playerSpeed > maxSpeed)
        {
            playerSpeed = maxSpeed;
        }
        if (trickBalanceMode)
        {
            CheckBalanceToFall();
        }
    }

    private void CheckForTrick()
    {
        // Leaving the ground other than up the half-pipe starts an air trick, and spin counting
        // restarts from zero.
        if (!skaterController.isGrounded && !halfPipeUp && !trickUp)
        {
            trickUp = true;
            pipeRotation = 0f;
        }

        if (trickUp && skaterController.isGrounded)
        {
            trickUp = false;
            // A dot below 0.1 means the model lands nearly sideways to travel, which counts as a
            // crash.
            if (Mathf.Abs(Vector3.Dot(myTrans.forward, skater.forward)) < 0.1f)
            {
                Fall();
            }
            else if (pipeRotation > oneEightyTrick.rotation.z * oneEightyTrick.dotAngle)
            {
                // pipeRotation of 350 gives round(1.94) = 2 half-turns, shown as 360 and worth
                // twice the spin points.
                float halfTurns = Mathf.Round(pipeRotation / 180f);
                int points = (int)(oneEightyTrick.points * halfTurns);
                score += points;
                MasterAudio.PlaySound("Points");
                tricksString = tricksString + " -- " + oneEightyTrick.trickText + " " + 180f * halfTurns + " --  " + points + " points!!!";
            }
            // Runs for every landing, crashed or not, so the trick text clears 1.5 s later.
            StartCoroutine(ResetTrickString());
        }
    }

    private void CheckForHalfPipeAndOllie(Vector3 moveDirection)
    {
        // Launch needs a steep enough forward, speed above 65% of maxSpeed (7.8 at the default
        // 12), and ground on layer 8 from the last raycast.
        if (dotAngle >= halfPipeTrick.dotAngle && playerSpeed > maxSpeed * 0.65f && !halfPipeUp && raycastHitLayer == 8)
        {
            halfPipeUp = true;
            pipeRotation = 0f;
            tricksString = tricksString + " -- " + halfPipeTrick.trickText;
            trickAudio.PlayOneShot(pipeUp);
        }

        if (halfPipeUp)
        {
            // Layer 1 weight is dropped while the grab is held, so the grab animation is not
            // blended with the layer 1 pose.
            if (input.staleGrab)
            {
                skaterAnimation.SetLayerMaskByLayerNumber(1, 0f);
            }
            else
            {
                skaterAnimation.SetLayerMaskByLayerNumber(1, 1f);
            }
            // Replaces the local move with straight up at 1.5 times speed; speed then falls by
            // gravity.magnitude / 2 (3.5 per second by default).
            moveDirection = Vector3.up * playerSpeed * 1.5f;
            playerSpeed -= Time.deltaTime * (gravity.magnitude / 2f);
        }

        // The ollie fires on release of the button, not on press.
        if (input.ollieButtonUp && !JumpDown && skaterController.isGrounded && !isDoingTrick)
        {
            StartCoroutine(OllieJump());
        }
        if (JumpDown && !halfPipeUp)
        {
            moveDirection.y = 8f;
        }
        moveDirection.y -= Time.deltaTime * (gravity.magnitude * 0.5f);

        // Landing back from the half-pipe turns the skater round and negates speed, so they ride
        // back down.
        if (halfPipeUp && skaterController.isGrounded)
        {
            skaterAnimation.SetLayerMaskByLayerNumber(1, 0f);
            trickAudio.PlayOneShot(pipeDown);
            halfPipeUp = false;
            myTrans.forward = -myTrans.forward;
            playerSpeed *= -1f;
            // The tolerance here is 0.6, stricter than the 0.1 of an ordinary landing.
            if (Mathf.Abs(Vector3.Dot(myTrans.forward, skater.forward)) < 0.6f)
            {
                Fall();
            }
            else if (pipeRotation > oneEightyTrick.rotation.z * oneEightyTrick.dotAngle)
            {
                float halfTurns = Mathf.Round(pipeRotation / 180f);
                int points = (int)(oneEightyTrick.points * halfTurns);
                score += points;
                MasterAudio.PlaySound("Points");
                tricksString = tricksString + " -- " + oneEightyTrick.trickText + " " + 180f * halfTurns + " --  " + points + " points!!!";
            }
            // Re-aligns the model after scoring, so the next spin starts from the new heading.
            skater.forward = myTrans.forward;
            StartCoroutine(ResetTrickString());
        }
    }

    private IEnumerator OllieJump()
    {
        JumpDown = true;
        Ollie();
        yield return new WaitForSeconds(0.4f);
        JumpDown = false;
    }

    /// <summary>
    /// Called by the character controller on each contact, so grind points add up for as long as
    /// the skater stays on a rail.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.CompareTag("Slider"))
        {
            // Only the first rail contact toggles balance mode and zeroes the grind tally; later
            // contacts keep them.
            if (!isGrinding)
            {
                BalanceMode();
                tempGrindScore = 0f;
            }
            skaterAnimation.SetAnimByString("Grind", true);
            grindEffect.SetActive(true);
            isGrinding = true;
            isDoingTrick = true;
            camPos.SetGrindPosition();
            // Shows the tally from before this contact's 3 points are added.
            tricksString = " -- Royal! + " + tempGrindScore;
            score += 3;
            tempGrindScore += 3f;
            MasterAudio.PlaySound("Grind");
        }

        // Any non-rail contact, or leaving the ground, ends a running grind and toggles balance
        // mode back off, so the two toggles stay paired.
        if (!hit.collider.CompareTag("Slider") || !skaterController.isGrounded)
        {
            if (isGrinding)
            {
                BalanceMode();
                skaterAnimation.SetAnimByString("Grind", false);
                grindEffect.SetActive(false);
                isGrinding = false;
                isDoingTrick = false;
                camPos.SetHomePosition();
                tricksString = "";
            }
        }

        if (hit.collider.CompareTag("Hitable"))
        {
            Rigidbody body = hit.collider.attachedRigidbody;
            HitAble hitAble = body.gameObject.GetComponent<HitAble>();
            // The prop's beenHit flag keeps it from scoring twice; the early return also skips
            // every later tag check for this contact.
            if (hitAble.beenHit)
            {
                return;
            }
            score += hitAble.points;
            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(hitAble.nameOfProp));
            }
            hitAble.StartCoroutine(hitAble.WaitAndDeactivate());
            hitAble.PlaySound();
            // Shoves a movable prop with twice the controller's velocity; kinematic bodies are
            // left alone.
            if (body != null && !body.isKinematic)
            {
                body.velocity += hit.controller.velocity * 2f;
            }
        }

        if (hit.collider.CompareTag("Death"))
        {
            Fall();
        }

        if (hit.collider.CompareTag("Bounce"))
        {
            Bounce bounce = hit.gameObject.GetComponent<Bounce>();
            bounce.PlaySound();
            score += bounce.points;
            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(bounce.nameOfProp));
            }
        }

        if (hit.collider.CompareTag("Collectable"))
        {
            // Read from the collider's attached rigidbody, like Hitable props.
            Collectable collectable = hit.collider.attachedRigidbody.gameObject.GetComponent<Collectable>();
            if (collectable.beenHit)
            {
                return;
            }
            score += collectable.points;
            collectablesDone++;
            if (!uiHelper.showingInfoToo)
            {
                // The total of 5 is fixed in the message; collectablesDone only counts up.
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(collectablesDone + " out of 5 " + collectable.nameOfProp + " found"));
            }
            collectable.StartCoroutine(collectable.WaitAndDeactivate());
            collectable.PlaySound();
        }
    }

    /// <summary>
    /// Hides the skater, spawns the ragdoll in the same pose, and schedules the respawn. A second
    /// cause while fallen is the same crash, so it spawns and schedules nothing more.
    /// </summary>
    private void Fall()
    {
        if (hasFallen)
        {
            return;
        }
        skater.forward = myTrans.forward;
        hasFallen = true;
        skateLoopAudioSound.Stop();
        trickAudio.PlayOneShot(fallSound);
        skater.gameObject.SetActive(false);
        skaterCrashDollInstant = Instantiate(skaterCrashRag, skater.position, skater.rotation);
        StartCoroutine(iResetAfterFall());
    }

    private void Ollie()
    {
        // Points are added at take-off, not on landing.
        int points = ollieTrick.points;
        score += points;
        tricksString = tricksString + " -- " + ollieTrick.trickText + " " + points;
        skaterAnimation.StartCoroutine(skaterAnimation.DoOllie());
        // Inside the half-pipe the ollie is silent, since the pipe sound is already playing.
        if (!halfPipeUp)
        {
            trickAudio.PlayOneShot(ollieSound);
        }
        StartCoroutine(ResetTrickString());
    }

    private void StaleGrab()
    {
        int points = staleGrab.points;
        // While held in the air, points accrue every call, doubled inside the half-pipe, so a
        // longer hold scores more.
        if (input.staleGrab && !skaterController.isGrounded)
        {
            if (halfPipeUp)
            {
                points *= 2;
            }
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");
            tricksString = staleGrab.trickText + " " + scoreThisTrick + " points!";
            if (!staleGrab.doingTrick)
            {
                skaterAnimation.SetAnimByString("StaleGrab", true);
            }
            staleGrab.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.staleGrab && staleGrab.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            staleGrab.doingTrick = false;
            skaterAnimation.SetAnimByString("StaleGrab", false);
        }

        // As with the manuals, the crash ends the grab, so holding it through the respawn does not
        // crash again.
        if (input.staleGrab && staleGrab.doingTrick && skaterController.isGrounded)
        {
            isDoingTrick = false;
            staleGrab.doingTrick = false;
            skaterAnimation.SetAnimByString("StaleGrab", false);
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
        }
    }

    private void ManualToe()
    {
        int points = manualToe.points;
        // Holding a manual on the ground brakes at 0.3 of the normal deceleration and scores
        // points every call.
        if (input.manualToe && skaterController.isGrounded)
        {
            playerSpeed -= decelerationAmount * 0.3f * Time.deltaTime * playerSpeed;
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");
            tricksString = manualToe.trickText + " " + scoreThisTrick + " points!";
            if (!manualToe.doingTrick)
            {
                skaterAnimation.SetAnimByString("ManualToe", true);
            }
            manualToe.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.manualToe && manualToe.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            manualToe.doingTrick = false;
            skaterAnimation.SetAnimByString("ManualToe", false);
        }

        // If the manual slows the skater below speed 1 while still held, it counts as a crash and
        // the tally is lost.
        if (input.manualToe && manualToe.doingTrick && skaterController.isGrounded && playerSpeed < 1f)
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
        // Same rules as ManualToe; both write scoreThisTrick, so holding both mixes their tallies.
        if (input.manualHeel && skaterController.isGrounded)
        {
            playerSpeed -= decelerationAmount * 0.3f * Time.deltaTime * playerSpeed;
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");
            tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";
            if (!manualHeel.doingTrick)
            {
                skaterAnimation.SetAnimByString("ManualHeel", true);
            }
            manualHeel.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.manualHeel && manualHeel.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            manualHeel.doingTrick = false;
            skaterAnimation.SetAnimByString("ManualHeel", false);
        }

        // As with the toe manual, dropping below speed 1 while holding ends in a crash.
        if (input.manualHeel && manualHeel.doingTrick && skaterController.isGrounded && playerSpeed < 1f)
        {
            isDoingTrick = false;
            manualHeel.doingTrick = false;
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
        }
    }

    /// <summary>
    /// Blocked while the animation reports a trick, so an ollie cannot be sped up mid-air.
    /// </summary>
    private void SpeedUp()
    {
        if (skaterAnimation.IsDoingATrick())
        {
            return;
        }
        playerSpeed += pushPower;
        playerSpeed = Mathf.Min(playerSpeed, maxSpeed);
        if (!skateLoopAudioSound.isPlaying)
        {
            skateLoopAudioSound.Play();
        }
    }

    /// <summary>
    /// Push scaled by stick amount: amount 0.5 adds 1.75 at the default pushPower, then clamps to
    /// maxSpeed.
    /// </summary>
    private void SpeedUp(float amount)
    {
        if (skaterAnimation.IsDoingATrick())
        {
            return;
        }
        playerSpeed += pushPower * amount;
        playerSpeed = Mathf.Min(playerSpeed, maxSpeed);
        if (!skateLoopAudioSound.isPlaying)
        {
            skateLoopAudioSound.Play();
        }
    }

    private void SlowDown()
    {
        if (skaterAnimation.IsDoingATrick())
        {
            return;
        }
        // Decay is proportional to speed: at speed 10, deceleration 0.1 and 60 fps, speed drops by
        // about 0.017 per call.
        playerSpeed -= decelerationAmount * Time.deltaTime * playerSpeed;
        if (!skateLoopAudioSound.isPlaying)
        {
            skateLoopAudioSound.Play();
        }
    }

    private void FrontFlip()
    {
        // Flips start only in the air and not during another trick; points are given at once, not
        // on landing.
        if (input.frontFlip && !skaterController.isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("FrontFlip", true);
            tricksString = tricksString + " -- " + frontFlip.trickText + " + " + frontFlip.points;
            StartCoroutine(iResetTrick());
            score += frontFlip.points;
        }
    }

    private void BackFlip()
    {
        if (input.backFlip && !skaterController.isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("BackFlip", true);
            StartCoroutine(iResetTrick());
            tricksString = tricksString + " -- " + backFlip.trickText + " + " + backFlip.points;
            score += backFlip.points;
        }
    }

    /// <summary>
    /// Clears isDoingTrick after 1 s, whatever trick set it.
    /// </summary>
    private IEnumerator iResetTrick()
    {
        yield return new WaitForSeconds(1f);
        isDoingTrick = false;
    }

    /// <summary>
    /// Destroys the ragdoll spawned by Fall, so it must run after Fall.
    /// </summary>
    public void ResetAfterFall()
    {
        hasFallen = false;
        Destroy(skaterCrashDollInstant.gameObject);
        skater.gameObject.SetActive(true);
        // Every crash puts the skater back at the start, away from what felled it. A crash
        // mid-grind also unwinds all the grind state.
        transform.position = playerStartPos;
        if (isGrinding)
        {
            BalanceMode();
            skaterAnimation.SetAnimByString("Grind", false);
            grindEffect.SetActive(false);
            isGrinding = false;
            isDoingTrick = false;
            camPos.SetHomePosition();
            tricksString = "";
        }
    }

    /// <summary>
    /// The fade starts 1 s after the crash, and the reset runs 1.5 s later, 2.5 s in all.
    /// </summary>
    private IEnumerator iResetAfterFall()
    {
        yield return new WaitForSeconds(1f);
        FadeInOut fader = GetComponent<FadeInOut>();
        fader.StartCoroutine(fader.FadeToBlackThenBack());
        yield return new WaitForSeconds(1.5f);
        ResetAfterFall();
    }

    private void RotateToNormal()
    {
        // The ray starts 1 unit above the pivot, so ground right under the feet is still hit, and
        // reaches down 120 units.
        Ray ray = new Ray(myTrans.position + Vector3.up, -Vector3.up);
        RaycastHit groundHit;
        if (Physics.Raycast(ray, out groundHit, 120f))
        {
            // Two cross products project forward onto the ground plane, keeping the heading but
            // following the slope.
            playerRight = Vector3.Cross(groundHit.normal, myTrans.forward);
            playerForward = Vector3.Cross(playerRight, groundHit.normal);
            // In the air targetRot keeps its last grounded value, so the body holds its tilt until
            // landing.
            if (skaterController.isGrounded)
            {
                targetRot = Quaternion.LookRotation(playerForward, groundHit.normal);
            }
            raycastHitLayer = groundHit.transform.gameObject.layer;
        }
    }

    private void CheckBalanceToFall()
    {
        // A slider beyond ±0.6 either way means lost balance.
        if (Mathf.Abs(uiHelper.slider.value) > 0.6f)
        {
            Fall();
        }
    }

    public void BalanceMode()
    {
        // A toggle, not a set, so every call must be paired to return to the right mode.
        trickBalanceMode = !trickBalanceMode;
        uiHelper.BalanceSliderMode();
    }

    private IEnumerator ResetTrickString()
    {
        // Clears whatever text is there then, including text set after this coroutine started.
        yield return new WaitForSeconds(1.5f);
        tricksString = "";
    }
}
