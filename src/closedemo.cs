/*
 * Public CloseDemo quits the built player. Application.Quit is ignored in the Editor.
 */
using UnityEngine;

public class closedemo : MonoBehaviour
{
	public void CloseDemo()
	{
		Application.Quit();
	}
}
