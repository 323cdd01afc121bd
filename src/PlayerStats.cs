/*
 * Applies the bike chosen in XPSettings.currentBike to the character controller's speed and jump
 * height, the movement max speed and the clothes and boot materials. Each frame it then eases
 * speed toward its starting value while the skater can be controlled, and toward zero while it
 * can't.
 */
using UnityEngine;
using ECM.Controllers;
using ECM.Components;

public class PlayerStats : MonoBehaviour {

    BaseCharacterController charController;
    CharacterMovement charMovement;

    NewSkater skater;

    public float speed;
    public float baseJumpHeight;
    public float maxMoveSpeed;

    public SkinnedMeshRenderer clothesMesh;
    public MeshRenderer rightBoot, leftBoot;
    public Material bootOneMaterial, bootTwoMaterial, bootThreeMaterial,
                    skinOneMaterial, skinTwoMaterial, skinThreeMaterial;
                    
    private float startSpeed;

	private void Awake () 
    {

        Debug.Log(XPSettings.currentBike);

        // The components are cached before SetUpStats, which writes to them.
        charController = GetComponent<BaseCharacterController>();
        charMovement = GetComponent<CharacterMovement>();

        // These defaults stay in place when currentBike matches no case.
        charController.speed = 9f;
        charController.baseJumpHeight = 1.5f;
        charMovement.maxMoveSpeed = 9f;
        SetUpStats();

        // Update needs a NewSkater on this same object.
        skater = GetComponent<NewSkater>();
	}

    void SetUpStats()
    {

        switch (XPSettings.currentBike)
        {
            case "Elemental":
                charController.speed = 5f;
                charController.baseJumpHeight = 1.5f;
                charMovement.maxMoveSpeed = 5f;
                clothesMesh.material = skinOneMaterial;
                rightBoot.material = bootOneMaterial;
                leftBoot.material = bootOneMaterial;
                break;
            case "UVX":

                charController.speed = 6f;
                charController.baseJumpHeight = 1.7f;
                charMovement.maxMoveSpeed = 6f;
                clothesMesh.material = skinTwoMaterial;
                rightBoot.material = bootTwoMaterial;
                leftBoot.material = bootTwoMaterial;
                break;
            case "WhyHi":

                charController.speed = 7f;
                charController.baseJumpHeight = 1.9f;
                charMovement.maxMoveSpeed = 7f;
                clothesMesh.material = skinThreeMaterial;
                rightBoot.material = bootThreeMaterial;
                leftBoot.material = bootThreeMaterial;
                break;
            default:
                break;
        }

        // Captured after the switch, so the target speed is either the bike's value or the default
        // of 9.
        startSpeed = charController.speed;

    }

    private void Update()
    {
        if (skater.canControl)
        {
            // The lerp factor deltaTime * 3 is 0.05 at 60 fps, closing 5% of the gap each frame;
            // for example, going from 0 toward 5 gives 0.25 after the first frame.
            charController.speed = Mathf.Lerp(charController.speed, startSpeed, Time.deltaTime * 3f);
        }
        else
        {
            charController.speed = Mathf.Lerp(charController.speed, 0f, Time.deltaTime * 3f);
        }
    }



}
