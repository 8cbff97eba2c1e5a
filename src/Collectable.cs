/*
 * Makes a pickup from one entry of an item list, either a fixed index or a random one. Refresh
 * applies the entry's sprite, color, scale, collider radius and idle animation. When the player's
 * collider enters the trigger, an optional effect spawns, the item's action runs and the object is
 * deactivated.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

	public ItemData Collectables;
	public SpriteRenderer _Sprite;
	public int ItemType = 0;
	public bool Randomize = false;

	private Item item;
	private Vector3 scale = Vector3.zero;

	public void Start() {
		if (Randomize) {
			// Random.Range with ints excludes the upper bound, so any valid index from 0 to Count
			// - 1 can be picked.
			ItemType = Random.Range(0, Collectables.Items.Count);
			item = Collectables.Items[ItemType];
		} else {
			// ItemType must be a valid index into the list, or this lookup throws.
			item = Collectables.Items[ItemType];
		}

		Refresh();
	}

	public void OnTriggerEnter(Collider hit) {
		// Only colliders tagged Player collect; anything else passes through.
		if (hit.CompareTag("Player")) {
			
			if (item.TakenEffect != null) {
				Spawner.Spawn(item.TakenEffect, transform.position + Vector3.right, Quaternion.identity);
			}
			
			OnCollect();
			// The object is deactivated, not destroyed, so the same instance can be reused.
			gameObject.SetActive(false);
		}
	}
	
	public void Refresh(bool force = false) {
		// The sprite name comparison skips the appearance setup when it already matches; force
		// makes it run anyway. Only the x scale is compared before scaling all three axes.
		if (_Sprite.sprite.name != item.Icon.name || force) {
			_Sprite.sprite = item.Icon;
			_Sprite.color  = item.Color;

			if (transform.localScale.x != item.Scale) {
				scale.Set(item.Scale, item.Scale, item.Scale);
				transform.localScale = scale;
			}

			if (item.SetColliderScale) {
				SphereCollider collider = GetComponent<SphereCollider>();
				collider.radius = item.ColliderScale;
			}
		}

		// The idle animation part runs on every call, even when the appearance was left alone.
		if (item.AddIdleEffect != ItemEffect.None) {
			Animation anim = _Sprite.GetComponent<Animation>(); 
			if (item.AddIdleEffect == ItemEffect.Rotate) {
				anim.clip = anim.GetClip("Rotate");
			} else if (item.AddIdleEffect == ItemEffect.Scale) {
				anim.clip = anim.GetClip("Bounce");
			}
			anim.Play();
		}
	}
	
	public void OnCollect() {
		if (item.Action == ActionType.ChangeGears) {
			// With the gear doubler on, an item worth 5 adds 10 gears.
			GameManager.Score.AddGears(GameManager.Player.GearDoubler.IsEnabled ? item.Value * 2 : item.Value);
			GameManager.Audio.PlaySE(SoundEffect.Item, 0.18f);
		} else if (item.Action == ActionType.ChangeStars) {
			Unibiller.CreditBalance("stars", item.Value);
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			SaveSystem.Stats.Add("stars", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.ChangeKeys) {
			SaveSystem.Inventory.AddItem("keys", item.Value);
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			SaveSystem.Stats.Add("keys", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.Teleport) {
			GameManager.Instance.Teleport();
			SaveSystem.Stats.Add("rifts", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.Magnet) {
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			GameManager.Player.EnableMagnet();
			SaveSystem.Stats.Add("magnets", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.Shield) {
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			GameManager.Player.EnableShield();
			SaveSystem.Stats.Add("shields", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.GearDoubler) {
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			GameManager.Player.EnableGearDoubler();
			SaveSystem.Stats.Add("gear_doublers", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.MeterDoubler) {
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			GameManager.Player.EnableMeterDoubler();
			SaveSystem.Stats.Add("meter_doublers", item.Value, Melmetra.GearJackBH.StatsType.Gems);
		} else if (item.Action == ActionType.None) { // Tokens
			GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
			SaveSystem.Inventory.Tokens.Add(item.Name, item.Value);
			SaveSystem.Stats.Add(item.Name, item.Value, Melmetra.GearJackBH.StatsType.Tokens);
		}
	}
}
