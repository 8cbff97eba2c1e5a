/*
 * Radio-style selection among buttons that share an Index, with a static dictionary mapping each
 * Index to its selected button. Clicking a different button resets the previous one (white, width
 * tweened back down by Scale.x), then tints the new one light azure and tweens it wider. Disabling
 * the selected button restores its width at once and clears its group. Buttons with StartSelected
 * select themselves when enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectButton : MonoBehaviour {

	public UISprite Sprite;
	public bool StartSelected;
    public int Index;
	public Vector2 Scale = new Vector2(30, 0);
	
	/// <summary>
	/// Static, so selections persist across every instance and scene until a button resets or
	/// disables.
	/// </summary>
	static Dictionary<int, UISelectButton> Current = new Dictionary<int, UISelectButton>();
	
	void Awake() {
		if (Sprite == null) Sprite = GetComponent<UISprite>();
	}
	
	void OnEnable() {
		if (StartSelected) OnClick();
	}
	
	void OnClick() {
		if (this.enabled) {
	        if (!Current.ContainsKey(Index)) {
	       		Current[Index] = this;           
                Current[Index].Select();
            }
	        else if (Current[Index] != this) {
	        	Current[Index].Reset();
                Current[Index] = this;
	        	Current[Index].Select();
	        }
		}
	}
	
	public void Select() {
        Sprite.color = Utility.LightAzureColor;
        // A 200-pixel button with Scale.x of 30 grows to 230 over 0.1 seconds, and Reset takes the
        // same 30 off again.
        TweenWidth.Begin(Sprite, 0.1f, Sprite.width + (int)Scale.x );
	}
	
	public void Reset() {		
		Current[Index].Sprite.color = Color.white;
        TweenWidth.Begin(Sprite, 0.1f, Sprite.width - (int)Scale.x );
        Current.Remove(Index);
	}
	
	public void OnDisable() {
		if (Current.ContainsKey(Index) && Current[Index] == this) {
            Current[Index].Sprite.color = Color.white;
            Current[Index].Sprite.width -= (int)Scale.x;
	        Current.Remove(Index);
	    }	
	}
}
