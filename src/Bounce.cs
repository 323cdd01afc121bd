/*
 * A hit-able prop whose sound name is set per instance and played through MasterAudio.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class Bounce : HitAble  {
	public string hitSoundToPlay;

	public void PlaySound()
    {
        MasterAudio.PlaySound(hitSoundToPlay);
    }
}
