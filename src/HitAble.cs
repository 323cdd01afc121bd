/*
 * Base for props the skater can hit, holding a name, points and a hit flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class HitAble : MonoBehaviour 
{
	public string nameOfProp;
	public int points;
	public bool beenHit;
	
    /// <summary>
    /// Must run as a coroutine: beenHit is set at once, and the object is deactivated five seconds
    /// later.
    /// </summary>
    public IEnumerator WaitAndDeactivate()
    {
        beenHit = true;
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }
    
    public void PlaySound()
    {
        MasterAudio.PlaySound("Hitable");
    }
}
