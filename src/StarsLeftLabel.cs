/*
 * Each time it is enabled, shows the stored global adsCount stat out of 3, for example (2/3).
 */
using UnityEngine;

public class StarsLeftLabel : MonoBehaviour 
{
	public UILabel label;
	
	public void Start()
	{
		label = GetComponent<UILabel>();
	}
	
	public void OnEnable()
	{
		label.text = string.Format("({0}/3)", SaveSystem.Stats.Get("adsCount", Melmetra.GearJackBH.StatsType.Global).ToString());
	}
}
