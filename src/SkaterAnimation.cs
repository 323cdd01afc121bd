/*
 * Wraps the Animator: named parameters, triggers and layer weights are set for Skater to call, and
 * timed coroutines raise isDoingATrick for a fixed time. Skater reads that flag through
 * IsDoingATrick to block speed changes during a move. The animator field is not fetched in Start
 * and must be assigned beforehand.
 */
using System.Collections;
using UnityEngine;

public class SkaterAnimation : MonoBehaviour
{
    public Animator animator;
    public bool isDoingATrick;
    public SkaterInput input;

    private void Start()
    {
        input = GetComponent<SkaterInput>();
    }

    private void Update()
    {
    }

    public void SetSpeed(float speed)
    {
        // Scales speed before passing it: speed 10 sets "Speed" to 3.
        speed *= 0.3f;
        animator.SetFloat("Speed", speed);
    }

    public void SetHorizontalAnimation(float horizontal)
    {
        animator.SetFloat("Horizontal", horizontal);
    }

    public void SetVerticalAnimation(float vertical)
    {
        animator.SetFloat("Vertical", vertical);
    }

    public void SetDuckAnimation(float angle)
    {
        animator.SetFloat("DuckAngle", angle);
    }

    public void SetOllieDown()
    {
        animator.SetBool("OllieDown", true);
    }

    public void SetOllieDown(bool isDown)
    {
        animator.SetBool("OllieDown", isDown);
    }

    public void SetFall()
    {
        animator.SetTrigger("Fall");
    }

    public void SetFallReset()
    {
        animator.SetTrigger("FallReset");
    }

    public void SetAnimByString(string name)
    {
        animator.SetBool(name, true);
    }

    public void SetLayerMaskByLayerNumber(int num, float weight)
    {
        animator.SetLayerWeight(num, weight);
    }

    /// <summary>
    /// Holds layer 1 at full weight and the trick flag raised for 0.7 s, then lowers both.
    /// </summary>
    public IEnumerator DoOllie()
    {
        isDoingATrick = true;
        animator.SetBool("OllieDown", false);
        animator.SetBool("OllieUp", true);
        animator.SetLayerWeight(1, 1f);
        yield return new WaitForSeconds(0.7f);
        animator.SetLayerWeight(1, 0f);
        animator.SetBool("OllieUp", false);
        isDoingATrick = false;
    }

    public IEnumerator DoNoHander()
    {
        isDoingATrick = true;
        animator.SetTrigger("NoHander");
        yield return new WaitForSeconds(0.7f);
        isDoingATrick = false;
    }

    public IEnumerator DoNoFooter()
    {
        isDoingATrick = true;
        animator.SetTrigger("NoFooter");
        yield return new WaitForSeconds(0.7f);
        isDoingATrick = false;
    }

    public void SetAnimByString(string name, bool flag)
    {
        // Trigger names come from the base name: ("Grind", true) fires "GrindOn", ("Grind", false)
        // fires "GrindOff".
        string trigger = name + "On";
        if (!flag)
        {
            trigger = name + "Off";
        }
        animator.SetTrigger(trigger);
    }

    public void SetAnimByString(string name, bool flag, int layer, int onOff)
    {
        string trigger = name + "On";
        if (!flag)
        {
            trigger = name + "Off";
        }
        animator.SetTrigger(trigger);
        // The int onOff is used as the layer weight, so 1 is full and 0 is off.
        animator.SetLayerWeight(layer, onOff);
    }

    public IEnumerator DoKickFlip()
    {
        isDoingATrick = true;
        animator.SetTrigger("KickFlip");
        // The two waits add up to 1.2 s of trick time.
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(1f);
        isDoingATrick = false;
    }

    public IEnumerator DoPopShoveIt()
    {
        isDoingATrick = true;
        animator.SetTrigger("PopShoveIt");
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(1f);
        isDoingATrick = false;
    }

    private IEnumerator DoFall()
    {
        // Keeps the trick flag raised for 3 s, longer than any other move here.
        isDoingATrick = true;
        animator.SetTrigger("Fall");
        yield return new WaitForSeconds(3f);
        isDoingATrick = false;
    }

    public bool IsDoingATrick()
    {
        return isDoingATrick;
    }
}
