/*
 * Handles the skater's collectables and death zones, whether contact arrives as a solid collision
 * or a trigger. Both collectable paths do the same steps: ignore a collectable already marked
 * beenHit, add its points and one to the count, show a message if none is already showing, then
 * start its deactivation and sound.
 */
using UnityEngine;

public class SkaterCollide : MonoBehaviour {

    NewSkater newSkater;
    UIHelper uiHelper;

    void Start()
    {
        uiHelper = GetComponent<UIHelper>();
        newSkater = GetComponent<NewSkater>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Collectable"))
        {

            Collectable collectable = collision.collider.GetComponent<Collectable>();

            // This guard depends on beenHit, which nothing in this class sets.
            if (collectable.beenHit) return;

            newSkater.score += collectable.points;
            newSkater.collectablesDone++;

            if (!uiHelper.showingInfoToo)
            {
                // The total of 5 is fixed in the text; if another message is already showing, this
                // one is skipped but the points still count.
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(newSkater.collectablesDone + " out of 5 " + collectable.nameOfProp + " found + " + collectable.points + " points"));
            }

            collectable.StartCoroutine(collectable.WaitAndDeactivate());
            collectable.PlaySound();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A "Death" trigger only calls Fall, and Fall ignores the call while a fall is in
        // progress.
        if (other.CompareTag("Death"))
        {
            newSkater.Fall();
        }

        if (other.CompareTag("Collectable"))
        {
            Collectable collectable = other.GetComponent<Collectable>();

            if (collectable.beenHit) return;

            newSkater.score += collectable.points;
            newSkater.collectablesDone++;

            if (!uiHelper.showingInfoToo)
            {
                // Same message and rules as the collision path above.
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(newSkater.collectablesDone + " out of 5 " + collectable.nameOfProp + " found + " + collectable.points + " points"));
            }
            collectable.StartCoroutine(collectable.WaitAndDeactivate());
            collectable.PlaySound();

        }
    }

}
