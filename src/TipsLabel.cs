/*
 * Shows a random localized tip when enabled. The int Range excludes its upper bound, so howMany 3
 * picks tips0 to tips2, or the init_tips keys when initialLoading is set.
 */
using UnityEngine;
public class TipsLabel : MonoBehaviour 
{
	public bool initialLoading = false;
	public int howMany = 3;
	
	private UILabel label;
	
	#region Init
	private void Awake()
	{
		label = GetComponent<UILabel>();
	}
		
	private void OnEnable()
	{
		int i = UnityEngine.Random.Range(0, howMany);
		
		if(initialLoading)
		{
			label.text = Localization.Get("init_tips" + i);
		}
		else
		{
			label.text = Localization.Get("tips" + i);
		}
	}
	#endregion
}
