/*
 * Builds a level at start by laying Length pieces end to end along x from StartingPosition. Only
 * pieces whose difficulty is at or below the game's current difficulty are picked, chosen by
 * rarity. The last slot always uses LastBlock. The static LevelLength is reset in Start and sums
 * the chosen pieces' sizes.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour {

	public LevelData Data;
	public GameObject LastBlock;
	public bool AllowRepeat;
	[Range(1,  100)]
	public int Length				= 13;
	public Vector3 StartingPosition = Vector3.zero;
	public static int LevelLength	= 0;

	private Transform cachedTransform;
	private int previousElementId;
	private LevelElement selectedElement;
	private Vector3 nextElementPosition = Vector3.zero;
	private GameObject tempBlock			;

	private void Start () {
		LevelLength = 0;
		cachedTransform = transform;
		nextElementPosition = StartingPosition;
		
		Draw();
	}
	
	public void Draw() {
		int currentDifficulty = (int) GameManager.Instance.GameDifficulty;
		List<LevelElement> elements = Data.LevelElements.FindAll( x => (int) x.Difficulty <= currentDifficulty);

		for (int i = 0; i < Length; i++) {

			// Select new element
			int index = Utility.ChooseElementByRarity(elements);

			// Only one reroll is tried, so the same piece can still come up twice in a row.
			if (!AllowRepeat) { // Avoid repeat Elements in a row
				if (index == previousElementId) {
					index = Utility.ChooseElementByRarity(elements);
				}
			}

			selectedElement  = elements[index];
			previousElementId = index;
			LevelLength += selectedElement.Size;
			
			// Instantiate selected prefab
			if (i == Length - 1) {
				tempBlock = Instantiate(LastBlock, nextElementPosition, Quaternion.identity) as GameObject;
			} else {
				tempBlock = Instantiate(selectedElement.Prefab, nextElementPosition, Quaternion.identity) as GameObject;
			}

			// Setup Position and Container
			if (Debug.isDebugBuild)
				tempBlock.transform.parent = cachedTransform;
			
			nextElementPosition.x += selectedElement.Size;
		}

		if (Debug.isDebugBuild)
			Debug.Log("Level Generated, the length of the level is " + LevelLength + " meters");
	}
	
}
