/*
 * Draws a wire sphere of the set size and colour at this object's position in the editor.
 */
using UnityEngine;

public class PivotHelper : MonoBehaviour 
{
	public float size;
	public Color gColor;
	
	void OnDrawGizmos ()
	{
		
		Gizmos.color = gColor;
		Gizmos.DrawWireSphere (transform.position, size);
	}
}
