/*
 * Copies the NewSkater trick text and score into UI Text every frame, and clears the trick text
 * every infoRate seconds. It also toggles the balance slider and shows a timed second message.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class UIHelper : MonoBehaviour
{
	public 	Text 			info;
	public 	Text			infoToo;
	public 	Text			score;
	public	Button			resetPlayerButton;
	private	NewSkater 		skater;
	private	float 			infoRate = 3f;
	public	bool			showingInfoToo = false;
	public 	GameObject 		balanceSlider;
	public	Slider			slider;
	
	private float	nextInfoRate;
	
	void Awake()
	{
		// Needs scene objects named Info, InfoToo and Score New with Text components, or these
		// lookups throw. They replace any values set in the Inspector.
		skater = GetComponent<NewSkater>();
		info	= GameObject.Find("Info").GetComponent<Text>();
		infoToo = GameObject.Find("InfoToo").GetComponent<Text>();
		score = GameObject.Find("Score New").GetComponent<Text>();
	}
	
	void Update()
	{
		// nextInfoRate starts at 0, so the first frame clears the text. After that, clearing runs
		// on a fixed 3-second clock: text set at 2.9 s is gone at 3.0 s.
		if(Time.time > nextInfoRate)
		{
			skater.tricksString = "";
			nextInfoRate = Time.time + infoRate;
		}
		info.text = skater.tricksString;
		score.text = "Score : " + skater.score;
	}
	
	public void BalanceSliderMode()
	{
		// Each call flips visibility, so two calls restore the starting state.
		if(balanceSlider.activeSelf)
		{
			balanceSlider.SetActive(false);
		}
		else
		{
			balanceSlider.SetActive(true);
		}
	}
	
	/// <summary>
	/// Sets showingInfoToo while the message shows, so callers don't start another over it.
	/// </summary>
	public IEnumerator ShowInfoToo(string theText)
	{
		// Run with StartCoroutine. The text clears 2 seconds after being set.
		showingInfoToo = true;
		MasterAudio.PlaySound("Points");
		infoToo.text = theText;
		yield return new WaitForSeconds(2f);
		infoToo.text = "";
		showingInfoToo = false;
	}
}
