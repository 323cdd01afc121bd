using UnityEngine;

/// <summary>
/// Sits on the main camera, where TriggerJump looks it up.
/// </summary>
public class CameraFOV : MonoBehaviour
{
}
