/*
 * Slides this object's local x toward a side offset that depends on the skater's sideways
 * velocity. When the skater is nearly still sideways, it eases back to centre faster.
 */
using UnityEngine;

public class LerpPIvot : MonoBehaviour {
	public Rigidbody rb;

public float leftPos;
public float rightPos;

	void Start () {
	rb = GameObject.Find("SkaterNew").GetComponent<Rigidbody>();
	}
	
	void Update () {

	Vector3 pos = this.transform.localPosition;

    float x = 0;

		// Speeds between −1 and 1 on x form a dead zone that returns to centre. Moving right (x >
		// 1) eases toward leftPos, and moving left eases toward rightPos.
		if(rb.velocity.x > 1){
        x = Mathf.Lerp(this.transform.localPosition.x, leftPos, Time.deltaTime * 0.5f);
        this.transform.localPosition = new Vector3(x, this.transform.localPosition.y, this.transform.localPosition.z);
 		}else if (rb.velocity.x < -1){
		x = Mathf.Lerp(this.transform.localPosition.x, rightPos, Time.deltaTime * 0.5f);
        this.transform.localPosition = new Vector3(x, this.transform.localPosition.y, this.transform.localPosition.z);
 		
	 }else{
		// Recentering uses a rate six times higher than the sideways moves (3 against 0.5).
		x = Mathf.Lerp(this.transform.localPosition.x, 0, Time.deltaTime * 3);
        this.transform.localPosition = new Vector3(x, this.transform.localPosition.y, this.transform.localPosition.z);
 		}

	}
}
