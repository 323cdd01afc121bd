using UnityEngine;

/// <summary>
/// Empty component; it holds no state and handles no events.
/// </summary>
public class EventManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
