/*
 * Asset holding a serializable list of missions, used by MissionManager as its achievement set.
 */
using UnityEngine;
using System.Collections.Generic;

using Melmetra.GearJackBH;

[System.Serializable]
public class MissionData : ScriptableObject
{
	public List<Mission> Elements = new List<Mission>();
}
