using UnityEngine;

/// <summary>
/// The data of a menu item, on the item's GameObject. The GameObject name is the PlayerPrefs key of
/// its unlock, as in LockedItem, so a bought item starts unlocked in later runs.
/// </summary>
public class Stats : MonoBehaviour
{
	public int cost;
	public bool isLocked;

	void Awake()
	{
		if (PlayerPrefs.GetInt(gameObject.name) == 1)
		{
			isLocked = false;
		}
	}

	public void UnlockThisItem()
	{
		isLocked = false;
		PlayerPrefs.SetInt(gameObject.name, 1);
	}
}
