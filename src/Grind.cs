/*
 * Reacts when the skater's "NoseTrigger" enters this trigger. It freezes the "F1" rigidbody and
 * shows "Grind" for 1.35 seconds, then releases the body with a small backward push. The sliding
 * flag blocks another start until a further five seconds have passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Grind : MonoBehaviour {


    bool sliding;
	public float upForce = 3000;
	bool canSlide;
	ParticleSystem p;
	Rigidbody r;
	public Transform toPoint;

	public float ignoreAngleMin;
	public bool biggerThan;

    Text stuntText;
    
	void Awake () {
        stuntText = GameObject.Find("Info").GetComponent<Text>();
	}

    void Start()
    {
        r = GameObject.Find("F1").GetComponent<Rigidbody>();
    }
    
    


	void OnTriggerEnter(Collider other){
        // The coroutine is started by its string name; it must be stopped the same way if that is
        // ever needed.
        if (other.name == "NoseTrigger"  && !sliding )
		{
            StartCoroutine("DoRock");

		}

	}

	IEnumerator DoRock()
    { print("Rock");
        sliding = true;
        r.isKinematic = true;
        stuntText.text = "Grind";
        yield return new WaitForSeconds(1.35f);
        stuntText.text = "";
        r.isKinematic = false;
        // The push uses the body's own axes, so "back" is relative to the way it faces, not a
        // world direction.
        r.AddRelativeForce(Vector3.back * 100);
		yield return new WaitForSeconds(5);
        sliding = false;
    }
}
