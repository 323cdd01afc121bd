/*
 * Slides the skater's Rigidbody along a rail toward toPoint, or to its midpoint, when something
 * enters from an accepted angle. Anything that stays in the trigger adds grind text once and 3
 * points every physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SliderJump : MonoBehaviour {

    /// <summary>
    /// Static, so every SliderJump shares it: one active slide blocks all rails until its coroutine
    /// ends.
    /// </summary>
    private static bool sliding;
    private static bool canSlide;
   
    public float upForce = 3000f;

  ParticleSystem p;

  Rigidbody r;

  public Transform toPoint;

  public float ignoreAngleMin;
  public bool biggerThan;

  Skater skater;


  void Start()
  {
      skater = GameObject.Find("SkaterController").GetComponent<Skater>();
      r = skater.GetComponent<Rigidbody>();
  }

  void OnTriggerStay(Collider other)
  {
      // The Contains check adds the grind tag only once per message, but the score below still
      // grows on every stay callback.
      if (!skater.tricksString.Contains("Grind"))
      {
          skater.tricksString += " * Grind * ";
      }
      skater.score += 3;
  }

  void OnTriggerEnter(Collider other)
  {
      // Angle from 0 to 180 between the rail's forward and the direction to the entering collider;
      // with biggerThan false and ignoreAngleMin 90, only colliders in front of the rail start a
      // slide.
      float angle = Vector3.Angle(other.transform.position - transform.position, transform.forward);

      if (!sliding)
      {
          if (biggerThan)
          {
              if (angle > ignoreAngleMin)
              {
                  StartCoroutine("DoSlide");
              }
          }
          else
          {
              if (angle < ignoreAngleMin)
              {
                  StartCoroutine("DoSlide");
              }
          }
      }
  }

  IEnumerator DoSlide()
  {
      sliding = true;
      // Kinematic for the tween, so physics doesn't fight the DOMove.
      r.isKinematic = true;

      Vector3 middlePos = (this.transform.position + toPoint.position) / 2;

      if (Random.value > .5f)
      {
          r.DOMove(middlePos, 1.3f, false);
      }
      else
      {
          r.DOMove(toPoint.position, 1.3f, false);
      }

      // Waits slightly longer than the 1.3-second tween so the move finishes before physics takes
      // over again.
      yield return new WaitForSeconds(1.35f);
      r.isKinematic = false;
      r.AddRelativeForce(Vector3.forward * 50f);
      // A five-second cooldown before any rail can start another slide.
      yield return new WaitForSeconds(5f);
      sliding = false;
  }



 

 
}
