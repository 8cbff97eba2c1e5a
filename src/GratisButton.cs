/*
 * Free-star button backed by rewarded video ads. The saved stat adsCount holds how many rewards
 * remain, and enabling the button refills it to three once the saved next-reward time has passed.
 * Each watched video grants one star, raises FreeStar, then lowers and saves the count. The first
 * video of a fresh batch of three starts the 24-hour wait before the next refill. The button looks
 * enabled and plays its scale tween while the count is above zero, and shows its disabled colours
 * otherwise.
 */
using UnityEngine;
using System;
using Melmetra.GearJackBH;
using UnityEngine.Analytics;

public class GratisButton : MonoBehaviour {
	public UILabel Label;
    public UISprite Star;
	public TweenScale Tween;
	public Color LabelEnabled;
	public Color LabelDisabled;
	public Color StarEnabled;
	public Color StarDisabled;	
	public int rewardCount = 0;

	public static event Action FreeStar;
	
	public void OnEnable() {

        if (SaveSystem.SavedData.Adverts.NextRewardDate <= DateTime.UtcNow)
        {
            SaveSystem.Stats.Set("adsCount", 3, StatsType.Amount);
        }
        
		// The count is read back from the stat, so it is either the refilled three or what
		// remained at the last save.
		rewardCount = SaveSystem.Stats.Get("adsCount", StatsType.Amount);
        CheckButtonStatus();
	}

	public void CheckButtonStatus () {		
	    #region UNITY_ADS
        if (rewardCount > 0) {
            EnableButton();
		} else {			
			DisableButton();		
		}
		
		#endregion	
		return;
	}
		
	/// <summary>
	/// The reward string from the ad callback is not used. One star is always granted.
	/// </summary>
	public void OnVideoWatched(string reward){
        if (rewardCount > 0) {
		
			DisableButton();			
			Analytics.CustomEvent("adsVideoWatched", null);
			
			// Only the first reward of a batch sets the next refill time. A video watched at noon
			// UTC allows a refill from noon UTC the next day.
			if (rewardCount == 3)
            {
                SaveSystem.SavedData.Adverts.NextRewardDate = DateTime.UtcNow.AddHours(24.0); 
            }
            
			Unibiller.CreditBalance ("stars",1);
			GameManager.GUI.Notification.Show(Localization.Get("newrewardstar"), NotificationType.Shop );
			if (FreeStar != null) FreeStar();
					
			rewardCount--;
			SaveSystem.Stats.Set("adsCount", rewardCount, StatsType.Amount);			
			CheckButtonStatus();
            SaveSystem.SaveGame();
		}
	}
		
	/// <summary>
	/// A new ad is only requested when none is already showing.
	/// </summary>
	public void WatchVideo() {		
		if(UnityADSManager.Showing() == false){
			UnityADSManager.Show("", OnVideoWatched);
		}		
	}
	
	/// <summary>
	/// Clicking does not play the ad itself. GameManager.GUI handles the request when rewards
	/// remain.
	/// </summary>
	public void OnClick() {
        if (rewardCount > 0) {
			
			GameManager.GUI.OnGratisButtonClicked();
            
		}
        else
        {
            GameManager.Audio.PlaySE(SoundEffect.Error);
        }
	}
	
	void EnableButton() {
		Label.color=LabelEnabled;
        Star.color = StarEnabled;
        Tween.PlayForward();
	}
	
	void DisableButton() {
		Label.color=LabelDisabled;
        Star.color = StarDisabled;
        // Disabling the tween leaves the scale where it stopped instead of playing it back.
        Tween.enabled = false;
	}
}
