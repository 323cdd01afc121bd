using UnityEngine;

public class RayCastAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Ray myRay = new Ray(transform.position, -Vector3.up);
        RaycastHit myRayHit;
        // The drawn ray points to the left and has a length of 10, while the cast goes straight
        // down; the two rays are separate.
        Vector3 fwd = transform.TransformDirection(Vector3.left) * 10f;
        Debug.DrawRay(transform.position, fwd, Color.green);

        // Casts straight down with no distance limit, and the hit result is not used.
        Physics.Raycast(myRay, out myRayHit);

	}
}
