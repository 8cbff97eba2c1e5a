/*
 * On Awake, shows AndroidSprite on the referenced sprite and places the sprite at local position
 * (0, 15, 0).
 */
using UnityEngine;

public class AdaptIcon : MonoBehaviour 
{
	public string iPhoneSprite; 
	public string AndroidSprite;
	public UISprite Sprite;
	// Use this for initialization
	public void Awake () 
	{
		Sprite.spriteName = AndroidSprite;
		Sprite.transform.localPosition = new Vector3(0, 15, 0);
	}
}
