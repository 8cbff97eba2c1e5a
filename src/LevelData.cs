/*
 * Asset holding the pool of level pieces that the level generator filters by difficulty and picks
 * from by rarity.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : ScriptableObject {

	public List<LevelElement> LevelElements;

}
