using UnityEngine;
using ECM.Components;
 
public class SkateSounds : MonoBehaviour 
{
	public AudioSource skateLoop;
	public CharacterMovement skaterController;
	// Use this for initialization
	void Start () {
		skaterController = GetComponent<CharacterMovement>();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(skaterController.isGrounded)
		{
			// The loop keeps playing but is silent when airborne or at near-zero speed.
			if(skaterController.velocity.magnitude > .1f)
			{
				skateLoop.volume = .3f;
			}
			else
			{
				skateLoop.volume = 0;
			}
		}
		else
		{
			skateLoop.volume = 0;
		}
	}
}
