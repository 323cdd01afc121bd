/*
 * Finds the Rigidbody on the object named SkaterNew and the main camera's CameraFOV. Given a
 * collider named FootTrigger, ___OnTriggerEnter zeroes that body's velocity, pushes it up, and
 * then blocks another launch for three seconds through hasJumped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerJump : MonoBehaviour {
    public bool hasJumped;
    Rigidbody skaterRB;

    private CameraFOV fov;

	// Use this for initialization
	void Start () 
    {
        skaterRB = GameObject.Find("SkaterNew").GetComponent<Rigidbody>();
        fov = Camera.main.GetComponent<CameraFOV>();
	}
	
	IEnumerator ___OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("FootTrigger"))
        {
            if (!hasJumped)
            {
                // Zeroing velocity first makes the jump the same height no matter how fast the
                // skater arrives.
                skaterRB.velocity = Vector3.zero;
                skaterRB.AddForce(Vector3.up * 600f);
                hasJumped = true;
                yield return new WaitForSeconds(3f);
                hasJumped = false;
            }
        }
        yield return new WaitForSeconds(.1f);
    }
}
