/*
 * Its Start and Update have empty bodies, so it does nothing.
 */
using UnityEngine;

public class SkaterInputMobile : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
