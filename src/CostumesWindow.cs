/*
 * Drives the costume shop screen. PopulateGrid creates one CostumeButton per costume in the
 * database. Selecting one swaps the preview mesh and rotation, switches from the base column to
 * the detail column and calls RefreshButtons, which shows Buy, Equip or Take Off according to
 * ownership and the equipped id. Buying debits the matching Unibiller currency, records the spend
 * and ownership, saves and raises CostumeBuy. Equipping or taking off saves the equipped id and
 * raises CostumeEquip, so every button updates its check. currentCostume is only set on selection,
 * so the buy, equip, take-off and refresh methods need a selection first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Melmetra.GearJackBH;
using UnityEngine.Analytics;

public class CostumesWindow : MonoBehaviour {
	/// <summary>
	/// Raised after a purchase has been saved; GearCounter uses it to redraw balances.
	/// </summary>
	public static Action CostumeBuy;	
	/// <summary>
	/// Carries the newly equipped costume id, or an empty string after taking a costume off.
	/// </summary>
	public static Action<string> CostumeEquip;
	
	public GameObject CostumeBtn;
	public UITable Table;
	public UILabel Title;
	public UILabel Cost;
	
	public SkinnedMeshRenderer Mesh;	
	public Animator MeshAnimator;
	
	public GameObject BuyButton;
	public GameObject EquipButton;
	public GameObject TakeOff;
	
	
	public UILabel InUse;	
	public UISprite Coin;
    
    public GameObject BaseColumn;
    public GameObject SelectedColumn;
	
	
	Costume currentCostume;
	
	public void Start() {
		CostumeButton.Selected += OnCostumeButtonSelected;
	}
	
	public void OnDestroy() {
		CostumeButton.Selected -= OnCostumeButtonSelected;
	}
	
	
	/// <summary>
	/// Each time the window opens it goes back to the list view and scrolls to the top. The table's
	/// parent must carry a UIScrollView.
	/// </summary>
	public void OnEnable() {
        NGUITools.SetActive(BaseColumn, true);
        NGUITools.SetActive(SelectedColumn, false);
		
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	public void OnCostumeButtonSelected(string id, Costume c) {
		// The costume's preview rotation is applied to the animator's parent, not to the animated
		// object itself.
		MeshAnimator.transform.parent.localEulerAngles = c.Rotation;
		MeshAnimator.Play("Selected");
        NGUITools.SetActive(SelectedColumn, true);
        NGUITools.SetActive(BaseColumn, false);
		currentCostume = c;
		RefreshButtons();
		Title.text = c.Name;
		Mesh.sharedMesh = c.MainMesh;
	}
	
	public void OnBuy() {
		// Credits are paid in "gears", Stars in "stars" and Tokens in "tokens". The balance must
		// be at least the cost, so a 50 cost with 49 gears plays the error sound and buys nothing.
		if (currentCostume.Currency == CurrencyType.Credits && Unibiller.GetCurrencyBalance("gears") >= currentCostume.Cost){
			BuyCostume("gears");
		} else if(currentCostume.Currency == CurrencyType.Stars && Unibiller.GetCurrencyBalance("stars") >= currentCostume.Cost){
			BuyCostume("stars");
		} else if(currentCostume.Currency == CurrencyType.Tokens && Unibiller.GetCurrencyBalance("tokens") >= currentCostume.Cost){
			BuyCostume("tokens");
		} else { 
			GameManager.Audio.PlaySE(SoundEffect.Error, 0.5f);					
			return;
		}	
	}
	
	/// <summary>
	/// Sends the analytics event, plays the coin sound, debits the currency, adds the spend to a
	/// stat such as "gears_spent", marks the costume owned and saves, then refreshes the buttons
	/// and notifies listeners.
	/// </summary>
	void BuyCostume(string currency) {
        
        string eventName = "buyCostume";
        var eventData = new Dictionary<string, object>();
        eventData.Add("id", currentCostume.Id);
        eventData.Add("cost", currentCostume.Cost);

        Analytics.CustomEvent(eventName, eventData);

		GameManager.Audio.PlaySE(SoundEffect.Money, 0.8f);		
		Unibiller.DebitBalance(currency, currentCostume.Cost);		
        SaveSystem.Stats.Add(currency + "_spent", currentCostume.Cost, StatsType.Amount);
				
		// Dictionary.Add throws on an id that is already owned. Buy is only shown for costumes
		// missing from Owned.
		SaveSystem.Armors.Owned.Add(currentCostume.Id, 1);
		SaveSystem.SaveGame();
		
		RefreshButtons();
		
		if (CostumeBuy != null) CostumeBuy();
	}
	
	/// <summary>
	/// Three states: owned and not equipped shows Equip, owned and equipped shows Take Off, not
	/// owned shows Buy with the price and currency icon.
	/// </summary>
	public void RefreshButtons() {
		if (SaveSystem.Armors.Owned.ContainsKey(currentCostume.Id)) {
			if (SaveSystem.Armors.CurrentEquipped != currentCostume.Id) {
				NGUITools.SetActive(TakeOff, false);
				NGUITools.SetActive(BuyButton, false);
				NGUITools.SetActive(EquipButton,true);	
			
			} else {
                NGUITools.SetActive(TakeOff,true);
                NGUITools.SetActive(BuyButton, false);
                NGUITools.SetActive(EquipButton, false);
			}
		}
		else {
			NGUITools.SetActive(TakeOff,false);
            NGUITools.SetActive(EquipButton, false);
            NGUITools.SetActive(BuyButton,true);
			// A currency not listed here leaves the coin sprite from the previous selection.
			if (currentCostume.Currency == CurrencyType.Stars) {
				Coin.spriteName = "Star";				
			} else if(currentCostume.Currency == CurrencyType.Credits) {
				Coin.spriteName = "Gear";		
			} else if(currentCostume.Currency == CurrencyType.Tokens) {
				Coin.spriteName = "Tokens";
			}
			Cost.text = currentCostume.Cost.ToString();		
		}
	}
	
	public void OnEquip() {
        string eventName = "equipCostume";
        var eventData = new Dictionary<string, object>();
        eventData.Add("id", currentCostume.Id);

        Analytics.CustomEvent(eventName, eventData);


        MeshAnimator.SetTrigger("Equip");
		GameManager.Audio.PlaySE(SoundEffect.Clothes, 0.5f);		
        SaveSystem.Armors.CurrentEquipped = currentCostume.Id;
		RefreshButtons();		
		SaveSystem.SaveGame();
		
		// The changed_costume flag is set before Missions.Check, so a mission that waits on it can
		// complete on this equip.
		SaveSystem.Stats.Set("changed_costume", 1, StatsType.Boolean);
		GameManager.Missions.Check();		
		
		if (CostumeEquip != null) CostumeEquip(currentCostume.Id);		
	}


	public void OnTakeOff() {
		MeshAnimator.SetTrigger("Equip");
		GameManager.Audio.PlaySE(SoundEffect.Clothes, 0.5f);		
		// An empty id means nothing is equipped. Listeners get the same empty id and clear their
		// checks.
		SaveSystem.Armors.CurrentEquipped = string.Empty;
		RefreshButtons();		
		SaveSystem.SaveGame();
		
		if (CostumeEquip != null) CostumeEquip(string.Empty);		
	}
	
	/// <summary>
	/// Each call adds a new set of buttons to the table and does not remove existing children.
	/// </summary>
	public void PopulateGrid() {
		List<Costume> list = GameManager.DB.CostumeData.Costumes;
		for(int i=0; i<list.Count; i++) {
			GameObject btns = NGUITools.AddChild(Table.gameObject, CostumeBtn);
			// The format "000#" pads to four digits, so 7 becomes "0007" and 12 becomes "0012".
			// Names then sort alphabetically in database order.
			btns.name = i.ToString("000#");											
			CostumeButton costumeBtn = btns.GetComponent<CostumeButton>();		
			costumeBtn.Load(list[i]);			
			UISprite sprite = btns.GetComponent<UISprite>();
			// Each button is anchored to its grandparent and inset 35 pixels from the left edge
			// and 34 from the right.
			Transform anchor = sprite.transform.parent.parent;
			sprite.leftAnchor.target = anchor;
			sprite.rightAnchor.target = anchor;
			sprite.leftAnchor.absolute = 35;
			sprite.rightAnchor.absolute = -34;
			sprite.UpdateAnchors();
		}		
		Table.Reposition();
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		// Forces a full garbage collection after all buttons are built.
		System.GC.Collect();
	}
}
