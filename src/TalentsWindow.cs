/*
 * Lists talents and shows the selected one's detail with an upgrade purchase. PopulateGrid builds
 * one TalentButton per database talent, and their Selected event fills the detail column and
 * remembers the talent and button. OnTalentBuy debits gears, takes the next-level talent from the
 * database, records it in the save, updates the texts, saves, raises TalentBuy and refreshes the
 * button. Descriptions are localized templates whose {value} placeholder takes the next level's
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Melmetra.GearJackBH;

public class TalentsWindow : MonoBehaviour 
{
	public static Action TalentBuy;
	
	public GameObject TalentBtn;
	public UITable Table;
	public UISprite Sprite;
	public UILabel Title, Description, Cost;
	public UISprite BuyButton, Coin;
	
	private TalentButton currentButton;
	
	private Talent currentTalent;
	
	public GameObject SelectedColumn, BaseColumn;
	
	#region Init
	public void Start()
	{
		TalentButton.Selected += OnTalentButtonSelected;
	}
	
	public void OnDestroy()
	{
		TalentButton.Selected -= OnTalentButtonSelected;
	}
	
	public void OnEnable()
	{
		BaseColumn.SetActive(true);
		SelectedColumn.SetActive(false);
		
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	} 
	#endregion

	#region Events
	public void OnTalentButtonSelected(Talent t, TalentButton b)
	{
		BaseColumn.SetActive(false);
		SelectedColumn.SetActive(true);
		
		Sprite.spriteName = t.Icon;
		// Sizes the icon at 80% of its atlas sprite; a 100×60 sprite becomes 80×48.
		Sprite.width = (int)(Sprite.GetAtlasSprite().width * 0.8f);
		Sprite.height = (int)(Sprite.GetAtlasSprite().height * 0.8f);
		
		Title.text = Localization.Get(t.Id + "_name");
		Description.text = ParseDescriptionText(t.Id, t.GetNextValue());
		
		if(!t.IsMax)
		{
			Cost.text = t.Cost.ToString();
			
			Coin.enabled = true;
			BuyButton.GetComponent<UIButton>().isEnabled = enabled;
		}
		else
		{
			Cost.text = "MAX";
			
			Coin.enabled = false;
			BuyButton.GetComponent<UIButton>().isEnabled = false;
		}
		
		currentTalent = t;
		currentButton = b;
	}
	#endregion
	
	#region Get/Set
	public void OnTalentBuy()
	{
		if(!currentTalent.IsMax)
		{
			if(Unibiller.GetCurrencyBalance("gears") >= currentTalent.Cost)
			{
				// The cost is taken before the refresh, because the refreshed talent carries the
				// next level's cost and the stat must record what was paid.
				var spent = currentTalent.Cost;
				GameManager.Audio.PlaySE(SoundEffect.Money, 1.0f);
				Unibiller.DebitBalance("gears", currentTalent.Cost);
	
				// The returned talent replaces currentTalent, so the cost, description and max
				// check below reflect the new level.
				currentTalent = GameManager.DB.RefreshTalent( currentTalent.Id , currentTalent.CurrentLevel + 1);
					
				// The first purchase adds the talent at level 1; later ones raise its stored level
				// by one.
				if(!SaveSystem.Talents.OwnTalent(currentTalent.Id))
				{
					SaveSystem.Talents.AddTalent(currentTalent.Id, 1);
				}
				else
				{
					SaveSystem.Talents.ImproveTalent(currentTalent.Id, 1);
				}
				
				Cost.text = currentTalent.Cost.ToString();
				Description.text = ParseDescriptionText(currentTalent.Id, currentTalent.GetNextValue());
					
				if(currentTalent.IsMax)
				{
					Cost.text = "MAX";
					
					Coin.enabled = false;
					BuyButton.GetComponent<UIButton>().isEnabled = false;
				}
				
				SaveSystem.Stats.Add("gears_spent", spent, Melmetra.GearJackBH.StatsType.Global);
				SaveSystem.SaveGame();
				
				if(TalentBuy != null)
				{
					TalentBuy();
				}
					
				currentButton.Refresh();
			}
			else
			{
				GameManager.Audio.PlaySE(SoundEffect.Error, 0.5f);
			}
		}
	}
	#endregion

	#region Grid and String parsing
	public void PopulateGrid ()
	{
		Dictionary<string, Talent> talents = GameManager.DB.Talents;

		int i = 0;
			
		foreach (KeyValuePair<string, Talent> pair in talents) {
			GameObject go = NGUITools.AddChild (Table.gameObject, TalentBtn);
			// Zero-padded index names keep alphabetical order the same as creation order.
			go.name = i.ToString ("000#");

			TalentButton tBut = go.GetComponent<TalentButton> ();
			tBut.Load (pair.Value);

			UISprite sp = go.GetComponent<UISprite> ();

			Transform p = sp.transform.parent.parent;
	
			// Anchors each row to the grandparent with insets of 50 and -49, so rows stretch
			// across the list width.
			sp.leftAnchor.target = p;
			sp.rightAnchor.target = p;
			sp.leftAnchor.absolute = 50;
			sp.rightAnchor.absolute = -49;
			sp.UpdateAnchors ();

			i++;
		}

		Table.Reposition ();
		Table.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();

		GC.Collect();
	}
	
	public string ParseDescriptionText(string id, string from)
	{
		return Localization.Get(id + "_desc").Replace("{value}", from);
	}

#endregion
}
