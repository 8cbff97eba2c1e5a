/*
 * Serializable reward entry with a value range, icon, rarity, action and effect prefab; GetRarity
 * returns the Rarity field.
 */
using UnityEngine;

[System.Serializable]
public class Reward : IShuffable
{
    public string Name = "New Item";

    public int MinValue = 1;
    public int MaxValue = 1;

    public string Icon;

    public ItemRarity Rarity;
    public ItemRarity GetRarity()
    {
        return this.Rarity;
    }

    public ActionType Action;
    public GameObject Effect;    
}
