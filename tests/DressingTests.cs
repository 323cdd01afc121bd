/*
 * Checks the moving set pieces and helpers of the default course, which the constructor plays for
 * every test. These are the flipped cart righting itself, the random herds and props, and the
 * triggers for the plane, rock and barrier. They also include the camera's follow and presets,
 * pivot and hand IK easing, the kicked ball, the speed pad and the button sound.
 */
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class DressingTests : GameTest
{
    public DressingTests() => PlayCourse();

    [Fact]
    public void FlippedCartTurnsBackUpright()
    {
        var cart = GameObject.Find("Cart").transform;
        // The cart starts upside down at 180 degrees; within 3.1 seconds it must be near 0,
        // checked on both sides because eulerAngles wraps into 0 to 360.
        Assert.Equal(180f, cart.eulerAngles.z, 1);
        Run("wait 3.1");
        Assert.True(cart.eulerAngles.z < 1 || cart.eulerAngles.z > 359, "z " + cart.eulerAngles.z);
    }

    [Fact]
    public void HerdsSpawnAtDistinctPointsAndOnePropIsChosen()
    {
        var herds = Engine.Objects().Where(go => go.name == "Herd(Clone)").ToArray();
        Assert.InRange(herds.Length, 1, 2);
        // Distinct x positions stand for distinct spawn points, and exactly one of RandomProp's
        // props is active.
        Assert.Equal(herds.Length, herds.Select(h => h.transform.position.x).Distinct().Count());
        Assert.Single(Find<RandomProp>("RandomProp").props, p => p.activeSelf);
    }

    [Fact]
    public void TriggersStartThePlaneTheRockAndTheBarrier()
    {
        var skater = GameObject.Find("SkaterNew").transform;
        Run("touch FootTrigger PlaneTrigger", "touch NoseTrigger GrindRock", "touch SkaterNew Barrier", "wait 0.1");
        Assert.True(GameObject.Find("PlaneSmoke"));
        Assert.True(Find<AudioSource>("Plane").isPlaying);
        // F1 stays kinematic just after the rock trigger and is released by 1.4 seconds; the
        // barrier turns the skater to face -z.
        Assert.True(Find<Rigidbody>("F1").isKinematic);
        Assert.Equal(-1f, skater.forward.z, 3);
        Run("wait 1.3");
        Assert.False(Find<Rigidbody>("F1").isKinematic);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void CameraFollowsAndPivotAndIkEaseTowardTheirTargets()
    {
        Run("axis Horizontal 1", "wait 2");
        var camera = Camera.main.transform;
        var skater = GameObject.Find("SkaterNew").transform;
        // The camera trails the skater by 6 units in z, to one decimal place.
        Assert.Equal(skater.position.z - 6f, camera.position.z, 1);
        Assert.True(Find<Transform>("LerpPivot").localPosition.x > 0.01f);
        Assert.True(Find<FullBodyBipedIK>("IKRig").solver.leftHandEffector.positionWeight > 0.9f);
        Assert.Same(GameObject.Find("LeftHandTarget").transform, Find<FullBodyBipedIK>("IKRig").solver.leftHandEffector.target);
    }

    [Fact]
    public void CameraPresetTweensOverASecondAndEndsExactly()
    {
        var positions = Find<CameraPositions>("Main Camera");
        positions.SetGrindPosition();
        Run("wait 0.5");
        // Half a second in, the camera is between presets; by 1.1 seconds it sits exactly on
        // grindPosition with no leftover offset.
        Assert.NotEqual(positions.grindPosition, positions.transform.localPosition);
        Run("wait 0.6");
        Assert.Equal(positions.grindPosition, positions.transform.localPosition);
    }

    [Fact]
    public void BallIsKickedBoardSpeedsUpAndButtonsClick()
    {
        // The ball already moves at exactly 10 along z once PlayCourse returns.
        Assert.True(Find<Rigidbody>("Ball").velocity.z == 10f, "" + Find<Rigidbody>("Ball").velocity);
        Run("touch Skateboard SpeedPad", "wait 0.1");
        Assert.True(Find<Rigidbody>("Skateboard").velocity.z > 0f);
        Assert.Single(Find<AudioSource>("buttonsound").oneShots);
    }
}
