/*
 * Moves a slider toward a target that a coroutine resets to 0.5 or -0.5 every two seconds, while
 * the device's sideways tilt nudges that target between resets. OnEnable sets the slider to 0 and
 * starts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkiUIControllerHorizontal : MonoBehaviour {

    public float bounceAmount = 1f;
    private float newSliderValue = 0.5f;
    public Slider slider;

    public Image helpImage;

    Skater skater;

    void Awake()
    {
        skater = GameObject.Find("SkaterController").GetComponent<Skater>();
    }

	IEnumerator SetSliderValue()
    {
        while (true)
        {
            if (Random.value > 0.5f)
            {
                newSliderValue = 0.5f;
            }
            else
            {
                newSliderValue = -0.5f;
            }
            yield return new WaitForSeconds(2f);
        }
    }

    void Update()
    {

       
        // The lerp factor deltaTime * bounceAmount sets how quickly the slider follows the target.
        slider.value = Mathf.Lerp(slider.value, newSliderValue, Time.deltaTime * bounceAmount);

        // Tilt builds up on the target only until the next two-second pick replaces it.
        newSliderValue += Input.acceleration.x * 3f * Time.deltaTime;


    }

    void OnEnable()
    {
        slider.value = 0f;
        StartCoroutine(SetSliderValue());
    }
}
