/*
 * Each frame, shows the name and cost of the LevelStats on the MenuScript's current choice, which
 * Awake finds through Menu_Manager.
 */
using UnityEngine;
using UnityEngine.UI;

	public class RaceStatsUI : MonoBehaviour
	{
		public Text raceName;
		public Text firstPrize;
		public Text secondPrize;
		public Text thirdPrize;
		public Text cost;
		public MenuScript menuScript;

		void Awake () {
 
			menuScript = GameObject.Find("Menu_Manager").GetComponent<MenuScript>();      
		}

		void Update()
		{
			
			var levelStats = menuScript.currentCar.GetComponent<LevelStats>();
			raceName.text = levelStats.itemName;

			cost.text = "Cost : $ " + levelStats.cost.ToString("N0");
		}
	}
