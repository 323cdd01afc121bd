using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image to black, holds it, and fades back, over game time. Skater resets the
/// rider 1.5 s after the fade starts, while the screen is black.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public Image fadeImage;
	public float fadeTime = 1f;
	public float holdTime = 1f;

	public IEnumerator FadeToBlackThenBack()
	{
		fadeImage.enabled = true;
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			fadeImage.color = new Color(0, 0, 0, t / fadeTime);
			yield return null;
		}
		fadeImage.color = Color.black;
		yield return new WaitForSeconds(holdTime);
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			fadeImage.color = new Color(0, 0, 0, 1 - t / fadeTime);
			yield return null;
		}
		fadeImage.color = Color.clear;
		fadeImage.enabled = false;
	}
}
