/*
 * Drives the second-chance window shown after death. The player can spend stars or watch an ad to
 * revive before a countdown ends the run. Each revive doubles a static cost multiplier, up to 12,
 * so later saves in the same run cost more. A talent can cut the star price by one. The ad choice
 * is offered only while the multiplier is still 1. When time runs out the game moves to the game
 * over state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;

public class WindowSaveMe : MonoBehaviour {

	public UILabel SecondsLabel;
	public UILabel DiamondCounterLabel;
	public UILabel DiamondsCost;
	public GameObject VideoButton;
	public UISprite Button;
	public float TimeOutSeconds = 4.0f;
	public static int CostMultiplier 	= 1;						// da 1 a 12
	private Melmetra.GearJackBH.GameData savedData;

	private int ownedStars   				= 0;
	private int effectiveCost				= 1;
	private float countDown;

	void OnEnable() {
		// The cost is reset only while the multiplier is still 1, so prices raised earlier in the
		// run carry over into later windows.
		if (GameManager.Score.Multi == 1) {
			Reset();
		}

		RefreshOwnedStars();
		// The ad choice is open only for the first save, before the cost has risen.
		if (UnityADSManager.CanShow() && CostMultiplier == 1) {
			VideoButton.GetComponent<UISprite>().alpha = 1.0f;
			VideoButton.GetComponent<Collider>().enabled = true;
		} else {
			VideoButton.GetComponent<UISprite>().alpha = 0.3f;
			VideoButton.GetComponent<Collider>().enabled = false;
		}
	 
		// The countdown restarts from the full time each time the window opens.
		countDown = TimeOutSeconds;
		Button.GetComponent<Collider>().enabled = true;
		StartCoroutine("CountDown");
	}
	
	void OnDisable() {
		StopCoroutine("CountDown");
	}

	/// <summary>
	/// Counts down one whole second per tick; with 4 seconds the label shows 4, 3, 2, 1, 0 and then
	/// the run ends.
	/// </summary>
	IEnumerator CountDown() {
		float counter = countDown;
	
		SecondsLabel.text = counter.ToString();
		while (counter > 0) {
			counter--;
			yield return new WaitForSeconds(1);
			SecondsLabel.text = counter.ToString();
		}
		OnTimeElapsed();
	}
	
	private void OnTimeElapsed() {
		Reset();
		// The save button is disabled so a late click cannot revive after the run has ended.
		Button.GetComponent<Collider>().enabled = false;
		GameManager.GUI.AfterSaveMe();
		GameManager.Instance.ChangeGameState(GameState.Over);
	}

	private void Reset() {
		effectiveCost = 1;
		CostMultiplier = 1;
	}

	private void CalculateCostMultiplier() {
		// Starting from 1 the cost goes 2, 4, 8 and then 12, because 16 is capped. With the talent
		// the star price is one lower, for example 2 becomes 1.
		CostMultiplier *= 2;
		if (CostMultiplier > 12) {
			CostMultiplier = 12;
		}

		effectiveCost = CostMultiplier;
		if (SaveSystem.Talents.OwnTalent("t_cheap_parts")) {
			effectiveCost--;
		}
	}
	
	private void RemoveStar() {	
		// The check and the debit both use effectiveCost, which is one less when the talent is owned.
		if (ownedStars >= effectiveCost) {
			Unibiller.DebitBalance("stars", effectiveCost);
			RefreshOwnedStars();
		}
	}
	
	private void RefreshOwnedStars() {
		ownedStars = (int) Unibiller.GetCurrencyBalance("stars");
		DiamondsCost.text = "x" + effectiveCost.ToString();
		DiamondCounterLabel.text = ownedStars.ToString();
		// The button is only dimmed when stars are short; the click handler still checks the
		// balance.
		Button.alpha = (ownedStars >= effectiveCost) ? 1.0f : 0.3f;
	}
	
	public void OnSaveMeClicked() {
		if (Button.GetComponent<Collider>().enabled) {
			if (ownedStars >= effectiveCost) {
				SaveSystem.Stats.Add("save_me", 1, Melmetra.GearJackBH.StatsType.Service);
				// The collider is switched off first so a second click cannot spend stars twice.
				// RemoveStar runs before the cost is raised, so the current price is charged.
				Button.GetComponent<Collider>().enabled = false;
				RemoveStar();
				CalculateCostMultiplier();
				GameManager.Instance.ChangeGameState(GameState.Saved);
			}
		}
	}

	public void OnWatchVideoClicked() {
		// The countdown stops so the timer cannot end the game while the ad plays (it pauses the game).
		StopCoroutine("CountDown");
		UnityADSManager.Show(string.Empty, OnVideoWatched);
		// A skipped, failed or unfinished video revives nothing, so the countdown runs again.
		if (GameManager.Instance.CurrentState == GameState.Death) {
			StartCoroutine("CountDown");
		}
	}

	private void OnVideoWatched(string reward) {
		// The revive applies only if the player is still dead when the video finishes.
		if (GameManager.Instance.CurrentState == GameState.Death) {
			Analytics.CustomEvent("saveMeVideoWatched", null);
			CalculateCostMultiplier();
			SaveSystem.Stats.Add("save_me", 1, Melmetra.GearJackBH.StatsType.Service);
			GameManager.Instance.ChangeGameState(GameState.Saved);
		}
	}
}
