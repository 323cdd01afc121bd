/*
 * Polls the CrossPlatformInputManager once per frame into public fields that Skater reads. A touch
 * joystick, when found by name, overrides both axes whenever it is moved. While the NewSkater
 * component on the same object reports hasFallen, every button flag is cleared and the axes keep
 * their last values.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SkaterInput : MonoBehaviour
{
    public ETCJoystick joyMove;
    public float horizontalInput;
    public float verticalInput;
    public bool ollieButtonDown;
    public bool ollieButtonUp;
    public bool kickFlipButtonDown;
    public bool popShoveItButtonDown;
    public bool manualToe;
    public bool manualHeel;
    public bool staleGrab;
    public bool star;
    public bool fly;
    public bool frontFlip;
    public bool backFlip;
    private NewSkater skater;

    private void Awake()
    {
        if (GameObject.Find("JoystickMove"))
        {
            joyMove = GameObject.Find("JoystickMove").GetComponent<ETCJoystick>();
        }
        // Awake runs before Update, so the later hasFallen read assumes this component exists.
        skater = GetComponent<NewSkater>();
    }

    private void Update()
    {
        if (skater.hasFallen)
        {
            ollieButtonDown = false;
            ollieButtonUp = false;
            manualToe = false;
            fly = false;
            manualHeel = false;
            staleGrab = false;
            star = false;
            frontFlip = false;
            backFlip = false;
            return;
        }

        horizontalInput = CrossPlatformInputManager.GetAxis("Horizontal");
        // Releasing the vertical axis drops the value to 0 at once, while pressing ramps it up.
        if (CrossPlatformInputManager.GetAxis("Vertical") == 0f)
        {
            verticalInput = 0f;
        }
        // Full vertical input adds 2 per second, so reaching 1 from 0 takes half a second.
        verticalInput += CrossPlatformInputManager.GetAxis("Vertical") * Time.deltaTime * 2f;
        verticalInput = Mathf.Clamp(verticalInput, -1f, 1f);

        if (joyMove)
        {
            // Any movement on either joystick axis replaces both values with the joystick's.
            if (Mathf.Abs(joyMove.axisX.axisValue) > 0f || Mathf.Abs(joyMove.axisY.axisValue) > 0f)
            {
                horizontalInput = joyMove.axisX.axisValue;
                verticalInput = joyMove.axisY.axisValue;
            }
        }

        ollieButtonDown = CrossPlatformInputManager.GetButton("Ollie");
        ollieButtonUp = CrossPlatformInputManager.GetButtonUp("Ollie");
        manualToe = CrossPlatformInputManager.GetButton("ManualToe");
        fly = CrossPlatformInputManager.GetButton("Fly");
        manualHeel = CrossPlatformInputManager.GetButton("ManualHeel");
        staleGrab = CrossPlatformInputManager.GetButton("StaleGrab");
        star = CrossPlatformInputManager.GetButton("Star");
        frontFlip = CrossPlatformInputManager.GetButton("FrontFlip");
        backFlip = CrossPlatformInputManager.GetButton("BackFlip");
    }

    public bool IsButtonPressed()
    {
        // Reports true while any of these held buttons is down.
        return ollieButtonDown || manualToe || manualHeel || staleGrab || star || frontFlip || backFlip || fly;
    }
}
