/*
 * One entry in the costume list. Load fills it from a Costume, and clicking it raises the static
 * Selected event, which CostumesWindow handles. It also listens to CostumesWindow.CostumeEquip, so
 * its check mark follows the equipped id, and an empty id clears every check.
 */
using UnityEngine;

public class CostumeButton : MonoBehaviour {
	public UILabel Title;
	public UISprite Check;
	public UISprite Icon;
	public static System.Action<string, Costume> Selected;
	
	Costume costume;
	
	public void Start() {
		CostumesWindow.CostumeEquip += OnCostumeEquip;
	}
	
	public void OnDestroy() {
		CostumesWindow.CostumeEquip -= OnCostumeEquip;
	}
	
	void OnCostumeEquip(string costume) {
		if (this.costume.Id == costume)	Check.enabled = true;
		else Check.enabled = false;
	}
	
	public void Load(Costume c) {		
		costume = c;
		if (Icon != null)
		{
			Icon.spriteName = c.Sprite;		
			// The icon is drawn at 80% of its atlas size, so a 100x60 atlas sprite becomes 80x48,
			// truncated to whole pixels.
			Icon.width = (int)(Icon.GetAtlasSprite().width*0.8f);
			Icon.height = (int)(Icon.GetAtlasSprite().height*0.8f);
		}
		else
		{
			Debug.LogWarning("Missing Costume Icon");
		}
		
		// Load only switches the check on. It relies on the check's prefab state for costumes that
		// are not equipped.
		if (SaveSystem.Armors.CurrentEquipped == costume.Id) Check.enabled = true;
		
		Title.text = costume.Name;
	}
	
	void OnClick() {
		if (Selected != null) Selected(costume.Id, costume);		
	}
}
