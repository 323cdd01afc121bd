/*
 * Drives FinalIK full-body effectors toward fixed target transforms. Start binds the body, hands
 * and feet to their targets. Each frame while the state is on, every effector weight eases toward
 * its inspector value.
 */
using UnityEngine;

using RootMotion.FinalIK;
using DG.Tweening;

public class IkStuff : MonoBehaviour {


	public enum AnimState{
		none,
        on,
        off
	}
	public AnimState animState = AnimState.none;


	public float leftHandWeight = 1f;
	public float leftHandWeightRotation = 1;
	public float rightHandWeight = 1f;
	public float rightHandWeightRotation = 1;


	public float leftFootWeight = 1f;
	public float leftFootWeightRotation = 1;
    public float rightFootWeight = 1f;
    public float rightFootWeightRotation = 1;

	public float bodyWeight = 1;




	public Transform leftHand;
	public Transform rightHand;
	public Transform leftFoot;
	public Transform rightFoot;
	public Transform body;
	public Transform lookAt;

	public FullBodyBipedIK ik;

    void Start () {
        DOTween.Init();
        BeginAnim();

    }

	/// <summary>
	/// These targets must be assigned before the weights rise, or the effectors have nothing to
	/// pull toward.
	/// </summary>
	public void BeginAnim(){
		animState = AnimState.on;
		ik.solver.bodyEffector.target = body;
		ik.solver.leftHandEffector.target= leftHand;
		ik.solver.rightHandEffector.target= rightHand;
		ik.solver.leftFootEffector.target= leftFoot;
		ik.solver.rightFootEffector.target= rightFoot;
	}

	void Update () {

    if(animState == AnimState.on){
		// Lerping by deltaTime × 2 closes part of the gap each frame: at 60 fps about 1/30 of the
		// remaining difference, so weights approach their target smoothly but never exactly reach
		// it.
		ik.solver.leftFootEffector.positionWeight = Mathf.Lerp(ik.solver.leftFootEffector.positionWeight, leftFootWeight, Time.deltaTime * 2);
        ik.solver.leftFootEffector.rotationWeight = Mathf.Lerp(ik.solver.leftFootEffector.rotationWeight, leftFootWeightRotation, Time.deltaTime * 2);

		ik.solver.rightFootEffector.positionWeight = Mathf.Lerp(ik.solver.rightFootEffector.positionWeight, rightFootWeight, Time.deltaTime * 2);
        ik.solver.rightFootEffector.rotationWeight = Mathf.Lerp(ik.solver.rightFootEffector.rotationWeight, rightFootWeightRotation, Time.deltaTime * 2);

		ik.solver.leftHandEffector.positionWeight = Mathf.Lerp(ik.solver.leftHandEffector.positionWeight, leftHandWeight, Time.deltaTime * 2);
        ik.solver.leftHandEffector.rotationWeight = Mathf.Lerp(ik.solver.leftHandEffector.rotationWeight, leftHandWeightRotation, Time.deltaTime * 2);

		ik.solver.rightHandEffector.positionWeight = Mathf.Lerp(ik.solver.rightHandEffector.positionWeight, rightHandWeight, Time.deltaTime * 2);
        ik.solver.rightHandEffector.rotationWeight = Mathf.Lerp(ik.solver.rightHandEffector.rotationWeight, rightHandWeightRotation, Time.deltaTime * 2);

        // Only the body effector's position weight is driven; its rotation weight is left
        // untouched.
        ik.solver.bodyEffector.positionWeight = Mathf.Lerp(ik.solver.bodyEffector.positionWeight, bodyWeight, Time.deltaTime * 2);
    
    }

    }

}
