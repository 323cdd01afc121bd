/*
 * Keeps its object only when removeIfNotBought equals XPSettings.isBoughtVersion, and destroys it
 * in Awake otherwise.
 */
using UnityEngine;

public class RemoveIfBought : MonoBehaviour {

	// Use this for initialization
	void Awake () 
    {

        if (XPSettings.isBoughtVersion && !removeIfNotBought)
        {
            Destroy(this.gameObject);
        }

        if (removeIfNotBought && !XPSettings.isBoughtVersion)
        {
            Destroy(this.gameObject);
        }
	}

    /// <summary>
    /// When true, the object exists only in the bought version; when false, only in the other.
    /// </summary>
    public bool removeIfNotBought;
	
}
