// Stand-in for the Easy Character Movement asset (ECM.*), with the project's own additions to it:
// the mover of the skater rig on the engine stand-in's flat floor. It reads the cross-platform
// "Horizontal" / "Vertical" axes and the "Jump" button, and drives the rig's Rigidbody.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace ECM.Components
{
    public class CharacterMovement : MonoBehaviour
    {
        public float maxMoveSpeed = 8f;
        public bool isGrounded => transform.position.y <= 0.001f;
        public Vector3 velocity => GetComponent<Rigidbody>().velocity;

        /// <summary>Adds the impulse to the upward speed only.</summary>
        public void ApplyVerticalImpulseNoForward(float impulse) => GetComponent<Rigidbody>().velocity += Vector3.up * impulse;
    }

    public class SphereGroundDetection : MonoBehaviour
    {
        public bool matGrounded => transform.position.y <= 0.001f;
    }
}

namespace ECM.Controllers
{
    public class BaseCharacterController : MonoBehaviour
    {
        public float speed = 5f;
        public float baseJumpHeight = 1.5f;
        public Vector3 moveDirection;

        void Update()
        {
            moveDirection = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), 0f, CrossPlatformInputManager.GetAxis("Vertical"));
            var body = GetComponent<Rigidbody>();
            var movement = GetComponent<Components.CharacterMovement>();
            if (body.isKinematic) return;
            var horizontal = moveDirection * speed;
            if (horizontal.magnitude > movement.maxMoveSpeed) horizontal = horizontal.normalized * movement.maxMoveSpeed;
            float up = body.velocity.y;
            if (CrossPlatformInputManager.GetButton("Jump") && movement.isGrounded) up = Mathf.Sqrt(2f * -Physics.gravity.y * baseJumpHeight);
            body.velocity = new Vector3(horizontal.x, up, horizontal.z);
        }
    }
}

namespace ECM.Examples
{
    public class EthanPlatformerController : Controllers.BaseCharacterController { }
}

namespace ECM.Helpers
{
    public class OrientModelToGround : MonoBehaviour
    {
        /// <summary>On the flat floor there is nothing to orient; NewSkater turns it off in the air.</summary>
        public bool orientToGround = true;
    }
}
