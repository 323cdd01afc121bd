// Stand-in for the Final IK asset (RootMotion.FinalIK, RootMotion.Demos): the effectors that IkStuff
// weighs, and the ragdoll switch of the skater. The pose itself is the renderer's part: no solve.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKEffector
    {
        public Transform target;
        public float positionWeight, rotationWeight;
    }

    public class IKSolverFullBodyBiped
    {
        public IKEffector bodyEffector = new IKEffector(), leftHandEffector = new IKEffector(), rightHandEffector = new IKEffector(),
                          leftFootEffector = new IKEffector(), rightFootEffector = new IKEffector();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }
}

namespace RootMotion.Demos
{
    public class RagdollUtilityDemo : MonoBehaviour
    {
        /// <summary>True while the body hangs limp.</summary>
        public bool isRagdoll;
        public void Fall() { isRagdoll = true; Debug.Log("Ragdoll: fall"); }
        public void Reset() { isRagdoll = false; Debug.Log("Ragdoll: reset"); }
    }
}
