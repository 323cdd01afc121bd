using UnityEngine;

public class AnimationTester : MonoBehaviour {
		/// <summary>
		/// Empty Start and Update.
		/// </summary>
		void Start () 
        {
		
		}
	
		// Update is called once per frame
		void Update () 
        {
		
		}
}
