/*
 * Deactivates its object on Awake when the active quality level is index 0.
 */
using UnityEngine;

public class DisableOnLowQuality : MonoBehaviour 
{
	public void Awake () 
	{
		if(QualitySettings.GetQualityLevel() == 0)
		{
			gameObject.SetActive(false);
		}
	}
}
