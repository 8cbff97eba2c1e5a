/*
 * Each time it is enabled, shows one saved active mission, chosen by index, optionally with a
 * squash sound. Completed missions show the short text and a green check; open ones show the long
 * text with progress. Both static formatters fill the localized "<id>_desc" string from the
 * mission's first condition only, using colour tags closed by [-].
 */
using UnityEngine;

public class MissionButton : MonoBehaviour {
    public int index;
    public UILabel Text;
    public UISprite Check;
	public bool PlaySound;
	
	Melmetra.GearJackBH.Mission mission;
	
	void OnEnable() {
		if (PlaySound) GameManager.Audio.PlaySE(SoundEffect.Squash, 1f);
		
		// index must be a valid position in the saved active mission list.
		mission = SaveSystem.Missions.Active[index];		
		Text.text = mission.IsCompleted ? ParseMissionText(mission, true, "[99ff00]") : ParseMissionTextLong(mission, "[99ff00]");
		Check.color = mission.IsCompleted ? Color.green : Color.white;
	}
	
	public static string ParseMissionTextLong(Melmetra.GearJackBH.Mission mission, string color = "[99ff00]"){
		int playerProgress = SaveSystem.Stats.Get(mission.Conditions[0].StatsName, mission.Conditions[0].StatsType);
		
		string data = Localization.Get(string.Format ("{0}_desc", mission.Id));
		data = data.Replace("{value}", string.Format("{0}{1}[-]", color, mission.Conditions[0].Value));
		
		// For the text "Collect {value} gears", a value of 50 and progress of 12, the result is
		// "Collect [99ff00]50[-] gears ([99ff00]12[-]/50)".
		data = string.Format("{0} ({1}{3}[-]/{2})",data,color, mission.Conditions[0].Value,playerProgress);
		return data;
	}
	
	public static string ParseMissionText(Melmetra.GearJackBH.Mission mission, bool showValue = true, string color = "[99ff00]") {
		string data =Localization.Get(string.Format ("{0}_desc", mission.Id));
		
		// With showValue false the {value} placeholder is removed instead of filled.
		data = data.Replace("{value}", showValue ? string.Format("({0}{1}[-])", color, mission.Conditions[0].Value) : string.Empty);
		return data;
	}
}
