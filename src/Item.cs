/*
 * Holds the inspector-editable data for one collectable item: its look, collider radius, value,
 * rarity, pickup action, timing and power values, idle animation and pickup effect.
 */
using System;
using UnityEngine;

[Serializable]
public class Item
{
	public string Name 					= "New Item";
	public Sprite Icon;
	public float Scale 					= 1.0f;
	public bool SetColliderScale;
	public float ColliderScale 			= 1.0f;
	public Color Color 					= Color.white;
	public int Value 					= 1;
	public ItemRarity Rarity;
	public ActionType Action;
	public string Misc;
	public float Duration;
	public Vector3 EffectPower 			= Vector3.zero;
	public ItemEffect AddIdleEffect;
	public GameObject TakenEffect;
}
