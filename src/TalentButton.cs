/*
 * One entry in the talent list. Load stores a talent, shows its localized name, sizes its icon to
 * 80% of the atlas sprite and sets the slider to its progress. Clicking raises the static Selected
 * event with the talent and this button, and Refresh recomputes progress after an upgrade.
 */
using System;
using UnityEngine;
using Melmetra.GearJackBH;


public class TalentButton : MonoBehaviour 
{
	public static Action<Talent, TalentButton> Selected;
	
	public UILabel TalentName;
	public UISprite IconSprite;
	
	public UISlider Slider;
	
	private Talent talent;
	
	#region Init
	public void Load(Talent t)
	{
		talent = t;
		
		TalentName.text = Localization.Get(talent.Id + "_name");
		if (talent.Icon != string.Empty && IconSprite != null) {
			IconSprite.spriteName = talent.Icon;
			IconSprite.width = (int)(IconSprite.GetAtlasSprite().width * 0.8f);
			IconSprite.height = (int)(IconSprite.GetAtlasSprite().height * 0.8f);
		} 
		else {
			Debug.LogWarning ("Talent Icon is Missing, or there is an issue with the sprite!");
		}
		
		Refresh();
	}
	
	public void OnClick()
	{
		if(Selected != null)
		{
			Selected(talent, this);
		}
	}
	
	public void Refresh()
	{
		// The float cast avoids integer division; level 2 of 5 gives 0.4.
		Slider.value = (float)talent.CurrentLevel/talent.Levels;
	}
	#endregion
}
