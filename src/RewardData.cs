/*
 * ScriptableObject asset holding the list of Reward entries edited in the inspector.
 */
using System.Collections.Generic;

using UnityEngine;

public class RewardData : ScriptableObject {

    public List<Reward> Rewards;

}
