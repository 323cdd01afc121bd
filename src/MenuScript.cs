/*
 * Shows one car at a time from menuCars as the menu's current choice. Start restores the saved
 * index and hides the rest. Each frame, SwitchCars applies arrow-key input, activates only the car
 * at index, publishes it as currentCar for other menu scripts, and can spin it. Next and Prev
 * clamp and save the index, so the choice survives reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    [System.Serializable]
    public class MenuCar
    {
        public GameObject car;
        public string resourceName;
    }

    public List<MenuCar> menuCars = new List<MenuCar>();
    private int laps = 3;
    private int opponents = 3;

    public string levelToLoad = "Race";
   
    public string prefsNameToCheck = "carIndex";
    private int index;
    public bool shouldRotateCar;
    public InputField lapField,opponentField;
    public Toggle circuit;
    Vector3 initialRotation;
    
   public  GameObject currentCar;
    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, which selects the first car.
        index = PlayerPrefs.GetInt(prefsNameToCheck);
        currentCar = menuCars[index].car;
        // Time.timeScale is global, so this resumes time for the whole game if a previous scene
        // left it at 0.
        Time.timeScale = 1;

        for (int i = 0; i < menuCars.Count; i++)
        {
            // initialRotation is overwritten on each pass, so it ends as the last car's angles,
            // and every hidden car is reset to those.
            initialRotation = menuCars[i].car.transform.eulerAngles;
            if (i != index)
            {
                menuCars[i].car.SetActive(false);
            }
        }
      
    }

    // Update is called once per frame
    void Update()
    {
        SwitchCars();
    }

    private void SwitchCars()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Prev();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Next();
        }

        // Clamping after Next/Prev keeps index in range.
        index = Mathf.Clamp(index, 0, menuCars.Count - 1);


        for (int i = 0; i < menuCars.Count; i++)
        {
            if (i != index)
            {
                menuCars[i].car.SetActive(false);
                // Hidden cars are reset every frame, so the spin below is lost when the player
                // switches away.
                menuCars[i].car.transform.eulerAngles = initialRotation;
            }
            else
            {
                menuCars[i].car.SetActive(true);
                currentCar = menuCars[i].car;
                if (shouldRotateCar)
                {
                    // At 5 degrees per second about the Y axis, a full turn takes 72 seconds
                    // whatever the frame rate.
                    menuCars[i].car.transform.Rotate(Vector3.up * 5f * Time.deltaTime);
                }
                    
            }
        }
    }

    public void Store()
    {
        XPSettings.CurrentLevelToLoad = "Store";
        Application.LoadLevel("Loader");
    }

    public void MenuChooseBike ()
    {
        XPSettings.CurrentLevelToLoad = "MenuChooseBike";
        Application.LoadLevel("Loader");
    }

    /// <summary>
    /// This saves under prefsNameToCheck, which Start reads back, and only an index inside the list.
    /// </summary>
    public void Next()
    {
        // The index is clamped at both ends, so Next on the last car keeps it in place: with 4
        // cars, Next from 3 stays 3.
        index = Mathf.Clamp(index + 1, 0, menuCars.Count - 1);
        PlayerPrefs.SetInt(prefsNameToCheck, index);
    }

    public void Prev()
    {
        index = Mathf.Clamp(index - 1, 0, menuCars.Count - 1);
        PlayerPrefs.SetInt(prefsNameToCheck, index);
    }
}
