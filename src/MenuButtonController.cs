/*
 * Drives one menu button whose action depends on its label. Update sets the label to Buy or
 * activeButtonText, depending on whether the current car is locked. ButtonClicked acts on that
 * label and on the clicked object's name. A Buy label opens the buy panel and sets inBuyMode,
 * which keeps the button non-interactable until the purchase succeeds, is declined, or the cancel
 * panel is dismissed. BuyItem spends money on the current car's Stats and plays a five-second
 * effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuButtonController : MonoBehaviour {

	
	public enum MenuType
	{
		vehicle,
		course
	};
	public MenuType menuType;

	public MenuScript menuScript;
	public string activeButtonText;
	public string sceneToLoad;
	public GameObject panelBuy;
	public GameObject panelLocked;
	public GameObject panelCancel;
	public GameObject panelLoading;
	public GameObject effects;

	void Awake () {
 
     	menuScript = GameObject.Find("Menu_Manager").GetComponent<MenuScript>();      
 	}

	bool inBuyMode;
	
	void Update()
    {
	    if (inBuyMode)
	    {
		    GetComponent<Button>().interactable = false;
	    }
	    else
	    {
		    GetComponent<Button>().interactable = true;	
	    }

	    // ButtonClicked compares against the label set here, so activeButtonText has to be exactly
	    // Select or Play for those actions to run.
	    if (menuScript.currentCar.GetComponent<Stats>().isLocked )
	    {	   
		    panelLocked.SetActive(true);   
		    GetComponentInChildren<Text>().text = "Buy";
	    }
	    else
	    {
		    panelLocked.SetActive(false);
		    GetComponentInChildren<Text>().text = activeButtonText;
	    }

	    GetComponent<Button>().enabled = true;
	    GetComponent<Image>().enabled = true;

	    if (menuScript.currentCar.name == "Tricks")
	    {
		    if (PlayerPrefs.GetInt("Tricks") == 1)
		    {
		        GetComponent<Button>().enabled = false;
		        GetComponent<Image>().enabled = false;
		        GetComponentInChildren<Text>().text = "Unlocked!";
		    }
	    }

	    
    }

	
	public void ButtonClicked( GameObject g )
	{
		// The name checks are substring matches and don't exclude each other, so an object whose
		// name holds several keys runs every matching branch.
		if (g.name.Contains("MenuButton") )
		{
			
			if (GetComponentInChildren<Text>().text == "Buy")
			{
				panelBuy.SetActive(true);
				inBuyMode = true;
		    
			}

			if (GetComponentInChildren<Text>().text == "Select")
			{
				XPSettings.currentBike = menuScript.currentCar.name;	
				
				if (sceneToLoad != "") {
					XPSettings.CurrentLevelToLoad = sceneToLoad;
					Application.LoadLevel("Loader");
				} else {
					Debug.LogError ("Missing Scene name on Menu Button");
				}
				
			}
			
			
			if (GetComponentInChildren<Text>().text == "Play")
			{
				XPSettings.CurrentLevelToLoad = menuScript.currentCar.name;
				SceneManager.LoadScene("Loader");
			}
		
		}
		

		if (g.name.Contains("Buy") )
		{
			if (BuyItem())
			{
				panelBuy.SetActive(false);
				inBuyMode = false;
			}
			else
			{
				panelBuy.SetActive(false);
				panelCancel.SetActive(true);
			}
		}

		if (g.name.Contains("No") )
		{
			panelBuy.SetActive(false);
			inBuyMode = false;
		}

		if (g.name.Contains("OK") )
		{
			panelCancel.SetActive(false);
			inBuyMode = false;
		}

		if (g.name.Contains("Ads") )
		{
			XPSettings.CurrentLevelToLoad = "Ad";
			SceneManager.LoadScene("Loader");
		}
	
	}

	bool BuyItem()
	{
		int cost = menuScript.currentCar.GetComponent<Stats>().cost;
		

		// The cost is taken only when money covers it. With money 1000 and cost 1500, nothing is
		// spent and the caller shows the cancel panel.
		if (ConfigurationDirector.Player.Money >= cost)
		{

			ConfigurationDirector.Player.Money -= cost;
			menuScript.currentCar.GetComponent<Stats>().UnlockThisItem();
			StartCoroutine("PlayEffect");
			return true;
		}
			
		else
		{
			
			return false;
		}
		
		
			
	}

	IEnumerator PlayEffect()
	{
		effects.SetActive(true);
		yield return new WaitForSeconds(5);
		effects.SetActive(false);
	}
}
