/*
 * While L is held, each frame raises animator layer 1 to full weight and plays the ManHeel state
 * on that layer.
 */
using UnityEngine;

public class SkaterNewAnims : MonoBehaviour
{
	private Animator anim;
	
	void Start()
	{
		anim = GetComponent<Animator>();
	}
	
	void Update()
	{
		if(Input.GetKey(KeyCode.L))
		{
			anim.SetLayerWeight(1,1f);
			anim.Play("ManHeel",1);
		}
	}
}
