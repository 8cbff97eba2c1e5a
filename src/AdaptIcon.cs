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
		Vector3 position = new Vector3(0, 15, 0);
		Sprite.transform.localPosition = position;
	}
}
