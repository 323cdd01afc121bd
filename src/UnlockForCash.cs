/*
 * Button handler that starts a rewarded ad paying the inspector-set coins amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockForCash : MonoBehaviour {

    public int coins;

	public void PlayVID()
    {
        UnityAds.ShowWatchAdvertForCoins(coins);
    }
}
