// Stand-ins for three small store assets: Easy Touch Controls' on-screen joystick (ETCJoystick), the
// typewriter text (TW_MultiStrings_RandomText) and DoozyUI, whose namespace alone the scripts name.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ETCAxis
{
    /// <summary>The stick's deflection on this axis, 0 until set.</summary>
    public float axisValue;
}

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis(), axisY = new ETCAxis();
}

public class TW_MultiStrings_RandomText : MonoBehaviour
{
    public string ORIGINAL_TEXT = "";
    public float letterSeconds = 0.05f;

    /// <summary>Types ORIGINAL_TEXT into the Text on this object, letter by letter.</summary>
    public void StartTypewriter() => StartCoroutine(Type());

    IEnumerator Type()
    {
        var label = GetComponent<Text>();
        for (int i = 0; i <= ORIGINAL_TEXT.Length; i++)
        {
            label.text = ORIGINAL_TEXT.Substring(0, i);
            yield return new WaitForSeconds(letterSeconds);
        }
    }
}

namespace DoozyUI
{
    internal static class Namespace { }
}
