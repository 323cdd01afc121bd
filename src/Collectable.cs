/*
 * A hit-able collectable with a configurable sound and a hit effect object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class Collectable : HitAble 
{
	public string hitSoundToPlay;
	Skater skater;
	public GameObject effect;
	
	void Start () {
		
	}
	
	public void PlaySound()
    {
        MasterAudio.PlaySound(hitSoundToPlay);
    }

	/// <summary>
	/// Shows the effect at once and turns the box collider into a trigger five seconds later.
	/// </summary>
	public IEnumerator WaitAndDeactivate()
    {
        effect.SetActive(true);
        beenHit = true;
        yield return new WaitForSeconds(5);
        GetComponent<BoxCollider>().isTrigger = true;
    } 



}
