/*
 * Exposes four public purchase methods for UI buttons; each one only writes its own name to the
 * debug log.
 */
using UnityEngine;
using UnityEngine.UI;

public class m_IAPManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	public void buyRemoveAds()
	{
		Debug.Log("buyRemoveAds");
	}
	public void buyGoldCoins()
	{
		Debug.Log("buyGoldCoins");
	}
	public void buyCash()
	{
		Debug.Log("buyCash");
	}
	public void buyUnlockAllLevels()
	{
		Debug.Log("buyUnlockAllLevels");
	}
}
