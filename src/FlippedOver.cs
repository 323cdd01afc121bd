using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Every three seconds, a z angle between 150 and 220 degrees counts as upside down. The object
/// then gets a half-second tween that adds 180 degrees locally.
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
    				// The x and y here come from quaternion components rather than angles. With
    				// LocalAxisAdd they are added as extra rotation.
    				this.transform.DOLocalRotate(new Vector3(this.transform.rotation.x, this.transform.rotation.y, 180),0.5f,RotateMode.LocalAxisAdd);
				}
			}

        }
    
    }

 
}
