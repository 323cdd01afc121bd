/*
 * Passes movement and trick values from other scripts into animator parameters and triggers, and
 * forces animator layer 1 to full weight every frame. DoFall fires the Fall trigger and keeps
 * isDoingATrick true for three seconds, which IsDoingATrick reports.
 */
using System.Collections;
using System.Collections.Generic;
using ECM.Components;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class BikerAnimation : SkaterAnimation  {

    private void Start() {
        
        input = GetComponent<SkaterInput>();
        
    }
    private void Update() {
        
        // Layer 1 is reset to full weight on every Update, so any other change to that weight
        // lasts at most one frame.
        animator.SetLayerWeight (1, 1);
        
    }

   

    public void SetHorizontalAnimation(float horizontal) {
        animator.SetFloat("Horizontal", horizontal);
    }

    public void SetVerticalAnimation(float vertical) {
        animator.SetFloat("Vertical", vertical);
    }

    public void SetDuckAnimation(float angle) {
        animator.SetFloat("DuckAngle", angle);
    }
    public void SetOllieDown() {
        animator.SetTrigger("OllieDown");
    }
   

    public void SetSpeed(float speed) {
        // Speed is scaled to 30% before it reaches the animator, e.g. 10 becomes 3.
        speed *= 0.3f;
        animator.SetFloat("Speed", speed);
    }
    /// <summary>
    /// This overload drives a bool parameter named OllieDown, while the parameterless one fires a
    /// trigger of the same name.
    /// </summary>
    public void SetOllieDown(bool isDown) {
        animator.SetBool("OllieDown", isDown);
    }
    public void SetAnimByString(string name, bool flag) {
        // The trigger name is the given name plus On or Off, e.g. ("Grind", false) fires GrindOff.
        string tString = name + "On";
        if (flag == false) {
            tString = name + "Off";
        }
        animator.SetTrigger(tString);
    }
    public void SetFall()
    {
        animator.SetTrigger("Fall");
    }
    public void SetFallReset()
    {
        animator.SetTrigger("FallReset");
    }
    /// <summary>
    /// Must run as a coroutine; the flag clears only after the three-second wait ends.
    /// </summary>
    IEnumerator DoFall() {
        isDoingATrick = true;
        animator.SetTrigger("Fall");
        yield return new WaitForSeconds(3);
    
        isDoingATrick = false;
    }
    public bool IsDoingATrick(){
        return isDoingATrick;
    }
     

}
