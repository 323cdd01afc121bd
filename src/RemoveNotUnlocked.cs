/*
 * Destroys its object on wake unless the version is bought or the saved "Unlock" value is 1.
 */
using UnityEngine;

public class RemoveNotUnlocked : MonoBehaviour {

	// Use this for initialization
	void Awake () 
    {
        if (!XPSettings.isBoughtVersion)
        {
            if (PlayerPrefs.GetInt("Unlock") != 1)
                Destroy(this.gameObject);
        }
	}
}
