/*
 * Lists taunts and previews the selected one on the character model. PopulateGrid makes one
 * TauntButton per taunt. Selecting one applies the equipped costume's mesh, turns the model to the
 * taunt's rotation, plays its animation and sets the buttons through RefreshButtons. Buying debits
 * gears, adds the id to the owned taunts and saves. Equipping stores the id as current, saves and
 * raises TauntEquip so list entries update their check marks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class TauntsWindow : MonoBehaviour 
{
	public static Action TauntBuy;
	public static Action<string> TauntEquip;
	
	public GameObject TauntBtn;
	public UITable Table;
	public UILabel Title, Cost;
	public SkinnedMeshRenderer Mesh;
	public Animator MeshAnimator;
	
	public GameObject BuyButton, EquipButton;
	public UISprite Coin;
	
	public GameObject BaseColumn, SelectedColumn;
	
	private Taunt currentTaunt;
	
	#region Init
	public void Start()
	{
		TauntButton.Selected += OnTauntButtonSelected;
	}
	
	public void OnDestroy()
	{
		TauntButton.Selected -= OnTauntButtonSelected;
	}
	
	public void OnEnable()
	{
		NGUITools.SetActive(BaseColumn, true);
		NGUITools.SetActive(SelectedColumn, false);
		
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	#region Events
	public void OnTauntButtonSelected(string id, Taunt c)
	{
		// The preview uses the equipped armor's costume mesh; if no costume matches, the mesh
		// stays as it was.
		Costume temp = GameManager.DB.CostumeData.Costumes.Find(x => x.Id == SaveSystem.Armors.CurrentEquipped );
		if(temp != null)
		{
			Mesh.sharedMesh = temp.MainMesh;
		}
		
		MeshAnimator.transform.parent.localEulerAngles = c.Rotation;
		NGUITools.SetActive(SelectedColumn, true);
		NGUITools.SetActive(BaseColumn, false);
		currentTaunt = c;
		
		RefreshButtons();
		
		Title.text = c.Name;
		MeshAnimator.Play(c.Trigger);
	}
	#endregion
	#endregion
	
	
	#region Buy/Equip
	public void OnBuy()
	{
		if(Unibiller.GetCurrencyBalance("gears") >= currentTaunt.Cost) 
		{
			GameManager.Audio.PlaySE(SoundEffect.Money, 0.8f);
			Unibiller.DebitBalance("gears", currentTaunt.Cost);
			
			SaveSystem.Stats.Add("gears_spent", currentTaunt.Cost, Melmetra.GearJackBH.StatsType.Global);
			// Buy is visible only while the id is not owned, which keeps Dictionary.Add from
			// meeting a duplicate key.
			SaveSystem.Taunts.Owned.Add(currentTaunt.Id, 1);
			
			SaveSystem.SaveGame();
			
			RefreshButtons();
			
			if(TauntBuy != null)
			{
				TauntBuy();
			}
		}
		else
		{
			GameManager.Audio.PlaySE(SoundEffect.Error, 0.5f);
		}
	}

	/// <summary>
	/// Not owned shows Buy with the cost; owned but not equipped shows Equip; owned and equipped
	/// hides both.
	/// </summary>
	public void RefreshButtons()
	{
		if(SaveSystem.Taunts.Owned.ContainsKey(currentTaunt.Id))
		{
			if(SaveSystem.Taunts.CurrentEquipped != currentTaunt.Id)
			{
				NGUITools.SetActive(BuyButton, false);
				NGUITools.SetActive(EquipButton, true);
			}
			else
			{
				NGUITools.SetActive(BuyButton, false);
				NGUITools.SetActive(EquipButton, false);
			}
		}
		else
		{
			NGUITools.SetActive(EquipButton, false);
			NGUITools.SetActive(BuyButton, true);
			
			Cost.text = currentTaunt.Cost.ToString();
		}
	}
	
	public void OnEquip()
	{		
		MeshAnimator.SetTrigger("Equip");
		GameManager.Audio.PlaySE(SoundEffect.Clothes, 0.5f);
		
		SaveSystem.Taunts.CurrentEquipped = currentTaunt.Id;
		RefreshButtons();
		
		SaveSystem.SaveGame();
		
		if(TauntEquip != null)
		{
			TauntEquip(currentTaunt.Id);
		}
	}
	#endregion

	public void PopulateGrid ()
	{
		List<Taunt> list = GameManager.DB.TauntData.Taunts;
		for(int i = 0; i < list.Count; ++i)
		{
			GameObject go = NGUITools.AddChild(Table.gameObject, TauntBtn);
			go.name = i.ToString("000#");
			
			TauntButton cBut = go.GetComponent<TauntButton>();
			cBut.Load(list[i]);
			
			UISprite sp = go.GetComponent<UISprite>();
			
			Transform p = sp.transform.parent.parent;
			
			sp.leftAnchor.target = p;
			sp.rightAnchor.target = p;
			// Insets of 35 and -34 from the grandparent stretch each row across the list width.
			sp.leftAnchor.absolute = 35;
			sp.rightAnchor.absolute = -34;
			sp.UpdateAnchors();
		}
		Table.Reposition();
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		GC.Collect();
	}
}
