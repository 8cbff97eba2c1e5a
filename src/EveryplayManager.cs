/*
 * Records gameplay video with Everyplay, following game state events. Recording starts when a run
 * begins, pauses and resumes with the game, gets the run's score metadata at game over and stops
 * when the game goes idle. Each step also depends on the saved video recording setting.
 */
using UnityEngine;

public class EveryplayManager : MonoBehaviour {
	
	private bool canRecord;
	public bool CanRecord { get { return canRecord; } }
	
	private void Awake() {
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
		Everyplay.ReadyForRecording += OnReadyForRecording;
		// The object survives scene loads, so its event listener and recording state stay in place
		// across levels.
		DontDestroyOnLoad(gameObject);
	}
	
	private void OnDestroy() {
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
		Everyplay.ReadyForRecording -= OnReadyForRecording;
	}
	
	private void OnGameStateChanged(GameStateChanged Game) {
		bool rec = Everyplay.IsRecording();

		switch (Game.State) {
			case GameState.Started:
				// A new recording starts only when Everyplay has reported it is ready and none is
				// running already.
				if (canRecord && SaveSystem.Settings.VideoRecording && !rec) {
					Everyplay.StartRecording();
				}
				break;
			case GameState.Pause:
				if (SaveSystem.Settings.VideoRecording && rec) {
					Everyplay.PauseRecording();
				}
				break;
			case GameState.Resume:
				if (canRecord && SaveSystem.Settings.VideoRecording) {
					Everyplay.ResumeRecording();
				}
				break;
			case GameState.Over:
				if (SaveSystem.Settings.VideoRecording) {
					SetMetaData();
				}
				break;
			case GameState.Idle:
				if (SaveSystem.Settings.VideoRecording) {
					// A paused recording also counts, so it is stopped instead of left open.
					if (rec || Everyplay.IsPaused()) {
						Everyplay.StopRecording();
					}
				}
				break;
		}
	}

	private void SetMetaData() {
		Everyplay.SetMetadata("score", GameManager.Score.Score);
		Everyplay.SetMetadata("gears", GameManager.Score.Gears);
		// The multiplier starts at 1, so the teleports are one fewer.
		Everyplay.SetMetadata("teleports", GameManager.Score.Multi - 1);
	}

	/// <summary>
	/// Everyplay raises this readiness event; CanRecord reports the last value it gave.
	/// </summary>
	public void OnReadyForRecording(bool enabled) {
		canRecord = enabled;
	}
}
