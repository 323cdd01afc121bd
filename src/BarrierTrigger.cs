/*
 * Logs the name of any collider entering this trigger and turns that object to face the opposite
 * way.
 */
using UnityEngine;

public class BarrierTrigger : MonoBehaviour {

		void Start () 
        {
		
		}

        void OnTriggerEnter(Collider col)
        {
            print(col.name);
            col.transform.forward = -col.transform.forward;
        }
}
