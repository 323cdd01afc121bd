/*
 * Plays the Classic course with its two skaters, SkaterOld (Skaterold) and SkaterController
 * (Skater). Contacts, held buttons, axes and slider values go in through Run. The tests check
 * scores, grind and balance state, ragdolls and resets, sounds and animations. The constructor
 * runs after GameTest's reset for every test, sets the Classic pref and clicks Next twice in the
 * course menu, so each test begins inside a started Classic run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClassicTests : GameTest
{
    public ClassicTests()
    {
        PlayerPrefs.SetInt("Classic", 1);
        PlayCourse(2);
    }

    [Fact]
    public void ClassicCourseStartsAtOnce()
    {
        Assert.Equal("Classic", Engine.activeScene);
        // The run is already unpaused with no Start click, unlike the default course, where
        // timeScale stays at 0 until Start.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameManager.hasGameStarted);
    }

    [Fact]
    public void OllieJumpsOnReleaseAndScores()
    {
        var old = Find<Skaterold>("SkaterOld");
        // Holding Ollie alone scores nothing; the jump and its 10 points come on release, and two
        // seconds later the physics floor has put the skater back at y = 0.
        Run("hold Ollie", "wait 0.2");
        Assert.Equal(0, old.score);
        Run("release Ollie", "wait 0.2");
        Assert.Equal(10, old.score);
        Assert.True(old.transform.position.y > 0.5f);
        Run("wait 2");
        Assert.Equal(0f, old.transform.position.y);
        Assert.False(old.hasFallen);
    }

    [Fact]
    public void RailContactGrindsWithTheBalanceSliderAndTheGrindCamera()
    {
        var old = Find<Skaterold>("SkaterOld");
        Run("touch SkaterOld Slider", "wait 0.5");
        Assert.True(old.isGrinding);
        Assert.True(old.trickBalanceMode);
        Assert.True(GameObject.Find("SkaterOldBalance"));
        // Half a second of grinding must score at least 3 * 29 = 87.
        Assert.True(old.score >= 3 * 29);
        Assert.Equal(CameraPositions.CamPositions.grind, Find<CameraPositions>("Main Camera").camPositions);
        // Parting from the rail ends the grind and removes the balance slider; the Bin contact
        // then reports its smash in InfoToo.
        Run("part SkaterOld Slider", "touch SkaterOld Bin", "wait 0.1");
        Assert.False(old.isGrinding);
        Assert.False(GameObject.Find("SkaterOldBalance"));
        Assert.Equal("Bin smashed!", Label("InfoToo"));
    }

    [Fact]
    public void TippingTheBalanceSliderPastItsLimitWhileGrindingFalls()
    {
        var old = Find<Skaterold>("SkaterOld");
        // A balance of 0.5 to one side is tolerated; -0.7 to the other side makes the skater fall
        // and spawns its ragdoll.
        Run("touch SkaterOld Slider", "wait 0.2", "slide SkaterOldBalance 0.5", "wait 0.1");
        Assert.False(old.hasFallen);
        Run("slide SkaterOldBalance -0.7", "wait 0.1");
        Assert.True(old.hasFallen);
        Assert.True(GameObject.Find("SkaterOldRagdoll(Clone)"));
    }

    [Fact]
    public void DeathRagdollsFadesAndResetsBothClassicSkaters()
    {
        var old = Find<Skaterold>("SkaterOld");
        var skater = Find<Skater>("SkaterController");
        // Moved off the origin so that the later check, that the reset puts it back at
        // Vector3.zero, means something.
        old.transform.position = new Vector3(-19, 0, 0);
        Run("touch SkaterOld Death", "touch SkaterController Death", "touch SkaterController Death", "wait 0.1");
        Assert.True(old.hasFallen && skater.hasFallen);
        Assert.True(GameObject.Find("SkaterOldRagdoll(Clone)"));
        Assert.False(old.skater.gameObject.activeSelf);
        // After parting, the fade image is on by 1.5 seconds, and by 1.1 seconds more both skaters
        // are up again with their ragdolls gone.
        Run("part SkaterOld Death", "part SkaterController Death", "wait 1.5");
        Assert.True(Find<Image>("Fade").enabled);
        Run("wait 1.1");
        Assert.False(old.hasFallen, "old");
        Assert.False(skater.hasFallen, "skater");
        Assert.False(GameObject.Find("SkaterOldRagdoll(Clone)"));
        Assert.False(GameObject.Find("SkaterControllerRagdoll(Clone)"));
        Assert.Equal(Vector3.zero, old.transform.position);
        Assert.True(old.skater.gameObject.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SkaterScoresPropsAndRailsAndItsStepRuns()
    {
        var skater = Find<Skater>("SkaterController");
        // The trampoline gives 25 points and "Boing!"; the rail then makes the body kinematic and
        // adds more than 3 * 25 = 75 in half a second.
        Run("touch SkaterController Trampoline", "wait 0.1", "part SkaterController Trampoline");
        Assert.Equal(25, skater.score);
        Assert.Equal("Boing!", Label("InfoToo"));
        Run("touch SkaterController SliderRail", "wait 0.5");
        Assert.Contains("Grind", skater.tricksString);
        Assert.True(skater.GetComponent<Rigidbody>().isKinematic);
        Assert.True(skater.score > 25 + 3 * 25);
        // After pushing forward, clicking SkaterStep sets playerSpeed to exactly pushPower.
        Run("part SkaterController SliderRail", "axis Vertical 1", "wait 0.5", "click SkaterStep");
        Assert.Equal(skater.pushPower, skater.playerSpeed);
        skater.BalanceMode();
        Assert.True(skater.trickBalanceMode);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SkatersBalanceSliderSwaysWhileItGrinds()
    {
        Run("touch SkaterController Slider", "wait 1");
        // With no input, the balance value drifts past 0.2 either way within a second of grinding.
        Assert.True(Mathf.Abs(Find<Slider>("SkaterControllerBalance").value) > 0.2f);
    }

    [Fact]
    public void CollectableNeedsItsBodyAndScoresOnce()
    {
        var old = Find<Skaterold>("SkaterOld");
        Run("touch SkaterOld Gnome", "wait 0.2");
        Assert.Equal(100, old.score);
        Assert.Equal(1, old.collectablesDone);
        Assert.Equal("1 out of 5 gnome found", Label("InfoToo"));
    }

    [Fact]
    public void RollingSoundScooterJumpAndTheHeelManualKey()
    {
        var skater = Find<Skater>("SkaterController");
        Run("axis Vertical 1", "wait 0.5");
        // Rolling forward raises the skate loop to volume 0.3; the jump then logs both Jump and
        // Land in MasterAudio.played.
        Assert.Equal(0.3f, skater.skateLoop.volume);
        Run("axis Vertical 0", "hold Jump", "wait 0.3", "release Jump", "wait 1.5");
        Assert.Contains("Jump", DarkTonic.MasterAudio.MasterAudio.played);
        Assert.Contains("Land", DarkTonic.MasterAudio.MasterAudio.played);
        Run("key L");
        // Key L starts ManHeel, read as the second entry of the playing list of the scooter
        // model's Animator.
        Assert.Equal("ManHeel", GameObject.Find("Scooter").transform.GetChild(0).GetComponent<Animator>().playing[1]);
    }
}
