/*
 * Starts Unity Ads and keeps it across scenes. Static helpers report whether an ad is ready or
 * showing and play an ad. The caller's callback receives the reward key only when the viewer
 * finishes the video. OnVideoCompleted turns a reward key into currency and a notification.
 */
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine;

public class UnityADSManager : MonoBehaviour {

	public static string GameID				= "YOUR_DEFAULT_UNITY_ADS_GAME_ID";
	private static Dictionary<string, int> cp;
	
	/// <summary>
	/// Initialize Unity ADS
	/// </summary>
	private void Awake () {
		Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
		// The game ID is set again here, so the ID used is the one set right before Initialize.
		GameID = "YOUR_UNITY_ADS_GAME_ID";
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(GameID, false);
		} else {
				Debug.Log("Platform not supported");
		}

		// Kept across scene loads so ads are set up only once.
		DontDestroyOnLoad(gameObject);
	}
	
	
	private void OnDestroy() {
		
		
	}
	
	/// <summary>
	/// Video Completed
	/// </summary>
	private void OnVideoCompleted(string reward) {
		// Only these two keys grant currency; any other key grants nothing, but the sound and save
		// below still run.
		switch(reward) {
			case "gg1": 
				Unibiller.CreditBalance("gears", 100);
				GameManager.GUI.Notification.Show(Localization.Get("newrewardgears"), NotificationType.Shop);
				break;
			case "ps1": 
				Unibiller.CreditBalance("stars", 1);
				GameManager.GUI.Notification.Show(Localization.Get("newrewardstar"), NotificationType.Shop);
				break;
		}
		
		if (SaveSystem.Settings.AudioEnabled) {
			GameManager.Audio.PlaySE(SoundEffect.Money);
		}
		
		// Saving right after the credit keeps the reward if the game closes.
		SaveSystem.SaveGame();
	}
	
	/// <summary>
	/// Ready for Video ADS
	/// </summary>
	public static bool CanShow() {
		 return Advertisement.isReady();
	}
	
	public static bool Showing() {
		return Advertisement.isShowing;
	}

	/// <summary>
	/// Nothing plays and no callback runs when no ad is ready. Skipped or failed videos also give
	/// no callback, so the caller is only ever told about finished views.
	/// </summary>
	public static void Show(string reward = "gg1", System.Action<string> Callback = null) {
		if (Advertisement.isReady()) {
			Advertisement.Show(null, new ShowOptions { 
				pause = true, 
				resultCallback = result => {
					if (result == ShowResult.Finished) {
						if (Callback != null)
							Callback(reward);
					}
				}});
		}
	}
}
