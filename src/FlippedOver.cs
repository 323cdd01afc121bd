using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Every three seconds, a z angle between 150 and 220 degrees counts as upside down. The object
/// then gets a half-second tween that adds 180 degrees about its local z.
/// </summary>
public class FlippedOver : MonoBehaviour {


    IEnumerator Start()
    {
        while(true){
			yield return new WaitForSeconds(3);
			if (this.transform.eulerAngles.z > 150)
			{
				if (this.transform.eulerAngles.z < 220)
				{
    				this.transform.DOLocalRotate(new Vector3(0, 0, 180),0.5f,RotateMode.LocalAxisAdd);
				}
			}

        }
    
    }

 
}
