/*
 * Opens the privacy policy page in the browser when a button calls OpenLink.
 */
using UnityEngine;

public class XPPrivicy : MonoBehaviour {

    public void OpenLink () {
        Application.OpenURL ("http://www.studio.example/privicy-policy");
    }
}
