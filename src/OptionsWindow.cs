/*
 * Binds the options toggles to the stored settings. OnEnable copies each setting into its toggle,
 * each setter writes its toggle back to the settings, and OnDisable saves the game so changes
 * persist when the window closes.
 */
using UnityEngine;

public class OptionsWindow : MonoBehaviour 
{
	public UIToggle Audio, Music, Notifications, Vibrations, VideoRecording;
	
	#region Window
	void OnEnable()
	{
		VideoRecording.value = SaveSystem.Settings.VideoRecording;
		Audio.value = SaveSystem.Settings.AudioEnabled;
		Music.value = SaveSystem.Settings.MusicEnabled;
		Notifications.value = SaveSystem.Settings.SendNotifications;
		Vibrations.value = SaveSystem.Settings.UseVibrations;
	}
	
	void OnDisable()
	{
		SaveSystem.SaveGame();
	}
	#endregion
	
	#region Setters
	public void OnSetAudio()
	{
		SaveSystem.Settings.AudioEnabled = Audio.value;
		// Audio and music also take effect at once, muting when the toggle is off.
		GameManager.Audio.MuteAudio(!Audio.value);
	}
	
	public void OnSetMusic()
	{
		SaveSystem.Settings.MusicEnabled = Music.value;
		GameManager.Audio.MuteMusic(!Music.value);
	}
	
	public void OnSetVideoRecording()
	{
		SaveSystem.Settings.VideoRecording = VideoRecording.value;
	}
	
	public void OnSetVibrations()
	{
		SaveSystem.Settings.UseVibrations = Vibrations.value;
	}
	
	public void OnSetNotifications()
	{
		SaveSystem.Settings.SendNotifications = Notifications.value;
	}
	#endregion

	#region Button Events
	public void OSTButton()
	{
		Application.OpenURL("http://composer.example/album/gear-jack-ost");
	}
	#endregion
}
