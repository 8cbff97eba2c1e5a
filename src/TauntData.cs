/*
 * Keeps purchasable taunts in one asset list; each entry carries display data, a trigger string
 * and a price, with rotation defaulting to (0, 45, 0).
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TauntData : ScriptableObject
{
	public List<Taunt> Taunts = new List<Taunt>();
}

[System.Serializable]
public class Taunt
{
	public string      	Id;
	public string 		Name;
	public string 		Sprite;
	public Vector3 		Rotation = new Vector3(0, 45, 0);
	public string 		Trigger;
	public CurrencyType Currency;
	public int 			Cost;
}
