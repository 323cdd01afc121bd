/*
 * Logs the name of everything this Rigidbody stays in contact with, and pushes it forward on first
 * contact with anything tagged SpeedUp.
 */
using UnityEngine;

public class Slides : MonoBehaviour 
{

	Rigidbody rigid;

	bool doingTrick;

	void Awake()
	{
		rigid = GetComponent<Rigidbody>();
	}

	void Start()
	{
		
	}

	void Update()
	{

	}

    void OnCollisionStay(Collision collision)
    {
        print(collision.gameObject.name);
    }

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("SpeedUp"))
		{
            rigid.AddForce(transform.forward * 200f);            

		}
	}
}
