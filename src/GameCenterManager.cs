/*
 * Wraps Unity's Social API for Game Center sign-in, achievement and leaderboard UI, and score and
 * progress reporting. A single shared instance keeps a cache of achievements by id. The cache is
 * refilled after authentication, after each successful progress report and after a reset.
 * Reporting and UI calls check authentication first and only log in debug builds when the user is
 * not signed in.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterManager {

	#region Singleton
	/// <summary>
	/// Created when the class is first used; Initialize must still be called to start
	/// authentication.
	/// </summary>
	static GameCenterManager instance = new GameCenterManager ();
	public static GameCenterManager Instance { get { return instance; } }
	#endregion

	/// <summary>
	/// Filled only by ProcessLoadedAchievements, from the LoadAchievements callback.
	/// </summary>
	private Dictionary<string, IAchievement> achievements = new Dictionary<string, IAchievement>();

	public void Initialize()
	{
		if (!IsUserAuthenticated ())
			Social.localUser.Authenticate(ProcessAuthentication);
	}

	public bool IsUserAuthenticated(){
		if (Social.localUser.authenticated)
			return true;
		if (Debug.isDebugBuild)
			Debug.Log ("User not Authenticated");
		return false;
	}

	public void ShowAchievementUI(){
		if (IsUserAuthenticated ())
						Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboardUI()
	{
		if (IsUserAuthenticated ())
						Social.ShowLeaderboardUI ();
	}

	public void ReportAchievementProgress(string achievementID, float progressCompleted)
	{
		if (Social.localUser.authenticated) 
		{
			// Achievements the cache marks complete are not reported again. Until the cache loads,
			// every id counts as incomplete, so reports go through.
			if(!IsAchievementComplete(achievementID)){
				Social.ReportProgress(achievementID, progressCompleted, result => {
					if (result) {
						// Reloads after success so the completed flags in the cache reflect the
						// new progress.
						LoadAchievements ();
						if (Debug.isDebugBuild)
							Debug.Log ("Successfully reported progress");
					} else {
						if(Debug.isDebugBuild)
							Debug.Log("Failed to report progress");
					}

				});
			}
            
		} else {
			if (Debug.isDebugBuild)
				Debug.Log("ERROR: GameCenter user not authenticated");
		}
	}

	public void ReportScore(string board, long score)
	{
		if (Social.localUser.authenticated) {

			Social.ReportScore(score, board, result => {
				
				if (result){
					if ( Debug.isDebugBuild )
						Debug.Log ("Score Reported with Success!");
				}
				else
					if ( Debug.isDebugBuild )
						Debug.Log ("Error, Score was not reported!");			
				
			});
			
		} else {
			if ( Debug.isDebugBuild )
				Debug.Log ("ERROR: GameCenter user not authenticated");
		}
	}

	public void ResetAchievements()
	{
		GameCenterPlatform.ResetAllAchievements(ResetAchievementsHandler);
	}

	public void ShowGameCenterDefaultBanner(bool val)
	{
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(val);
	}

	void LoadAchievements()
	{
		Social.LoadAchievements (ProcessLoadedAchievements);
	}

	void ProcessAuthentication(bool success)
	{
		if (success)
		{
			if(Debug.isDebugBuild)
				Debug.Log("Authenticated, checking achievements");

			LoadAchievements();
		}
		else if(Debug.isDebugBuild)
		{
			Debug.Log("Failed to authenticate");
		}
	}

	/// <summary>
	/// Replaces the whole cache with the loaded set. An empty result leaves the cache empty, and
	/// every id then reads as incomplete.
	/// </summary>
	void ProcessLoadedAchievements(IAchievement[] achievements)
	{
		if (this.achievements.Count != 0) {
			this.achievements.Clear ();
		}

		if (achievements.Length == 0)
		{
			if(Debug.isDebugBuild)
				Debug.Log("Error: no achievements found");
		}
		else
		{
			if(Debug.isDebugBuild)
				Debug.Log("Got " + achievements.Length + " achievements");
			
			foreach (IAchievement achievement in achievements)
				this.achievements[achievement.id] = achievement;
		}
	}

	/// <summary>
	/// Unknown ids read as incomplete.
	/// </summary>
	public bool IsAchievementComplete(string achievementID){
		if (achievements.ContainsKey (achievementID))
						return achievements [achievementID].completed;
		return false;
	}

	public IAchievement GetAchievement(string achievementID){
		if (achievements.ContainsKey (achievementID))
						return achievements [achievementID];
		return null;
	}

	/// <summary>
	/// On success the cache is cleared and then reloaded from the service; on failure the cache is
	/// left as it was.
	/// </summary>
	void ResetAchievementsHandler(bool status){
		if (status) {
			if(achievements.Count > 0)
				achievements.Clear();
				
				LoadAchievements();
				if(Debug.isDebugBuild)
					Debug.Log("Achievements successfully resetted!");
		}
		else
			if(Debug.isDebugBuild)
				Debug.Log("Achievements reset failure!");
	}
}
