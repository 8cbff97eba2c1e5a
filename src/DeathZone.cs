/*
 * Kills the player unless they roll through the zone. While the player is inside, Check polls
 * every 0.05 s and raises a trap event with a 2-second reset as soon as the player is not rolling.
 * An exit counts a tunnel stat.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class DeathZone : MonoBehaviour 
{
	public DeathType Death;
	public ButtonType CheckButton = ButtonType.Roll;
	
	private bool stillInside = false;
	
	void OnTriggerEnter(Collider hit)
	{
		if(!stillInside && hit.CompareTag("Player"))
		{
			stillInside = true;
			InvokeRepeating("Check", 0, 0.05f);
		}
	}
	
	void OnTriggerExit(Collider hit)
	{
		if(hit.CompareTag("Player") && stillInside)
		{
			stillInside = false;
			SaveSystem.Stats.Add("tunnels", 1, StatsType.Pickup);
			CancelInvoke("Check");
		}
	}
	
	void Check()
	{
		// Only the Roll setting can fire, so any other CheckButton value makes Check do nothing.
		// Immortal players are spared.
		if(!GameManager.Input.Rolling && CheckButton == ButtonType.Roll && !GameManager.Player.Immortal && stillInside)
		{
			SaveSystem.Stats.Add("tunnel_deaths", 1, StatsType.Pickup);
			Events.instance.Raise(new TrapTriggered(Death, 2.0f, Vector3.zero));
			// Stops polling after one death so the event is raised once per entry.
			CancelInvoke("Check");
		}
	}
}
