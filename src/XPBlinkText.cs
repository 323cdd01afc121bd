/*
 * Blinks the Text on this object by switching between empty and its starting text every half
 * second, until JumpFinished stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XPBlinkText : MonoBehaviour
{
	string startText;
	
	Text flashingText;
	
	void Start () 
	{
		flashingText = GetComponent<Text>();
		
		// This is captured before blinking starts, since the coroutine blanks the text.
		startText = flashingText.text;
		

		StartCoroutine ("BlinkText");
	}


	/// <summary>
	/// Stops by name the blinking that Start began by name.
	/// </summary>
	void JumpFinished () {
		StopCoroutine ("BlinkText");
	}
		
	public IEnumerator BlinkText() {
		while (true) {
			flashingText.text = "";
			yield return new WaitForSeconds (.5f);
			flashingText.text = startText;
			yield return new WaitForSeconds (.5f);
		}
	}
}
