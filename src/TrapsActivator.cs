/*
 * On Awake, activates the trap group that matches the current level's zone type (jungle, desert,
 * ice or Japan). Only one type can match, so if the group for that zone is unset, no group is
 * activated.
 */
using UnityEngine;

public class TrapsActivator : MonoBehaviour 
{
	public GameObject Ice;
	public GameObject Desert;
	public GameObject Jungle;
	public GameObject Japan;
	
	void Awake () 
	{
		if(GameManager.CurrentLevel.Type == ZoneType.Jungle && Jungle != null)
		{
			Jungle.SetActive(true);
		}
		else if(GameManager.CurrentLevel.Type == ZoneType.Desert && Desert != null)
		{
			Desert.SetActive(true);
		}
		else if(GameManager.CurrentLevel.Type == ZoneType.Ice && Ice != null)
		{
			Ice.SetActive(true);
		}
		else if(GameManager.CurrentLevel.Type == ZoneType.Japan && Japan != null)
		{
			Japan.SetActive(true);
		}
	}
}
