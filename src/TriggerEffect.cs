/*
 * When a collider named FootTrigger enters this trigger, starts the linked PropPlane's effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerEffect : MonoBehaviour {

    public PropPlane prop;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	IEnumerator OnTriggerEnter(Collider other) 
    {
        if (other.name.Equals("FootTrigger"))
        {
            prop.PlayEffect();
        }
		// The effect has already started before this wait, so the wait has no effect on it.
		yield return new WaitForSeconds(.1f);
	}


}
