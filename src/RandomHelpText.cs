/*
 * While enabled, cycles three fixed tips through the Text on this object in order, five seconds
 * each, with a three-second pause after each round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomHelpText : MonoBehaviour
{
	private List<string> helpText;
	private Text t;
	
	void Awake () {

		t = GetComponent<Text> ();
		
		helpText = new List<string>();
		helpText.Add("Use joystick to control");
		helpText.Add("Some tricks can only be performed in the air");
		helpText.Add("Landing at wrong angles causes falls");
	}

	void OnEnable()
	{
		// OnEnable and OnDisable start and stop the loop by the same string name, which is how
		// OnDisable ends it.
		StartCoroutine( "DoRandomHelpText" );
	}
	void OnDisable()
	{
		StopCoroutine( "DoRandomHelpText" );
	}

	IEnumerator DoRandomHelpText()
	{
	
	
		while (true)
		{
			
			foreach (var element in helpText)
			{
				t.text = element;
				yield return new WaitForSeconds(5);
			}
		
			yield return new WaitForSeconds(3);
		}
	}
}
