/*
 * Restyles the leaderboard and achievement buttons once, at Start, for the configured Android
 * store. Google Play and Amazon each get their own icon sprites, pixel sizes and leaderboard
 * caption. Any other store leaves the sprites and labels as set in the inspector.
 */
using UnityEngine;

public class AchievementsButtons : MonoBehaviour {

	public UISprite Leaderboards;
	public UISprite Achievements;

	public UILabel LeaderboardsLabel;
	public UILabel AchievementssLabel;

	public void Start()
    {
        if (GameManager.Instance.AndroidStore == AndroidStore.GooglePlay)
        {
            Leaderboards.spriteName = "Icon-google-play";
            Leaderboards.width = 80;
            Leaderboards.height = 80;
        
            LeaderboardsLabel.text = "G. PLAY";

            Achievements.spriteName = "gp_achievement";
            Achievements.width = 80;
            Achievements.height = 80;
        }
        else if (GameManager.Instance.AndroidStore == AndroidStore.Amazon)
        {

            Leaderboards.spriteName = "Icon-game-circle";
            Leaderboards.width = 70;
            Leaderboards.height = 70;

            LeaderboardsLabel.text = "G. CIRCLE";

            Achievements.spriteName = "Icon-Trophy";
            Achievements.width = 65;
            Achievements.height = 77;

        }

	}
}
