/*
 * Applies the rewards of in-app purchase results to game state. Receiver gets a request type, a
 * product string and a result string, and only when result is exactly "true" does it route to a
 * handler. Depending on the handler, it adds to the stored "quickHint" count in PlayerPrefs, sets
 * room unlock flags, or calls into the labelManager or menus component found on the assigned
 * transforms. Awake publishes the most recently awakened instance through the static field.
 */
using UnityEngine;


public class InAppHandler : MonoBehaviour {

	public Transform _menus;

	public Transform _lableMng;

	public Transform _levelSelectionManager;

	public static InAppHandler instance;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	public void Receiver(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{
		Debug.Log("Received");
		if(result == "true")
		{
			switch(eRequestType)
			{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				// Product strings other than the listed cases fall through silently, with no log
				// and no reward.
				switch(strRequestedData)
				{
				case "1":
					PurchasedPowerUp(10);
					Debug.Log("Purchase Sucess 10 Quick Hint");
					break;
				case "2":
					PurchasedPowerUp(40);
					break;
				case "3":
					Get90SecExtra("true");
					break;
				}
				break;
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				switch(strRequestedData)
				{
				case "1":
					RemoveAds("true");
					break;
				case "2":
					IsLevelsUnlocked("true");
					break;
				}
				break;
			}
		}
		else
		{
			Debug.Log("Purchase_Not_Sucessed");
		}
	}

	public void IsLevelsUnlocked(string flag)
	{
		PlayerPrefs.SetInt("isBedRoomUnlock", 1);
		PlayerPrefs.SetInt("isStoreRoomUnlock", 1);
		PlayerPrefs.SetInt("isOfficeRoomUnlock", 1);
	}

	/// <summary>
	/// Adds the purchased quick hints to the stored count.
	/// </summary>
	/// <param name="pHintShopCount">Number of hints purchased.</param>
	public void PurchasedPowerUp(int pHintShopCount)
	{
		Debug.Log ("InAppConsumible");
		// GetInt returns 0 when the key is absent, so a first purchase of 10 stores 10.
		int purchasedCount = PlayerPrefs.GetInt("quickHint") + pHintShopCount;

		PlayerPrefs.SetInt("quickHint",purchasedCount);
	}


	/// <summary>
	/// From the inn app unity native
	/// </summary>
	/// <param name="flag">Flag.</param>
	public void Get90SecExtra(string flag)
	{
		if(flag == "true")
		{
			// _lableMng must carry a labelManager component; it is looked up on every call.
			_lableMng.GetComponent<labelManager>().SetExtra90Sec();
		}
		else
		{
			Debug.Log("\nFrom Unity:Levels Still Not Get Extra 90Sec");
		}
	}


	/// <summary>
	/// Removes the ads.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void RemoveAds(string flag)
	{
		if(flag == "true")
		{
			_menus.GetComponent<menus>().setRemoveAds();
		}
		else
		{
			Debug.Log ("\n From Unity: Power Up not Purchased");
		}
	}
}
