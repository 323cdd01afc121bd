/*
 * Spins a coin every frame. The first trigger entry adds 200 to the skater's score, plays the
 * "Points" sound, hides the mesh and shows the effect for half a second, then disables this
 * component, which stops the spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class CoinCollected : MonoBehaviour {
    public GameObject effect;
    public Vector3 rotation = new Vector3(0,80,0);
	bool hasCollectedThisCoin;

	NewSkater skater;
	Transform thisTransform;
    MeshRenderer thisMesh;
	void Awake () {
		skater = GameObject.Find("SkaterNew").GetComponent<NewSkater>();
		thisTransform = this.transform;
		thisMesh = this.GetComponent<MeshRenderer>();
	}

	void Update () {
	    thisTransform.Rotate(rotation * Time.deltaTime);
	}

	void OnTriggerEnter(){
        // The collider stays active after collection, so this flag keeps later trigger entries
        // from scoring the same coin again.
        if (!hasCollectedThisCoin){
            skater.score += 200;
            hasCollectedThisCoin = true;
            StartCoroutine(DoCollection());
            MasterAudio.PlaySoundAndForget("Points");
        }
	}

	IEnumerator DoCollection(){
        thisMesh.enabled = false;
	    effect.SetActive(true);
	    yield return new WaitForSeconds(0.5f);
	    effect.SetActive(false);
	    this.enabled = false;
	}
}
