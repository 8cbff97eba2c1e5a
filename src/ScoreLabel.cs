/*
 * Mirrors the score and gear counts into two labels through ScoreManager events, subscribed from
 * Start until OnDestroy. In debug builds, clicking it teleports a living player.
 */
using UnityEngine;
public class ScoreLabel : MonoBehaviour 
{
	public UILabel Score, Gears;
		
	#region Init
	private void Start()
	{
		ScoreManager.ScoreChanged += OnScoreChanged;
		ScoreManager.GearsChanged += OnGearsChanged;
	}
	
	private void OnScoreChanged(int score)
	{
		Score.text = score.ToString();
	}
	
	private void OnGearsChanged(int gears)
	{
		Gears.text = gears.ToString();
	}
	
	void OnDestroy()
	{
		ScoreManager.ScoreChanged -= OnScoreChanged;
		ScoreManager.GearsChanged -= OnGearsChanged;
	}
	#endregion

	void OnClick()
	{
		if(Debug.isDebugBuild)
		{
			if(GameManager.Player.Alive)
			{
				GameManager.Instance.Teleport();
			}
		}
	}	
}
