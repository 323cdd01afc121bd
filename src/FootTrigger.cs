/*
 * Each physics step this reads the surface under the foot trigger, sets the skater's grinding flag
 * and sets the controller's jump height to match that surface.
 */
using UnityEngine;
using ECM.Controllers;
public class FootTrigger : MonoBehaviour {

    public NewSkater tricks;

    public BaseCharacterController controller;
    // Use this for initialization
    void Start () {
		
	}
	
    void OnTriggerStay(Collider other)
    {
        // The flag is cleared on every call and set again only on a "Slider" collider. "HalfPipe"
        // colliders leave the jump height unchanged.
        tricks.isGrinding = false;
        if(!other.CompareTag("HalfPipe")){
            if(other.CompareTag("Slider")){
                controller.baseJumpHeight = 1;
                tricks.isGrinding = true;
          }
            else if(other.CompareTag("Untagged")){
                
                controller.baseJumpHeight = 2;
              }
              
            
        }
    }
}
