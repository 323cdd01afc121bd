/*
 * Moves this object between three preset camera placements (home, grind and half-pipe) by tweening
 * its local position and local rotation over one second each. camPositions records the preset most
 * recently chosen, so each setter starts its tweens only when the preset changes. DOTween is
 * initialised in Start, before any setter is expected to run.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;


public class CameraPositions : MonoBehaviour
{

	public enum CamPositions{
		home,
		grind,
		halfpipe
	}
	/// <summary>
	/// The first enum value is the default, so the state starts as home and SetHomePosition does
	/// nothing until another preset has been chosen.
	/// </summary>
	public CamPositions camPositions;


    public Vector3 homePosition;
    public Vector3 homeRotation;

    public Vector3 grindPosition;
    public Vector3 grindRotation;

    public Vector3 pipePosition;
    public Vector3 pipeRotation;


	// Use this for initialization
	void Start()
	{
        DOTween.Init();
	}



	public void SetHomePosition(){
        if (camPositions != CamPositions.home){

            this.transform.DOLocalMove(homePosition, 1);
            this.transform.DOLocalRotate(homeRotation, 1);

            // The state changes at once rather than when the tween ends, so a repeated call during
            // the tween does not start it again.
            camPositions = CamPositions.home;

        }
	}

	public void SetGrindPosition(){
        if (camPositions != CamPositions.grind){
            this.transform.DOLocalMove(grindPosition, 1);
            this.transform.DOLocalRotate(grindRotation, 1);
            camPositions = CamPositions.grind;

        }
	}

    public void SetPipePosition()
    {
        if(camPositions!= CamPositions.halfpipe){
            this.transform.DOLocalMove(pipePosition, 1);
            this.transform.DOLocalRotate(pipeRotation, 1);
            camPositions = CamPositions.halfpipe;

        }
    }

}
