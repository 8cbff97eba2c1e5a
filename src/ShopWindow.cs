/*
 * Drives the shop's detail column for in-app purchases and for social rewards. Selecting an item
 * loads its localized title, description and price from Unibill, and buying starts a purchase. The
 * social buttons instead set an app link and a web link. Buying then opens the page and, once per
 * title as recorded in global stats, credits 200 gears and raises Reward. A non-empty url tells
 * OnItemBuy which of the two paths to take.
 */
using System;
using System.Collections;
using UnityEngine;
using Unibill;
public class ShopWindow : MonoBehaviour 
{
	public UILabel Title, Description, Cost;
	public GameObject BuyButton, BaseColumn, SelectedColumn;
	
	public static event Action Reward;
	
	private PurchasableItem item;
	private GameObject costGameObject;
	
	
	/// <summary>
	/// Set when a purchase starts and cleared by either callback or by reopening the window, so
	/// repeated taps send one request.
	/// </summary>
	private bool inPurchase = false;
	
	/// <summary>
	/// Set by OnApplicationPause; OpenPage reads it to tell whether the app link sent the game into
	/// the background.
	/// </summary>
	private bool isAppLeft;
	string app = string.Empty, url = string.Empty;
	
	#region Init
	public void Awake()
	{
		Unibiller.onPurchaseFailed += onPurchaseFailed;
		Unibiller.onPurchaseComplete += onPurchased;

		costGameObject = Cost.transform.parent.gameObject;
	}
	
	public void OnDestroy()
	{
		Unibiller.onPurchaseFailed -= onPurchaseFailed;
		Unibiller.onPurchaseComplete -= onPurchased;
	}
	
	public void OnEnable()
	{
		NGUITools.SetActive(BaseColumn, true);
		NGUITools.SetActive(SelectedColumn, false);
		
		inPurchase = false;
	}
	#endregion
	
	#region Unibill Events
	public void OnItemSelected(string id)
	{
		// Clearing the link switches OnItemBuy back to the purchase path after a social entry was
		// shown.
		url = String.Empty;
		if(enabled)
		{
			NGUITools.SetActive(BaseColumn, false);
			NGUITools.SetActive(SelectedColumn, true);
			NGUITools.SetActive(costGameObject, true);
			
			item = Unibiller.GetPurchasableItemById(id);
			
			Title.text = item.localizedTitle;
			Description.text = item.localizedDescription;
			
			Cost.text = item.localizedPriceString;

		}
	}
	
	public void OnItemBuy()
	{
		if(url != String.Empty)
		{
			// The title doubles as the stats key, so each social page pays its reward only while
			// its count is zero.
			if(SaveSystem.Stats.Get(Title.text, Melmetra.GearJackBH.StatsType.Global) == 0)
			{
				StartCoroutine(OpenPage(app, url));
				Unibiller.CreditBalance("gears", 200);
				SaveSystem.Stats.Add(Title.text, 1, Melmetra.GearJackBH.StatsType.Global);
				SaveSystem.SaveGame();
				
				if(Reward != null)
				{
					Reward();
				}
				
				NGUITools.SetActive(costGameObject, false);
			}
		}
		else if(!inPurchase)
		{
			inPurchase = true;
			Unibiller.initiatePurchase(item, string.Empty);
		}
	}
	
	void onPurchased (PurchasableItem item) 
	{
		// Callbacks are ignored while the component is disabled.
		if(enabled)
		{
			inPurchase = false;
			GameManager.GUI.Notification.Show(Localization.Get("thanks"), NotificationType.Shop);
			UnityEngine.Analytics.Analytics.Transaction(item.Id, item.priceInLocalCurrency, item.isoCurrencySymbol, null, null);
			if(Debug.isDebugBuild) 
			{
                Debug.Log ("Purchase OK: " + item.Id);
                Debug.Log (string.Format("{0} has now been purchased {1} times price was {2}.", item.name, 
				                         Unibiller.GetPurchaseCount(item),
				                         item.localizedPriceString
				                         ));
			}
		}
	}
	
	void onPurchaseFailed (Unibill.PurchaseFailedEvent evt)
	{
		if(enabled)
		{
			inPurchase = false;
			
			if(Debug.isDebugBuild)
			{
	            Debug.Log ("Purchase failed: " + item.Id);
			}
		}
	}
	#endregion
	
	#region Facebook and Twitter
	
	void OnApplicationPause (bool isPause)
	{
		isAppLeft = true;
	}
	
	public void OnFacebookButton()
	{

		Title.text = "Facebook";
		Description.text = Localization.Get("like_us");
		
		Cost.text = "Like";
		app = "fb://profile/000000000000000";
		url = "http://www.facebook.com/Melmetra.Games/";
		
		OnRewardSelected();
	}
	
	public void OnTwitterButton()
	{
		Title.text = "Twitter";
		Description.text = Localization.Get("follow_us");
		
		Cost.text = "Follow";
		app = "twitter:///user?screen_name=piwotgames";
		url = "https://twitter.com/piwotgames";
		
		OnRewardSelected();
	}
	
	private IEnumerator OpenPage (string app, string url)
	{
		isAppLeft = false;
		Application.OpenURL(app);
		// Waits a second after trying the app link. If the game was paused meanwhile, the app
		// opened and the web link is skipped; otherwise the web page opens instead.
		yield return new WaitForSeconds(1f);
		if(isAppLeft)
		{
			isAppLeft = false;
			yield break;
		}
		
		Application.OpenURL(url);
	}
	
	private void OnRewardSelected()
	{
		if(enabled)
		{
			NGUITools.SetActive(SelectedColumn, true);
			NGUITools.SetActive(BaseColumn, false);
			
			// Hides the price row once the reward for this title has been claimed.
			if(SaveSystem.Stats.Get(Title.text, Melmetra.GearJackBH.StatsType.Global) > 0)
			{
				NGUITools.SetActive(costGameObject, false);
			}
			else
			{
				NGUITools.SetActive(costGameObject, true);
			}
		}
	}
	#endregion
}
