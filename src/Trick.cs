/*
 * Serializable trick settings. Skaterold shows text and points, uses rotation.z times dotAngle as
 * its spin threshold, and sets doingTrick while a held trick runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Trick
{
	public string	 trickText;
	public Vector3 	rotation;
	public int 		points;
	public float	angleThreshold;
	[NonSerialized]
	public float	progress;
	public bool		doingTrick;
	public float	lauchSpeed;
	[Range(0.0f,1.0f)]
	public float 	dotAngle = (1.0f/1.25f);
	public float	multi 	 = 1.0f;
}
