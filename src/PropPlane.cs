/*
 * A single call to PlayEffect turns on the sfx object and plays the engine sound; after that,
 * Update spins this transform without stopping.
 */
using UnityEngine;

public class PropPlane : MonoBehaviour {

    public GameObject sfx;
    public AudioSource engine;
    Animator anim;
    Transform thisTransform;
    bool canPlay;

    private void Awake()
    {
        thisTransform = this.transform;
    }

    private void Update()
    {
        if (canPlay)
        {
            // The turn is 10 degrees per frame, not per second, so how fast it spins depends on
            // frame rate.
            thisTransform.Rotate(0f, 10f, 0f);
        }
    }

    public void PlayEffect()
    {
        if (!canPlay)
        {
            canPlay = true;
            sfx.SetActive(true);
            engine.Play();
        }
    }

}
