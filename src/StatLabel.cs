using UnityEngine;
public class StatLabel : MonoBehaviour 
{
	public string LocKey;
	public string StatsName;
	public UILabel Label;

	//We just update the text when Window is enabled

	private void OnEnable()
	{
		// Pads the value to six digits, for example 42 shows as "000042".
		Label.text = string.Format("{0}: {1}", Localization.Get(LocKey), SaveSystem.Stats.Get(StatsName, Melmetra.GearJackBH.StatsType.Global).ToString("#000000"));
	}
}
