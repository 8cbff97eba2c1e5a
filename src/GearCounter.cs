/*
 * Shows the gears and stars balances from Unibiller. Events from the taunt, talent, costume, shop
 * and free-star windows trigger a redraw for the object's whole lifetime. Store purchase
 * completion is only heard while enabled; it plays a coin sound and redraws half a second later.
 */
using UnityEngine;

public class GearCounter : MonoBehaviour {
    public UILabel Gears;
    public UILabel Stars;
	
	void Start() {
		TauntsWindow.TauntBuy += Refresh;
		TalentsWindow.TalentBuy += Refresh;		
		CostumesWindow.CostumeBuy += Refresh;
		ShopWindow.Reward += Refresh;
		GratisButton.FreeStar += Refresh;				
	}
	
	void OnEnable() {
        Unibiller.onPurchaseComplete+=OnShopBuy;
		Refresh();
	}

    void OnDisable()
    {
        Unibiller.onPurchaseComplete -= OnShopBuy;
    }
	
	void OnDestroy() {
		TalentsWindow.TalentBuy -= Refresh;
		CostumesWindow.CostumeBuy -= Refresh;
		TauntsWindow.TauntBuy -= Refresh;
		ShopWindow.Reward -= Refresh;
		GratisButton.FreeStar -= Refresh;
	}
	
	void OnShopBuy(PurchasableItem item){
		GameManager.Audio.PlaySE (SoundEffect.Money, 1f);	
		// Invoke finds the method by name, so Refresh must keep its name.
		Invoke("Refresh",0.5f);
	}

	void Refresh() {
        Gears.text = Unibiller.GetCurrencyBalance("gears").ToString();
        Stars.text = Unibiller.GetCurrencyBalance("stars").ToString();
    }
}
