/*
 * Keeps a graphics choice in the graphics pref, 1 for high and 0 for low. It applies the choice as
 * a 60 or 30 frame rate target and keeps the toggle t in step with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPUserSettings : MonoBehaviour {

    public static bool IsHighGraphics;
    public bool isHighGraphics;
    public Toggle t;
    private void Start()
    {
        // On first run this stores high quality. Later runs take the saved choice. Either is applied.
        if (!PlayerPrefs.HasKey("graphics"))
        {
            PlayerPrefs.SetInt("graphics",1);
            isHighGraphics = true;
        }
        else
        {
            isHighGraphics = PlayerPrefs.GetInt("graphics") == 1;
        }

        ToggleGraphics(isHighGraphics);
    }

    public void ToggleGraphics(bool value)
    {
        if (value)
        {
            Application.targetFrameRate = 60;
            PlayerPrefs.SetInt("graphics",1);
            isHighGraphics = true;
        }
        else
        {
            Application.targetFrameRate = 30;
            isHighGraphics = false;
            PlayerPrefs.SetInt("graphics",0);
        }

        // Toggle raises onValueChanged only when isOn actually changes, so a callback into this
        // method ends after one repeat.
        t.isOn = isHighGraphics;
    }

}
