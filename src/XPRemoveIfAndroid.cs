/*
 * Destroys its object at start when running on Android.
 */
using UnityEngine;

public class XPRemoveIfAndroid : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Destroy(this.gameObject);
        }

	}
	

}
