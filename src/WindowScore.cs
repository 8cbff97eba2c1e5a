/*
 * Shows the run's results when the score window opens. It finalises the score, picks the
 * new-record or normal banner, checks achievements and saves. A shared flag lets only the first
 * button press go through, so home, restart and shop cannot start more than once.
 */
using UnityEngine;

public class WindowScore : MonoBehaviour {

	public UILabel Score;
	public UILabel Gears;
	public UILabel Multi;

	public UISprite Result;

	private bool inputEnabled = true;

	void OnEnable() {
		inputEnabled = true;
		// OnGameOver runs before the labels are filled, so FinalScore and IsNewRecord are read
		// after it has run.
		GameManager.Score.OnGameOver();
	
		if (GameManager.Score.IsNewRecord) {
			Result.spriteName = "New-Record";
		} else {
			Result.spriteName = "Your-Result";
		}

		Score.text = GameManager.Score.FinalScore.ToString();
		Gears.text = GameManager.Score.Gears.ToString();
		// In this format x is a literal character, so a multiplier of 3 shows as x3.
		Multi.text = GameManager.Score.Multi.ToString("x##");

		GameManager.Missions.CheckAchievements();
		SaveSystem.SaveGame();
	}

	public void OnHomeButton() {
		if (inputEnabled) {
			inputEnabled = false;
			GameManager.GUI.HideScorePanel();
			// Home and restart make the same call and differ only in the last argument.
			GameManager.Instance.RestartGame(false, 0.5f, false);
		}
	}
	
	public void OnRestartButton() {
		if (inputEnabled) {
			inputEnabled = false;
			GameManager.GUI.HideScorePanel();
			GameManager.Instance.RestartGame(false, 0.5f, true);
		}
	}
	
	public void OnShopButton() {
		if (inputEnabled) {
			inputEnabled = false;
			GameManager.GUI.OnShopButtonClicked();
		}
	}

	public void OnReplayButtonClick() {
		// The sharing dialog opens only when video recording is turned on in settings.
		if (SaveSystem.Settings.VideoRecording) {
			Everyplay.ShowSharingModal();
		}
	}
}
