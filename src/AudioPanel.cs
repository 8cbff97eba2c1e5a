/*
 * Keeps the music and sound toggle sprites in step with the saved settings, at full opacity when
 * on and 0.4 when off. Each toggle flips its setting, mutes or unmutes the audio manager, redraws
 * and saves at once.
 */
using Melmetra.GearJackBH;
using UnityEngine;

public class AudioPanel : MonoBehaviour {

	public UISprite Music;
	public UISprite Audio;
	
	public void OnEnable() {
		Music.alpha = SaveSystem.Settings.MusicEnabled ? 1f : 0.4f;
		Audio.alpha = SaveSystem.Settings.AudioEnabled ? 1f : 0.4f;		
	}
	
	public void OnMuteMusic() {
		bool enable = !SaveSystem.Settings.MusicEnabled;
		SaveSystem.Settings.MusicEnabled = enable;
		// MuteMusic and MuteAudio take a mute flag, so they get the inverse of the new enabled
		// value.
		GameManager.Audio.MuteMusic(!enable);
		Music.alpha = enable ? 1f : 0.4f;
		SaveSystem.SaveGame();
	}
	
	public void OnMuteAudio() {
		bool enable = !SaveSystem.Settings.AudioEnabled;
		SaveSystem.Settings.AudioEnabled = enable;
		GameManager.Audio.MuteAudio(!enable);
		Audio.alpha = enable ? 1f : 0.4f;
		SaveSystem.SaveGame();
		
	}
	
}
