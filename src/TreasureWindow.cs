/*
 * Runs the treasure chest screen, where keys are spent to open a chest for a random reward. Awake
 * speeds up the open and close clips and fills two shuffle bags. Golden keys are used first and
 * draw from the gold rewards. OnClick alternates between OpenChest and CloseChest, ignoring taps
 * while the opposite clip plays. Opening applies the reward to gears, stars, keys or score and
 * saves; closing returns to the score panel once no keys remain. Cash turns ordinary keys into 25
 * gears each.
 */
using System.Collections;
using UnityEngine;
using Melmetra.GearJackBH;

public class TreasureWindow : MonoBehaviour 
{
	public RewardData Rewards, GoldRewards;
	public Animation Chest;
	public GameObject TouchToOpen;
	
	public GameObject Treasure;
	public TweenScale TreasureTween;
	public UILabel TreasureQuantity;
	public UISprite TreasureIcon;
	
	public GameObject ChestLight;
	public UISprite KeySprite;
	public UILabel Keys;
	public GameObject UseButton, CashButton;
	
	private GameInventory inventory;
	
	private bool open = false;
	
	private Reward reward;
	private int value;

	private ShuffleBag RewardsBag = new ShuffleBag();
	private ShuffleBag GoldRewardsBag = new ShuffleBag();

	#region Init
	private void Awake()
	{
		Chest["Open"].speed *= 1.5f;
		Chest["Close"].speed *= 1.5f;
		for(int i = 0; i < Rewards.Rewards.Count; ++i)
		{
			RewardsBag.Add(Rewards.Rewards[i]);
		}

		for(int i = 0; i < GoldRewards.Rewards.Count; ++i)
		{
			GoldRewardsBag.Add(GoldRewards.Rewards[i]);
		}


		inventory = SaveSystem.Inventory;
	}
	
	private void UpdateKeys()
	{
		// Golden keys take priority, and Cash stays hidden while any are held because cashing only
		// counts ordinary keys.
		if(inventory.GetItem("g_keys") > 0)
		{
			CashButton.SetActive(false);
			// The x in the format is literal, so 3 keys show as x3.
			Keys.text = inventory.GetItem("g_keys").ToString("x##");
			KeySprite.spriteName = "Icon-Golden-Key";
		}
		else if(inventory.GetItem("keys") > 0)
		{
			CashButton.SetActive(true);
			Keys.text = inventory.GetItem("keys").ToString("x##");
			KeySprite.spriteName = "Key";
		}
	}
	
	private void OnEnable()
	{
		TouchToOpen.SetActive(true);
		Treasure.SetActive(false);
		
		UpdateKeys();
		UseButton.SetActive(true);
	}
	#endregion
	
	#region Events
	
	public void OnClick()
	{
		if(!open && (inventory.GetItem("keys") > 0 || inventory.GetItem("g_keys") > 0) && !Chest.IsPlaying("Close"))
		{
			StartCoroutine(OpenChest());
		}
		else if(open && !Chest.IsPlaying("Open"))
		{
			StartCoroutine(CloseChest());
		}
	}
		
	private IEnumerator OpenChest()
	{
		open = true;
		
		if(inventory.GetItem("g_keys") > 0)
		{
			inventory.RemoveItem("g_keys", 1);
			reward = GoldRewards.Rewards[GoldRewardsBag.Get(1f)];
		}
		else
		{
			inventory.RemoveItem("keys", 1);
			reward = Rewards.Rewards[RewardsBag.Get(1f)];
		}

		TreasureIcon.spriteName = reward.Icon;
		TreasureIcon.width = (int)(TreasureIcon.GetAtlasSprite().width * 0.6f);
		TreasureIcon.height = (int)(TreasureIcon.GetAtlasSprite().height * 0.6f);
		
		// The int Range excludes its maximum, hence the +1; min 10 and max 20 yield 10 to 20
		// inclusive.
		value = Random.Range(reward.MinValue, reward.MaxValue + 1);
		TreasureQuantity.text = value.ToString("x###");
		TreasureTween.PlayForward();
		TouchToOpen.SetActive(false);
		
		switch(reward.Action)
		{
		case ActionType.ChangeGears:
			GameManager.Score.Gears += value;
			break;
		case ActionType.ChangeStars:
			Unibiller.CreditBalance("stars", value);
			break;
		case ActionType.ChangeKeys:
			inventory.AddItem("keys", value);
			break;
		case ActionType.ChangeScore:
			GameManager.Score.Score += value;
			break;
		}
		
		SaveSystem.SaveGame();
		
		// After the key is spent, no keys at all hides both buttons, and ordinary keys left show
		// both.
		if(inventory.GetItem("g_keys") == 0 && inventory.GetItem("keys") == 0)
		{
			UseButton.SetActive(false);
			CashButton.SetActive(false);
		}
		else if(inventory.GetItem("keys") > 0)
		{
			UseButton.SetActive(true);
			CashButton.SetActive(true);
		}
		GameManager.Audio.PlaySE(SoundEffect.ChestOpen, 1.0f);
		Chest.CrossFade("Open");
		// The treasure appears halfway through the open clip.
		yield return new WaitForSeconds(Chest["Open"].length/2.0f);
		
		Treasure.SetActive(true);
		UpdateKeys();
		
		// A gear reward under 25 plays the fail sound; 25 is also what Cash pays per key.
		if(reward.Action == ActionType.ChangeGears && value < 25)
		{
			GameManager.Audio.PlaySE(SoundEffect.Fail, 1.0f);
		}
		else
		{
			GameManager.Audio.PlaySE(SoundEffect.Reward, 1.0f);
		}
	}
	
	private IEnumerator CloseChest()
	{
		TreasureTween.PlayReverse();
		GameManager.Audio.PlaySE(SoundEffect.Money, 1.0f);
		Chest.CrossFade("Close");
		open = false;
		yield return new WaitForSeconds(Chest["Close"].length/2.0f);
		Treasure.SetActive(false);
		
		
		GameManager.Audio.PlaySE(SoundEffect.ChestClose, 1.0f);
		
		// With no keys left the window hands back to the score panel; otherwise it invites another
		// opening.
		if(inventory.GetItem("g_keys") == 0 && inventory.GetItem("keys") == 0)
		{
			GameManager.GUI.HideTreasurePanel();
			GameManager.GUI.ShowScorePanel();
		}
		else
		{
			TouchToOpen.SetActive(true);
		}
	}
	
	public void Cash()
	{
		// Four ordinary keys give 100 gears; golden keys are left untouched.
		GameManager.Score.Gears += inventory.GetItem("keys")*25;
		inventory.SetItem("keys", 0);
		GameManager.Audio.PlaySE(SoundEffect.Money, 1.0f);
		
		UseButton.SetActive(false);
		CashButton.SetActive(false);
		
		if(open)
		{
			StartCoroutine(CloseChest());
		}
		else
		{
			GameManager.GUI.HideTreasurePanel();
			GameManager.GUI.ShowScorePanel();
		}
	}
	#endregion
}
