/*
 * Launches the rigidbody forward and spins it about its right axis, once.
 */
using UnityEngine;

public class ForceAdd: MonoBehaviour {
	void Start () {
		this.GetComponent<Rigidbody>().AddForce(this.transform.forward * 10, ForceMode.Impulse);
		this.GetComponent<Rigidbody>().AddTorque(this.transform.right * 10, ForceMode.Impulse);
	}
}
