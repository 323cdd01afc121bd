/*
 * Logs the name of each collider that enters this trigger.
 */
using UnityEngine;

public class ManFall : MonoBehaviour {


	Transform thisTransform;
	
	void Awake()
	{
		thisTransform = this.transform;
	}
	
	void Update()
	{
		
	}
	void OnTriggerEnter(Collider other)
	{
		print("Fall over" + other.name);
	}
}
