/*
 * Shows the stats of the vehicle the menu has selected: Awake finds the MenuScript on the object
 * named Menu_Manager, and each frame Update reads VehicleStats from its currentCar and writes four
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

	public class BikeStatsUI : MonoBehaviour
	{
		public Text bikeName;
		public Text maxPower;
		public Text maxSpeed;
		public Text capacity;
		public Text weight;
		public Text cost;
		public Text hasNitro;

		public MenuScript menuScript;

		void Awake () {
 
			menuScript = GameObject.Find("Menu_Manager").GetComponent<MenuScript>();      
		}
		void Update()
		{
			if (menuScript == null)
			{
				return;
			}
			var stats = menuScript.currentCar.GetComponent<VehicleStats>();
			
			bikeName.text = "Name : " + stats.itemName;
			maxSpeed.text = "Performance : " + stats.perf;
			weight.text = "Weight : "+ stats.weight + "kg";
			// N0 adds group separators and drops decimals, so a cost of 12500 shows as 12,500
			// under comma cultures.
			cost.text = "Cost : $ " + stats.cost.ToString("N0");
			
			
		}
		
	}
