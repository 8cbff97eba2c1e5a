/*
 * One entry in the taunt list. Load stores the taunt, sets its title and ticks the check mark if
 * it is equipped. Clicking raises Selected, and on TauntEquip each entry ticks only when its own
 * id matches.
 */
using System;
using UnityEngine;
public class TauntButton : MonoBehaviour 
{
	public static Action<string, Taunt> Selected;
	
	public UILabel Title;
	public UISprite Check;
	
	public UISprite Icon;
	
	private Taunt taunt;
	
	#region Init
	public void Start()
	{
		TauntsWindow.TauntEquip += OnTauntEquip;	
	}
	
	public void OnDestroy()
	{
		TauntsWindow.TauntEquip -= OnTauntEquip;
	}
	
	private void OnTauntEquip(string taunt)
	{
		if(this.taunt.Id == taunt)
		{
			Check.enabled = true;
		}
		else
		{
			Check.enabled = false;
		}
	}
	
	public void Load(Taunt c)
	{
		taunt = c;
		
		if(SaveSystem.Taunts.CurrentEquipped == taunt.Id)
		{
			Check.enabled = true;
		}
		
		Title.text = taunt.Name;
	}

	private void OnClick()
	{
		if(Selected != null)
		{
			Selected(taunt.Id, taunt);
		}
	}
	#endregion
}
