/*
 * On enable, shows the player level and completed missions as a fraction of three. Two completed
 * gives 0.666 and "XP 66%".
 */
using UnityEngine;

public class MissionWindow : MonoBehaviour {
    public UILabel Level;
	public UISlider XpBar;
	public UILabel XpLabel;
	
	void OnEnable() {
		XpBar.value = GameManager.Missions.Completed / 3f;
		XpLabel.text = string.Format("XP {0}%", (int)(XpBar.value*100));
        Level.text = SaveSystem.Player.Level.ToString();
	}

}
