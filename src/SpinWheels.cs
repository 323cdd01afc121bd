using UnityEngine;

public class SpinWheels : MonoBehaviour {

    public SpinDirection spinDirection;
    public SpinAxis spinAxis;

    Transform myTransform;

    public float offestTireAngle = 180f;
    float spinDir = -1f;

    public Skater carScript;

	// Use this for initialization
    void Start()
    {
        myTransform = this.transform;


        // spinDir stays -1 unless forwards is chosen.
        if (spinDirection == SpinDirection.forwards)
        {
            spinDir = 1f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Spin rate is tied to playerSpeed: 40 degrees per second for each unit of speed, about
        // spinAxis, in spinDir.
        Vector3 axis = spinAxis == SpinAxis.x ? Vector3.right : spinAxis == SpinAxis.y ? Vector3.up : Vector3.forward;
        myTransform.Rotate(axis * spinDir * Time.deltaTime * 40f *  carScript.playerSpeed);
    }


      

}
