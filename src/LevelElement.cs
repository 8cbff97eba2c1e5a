/*
 * Serializable entry for one level piece: its prefab, rarity, the lowest difficulty it appears at,
 * and its length along x.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelElement
{
	public GameObject Prefab;
	public ItemRarity Rarity 		= ItemRarity.Common;
	public GameDifficulty Difficulty = GameDifficulty.Easy;
	public int Size					= 40;
}
