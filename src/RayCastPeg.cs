/*
 * Detects grinds each frame by casting a half-unit ray down from this object. A hit on a
 * Slider-tagged collider starts the grind animation, effect, sound, camera position and scoring. A
 * hit on anything else after grinding ends them.
 */
using ECM.Components;
using UnityEngine;
using DarkTonic.MasterAudio;

public class RayCastPeg : MonoBehaviour 
{
	
	Skater skater;
	public CameraPositions camPos;
	bool wasGrinding;
	public GameObject grindEffect;
	// Use this for initialization
	void Start () {
		skater = GameObject.Find("SkaterController").GetComponent<Skater>();
	}
	
	void Update () 
	{
		
		Debug.DrawRay(transform.position, -transform.up / 2, Color.green);
		// Below speed 2 the check is skipped, so a grind in progress is not ended here.
		if(skater.playerSpeed < 2)
		{
			return;
		}
		RaycastHit hit;
		if(Physics.Raycast(transform.position, -transform.up, out hit, .5f))
		{
			if(hit.collider.CompareTag("Slider"))
			{
				skater.BalanceMode();
				skater.skaterAnimation.SetAnimByString("Grind", true);
				grindEffect.SetActive(true);
				wasGrinding = true;
				camPos.SetGrindPosition();
				skater.tricksString = "Royal!";
				// This runs every frame the ray stays on a slider, so the score grows by 3 per
				// frame.
				skater.score += 3;
				MasterAudio.PlaySound("Grind");
			}
			else if(wasGrinding)
			{
				skater.BalanceMode();
				skater.skaterAnimation.SetAnimByString("Grind", false);
				grindEffect.SetActive(false);
				wasGrinding = false;
				camPos.SetHomePosition();
			}
		}
	}
}
