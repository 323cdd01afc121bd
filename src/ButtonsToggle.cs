using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using ECM.Components;

public class ButtonsToggle : MonoBehaviour {
	public bool airButton;
	CharacterMovement skater;
	ButtonHandler bh;
	Button button;
	Image buttonImage;
	bool isTrickedUnlocked;
	SphereGroundDetection ground;
	// Use this for initialization
	void Start () {
		ground = GameObject.Find("SkaterNew").GetComponent<SphereGroundDetection>();
		skater = GameObject.Find("SkaterNew").GetComponent<CharacterMovement>();
		bh = GetComponent<ButtonHandler>();
		button = GetComponent<Button>();
		buttonImage = GetComponent<Image>();

		// PlayerPrefs.GetInt returns 0 for a missing key, so trick buttons start hidden until
		// "Tricks" is saved as 1.
		if(PlayerPrefs.GetInt("Tricks") == 1)
		{
			isTrickedUnlocked = true;
		}
		else
		{
			button.enabled = false;
			buttonImage.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		 //if not grounded the buttons should not show (unless theyre set to)
		if(ground.matGrounded)
		{
			//if the button is to be used in air dont show it
			if(airButton)
			{
				// The button is reset before hiding, so it cannot stay held while invisible.
				bh.SetUpState();
				button.enabled = false;
				buttonImage.enabled = false;
			}
			else
			{
				button.enabled = true;
				buttonImage.enabled = true;
			}
		}
		else if(!isTrickedUnlocked)
		{
			return;
		}
		else
		{
			if(!airButton)
			{
				bh.SetUpState();
				button.enabled = false;
				buttonImage.enabled = false;
			}
			else
			{
				buttonImage.enabled = true;
				button.enabled = true;
			}
		}
		
	}
}
