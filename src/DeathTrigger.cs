/*
 * Reports a trap hit when the player touches it by raising a TrapTriggered event with the death
 * type, reset time and offset. A non-solid trap becomes a trigger and may spawn a death prefab,
 * while a solid one reacts to physical collisions instead.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
	public DeathType Death;
	public GameObject DeathPrefab;
	public Transform SpawnPoint;
	
	public bool IsSolid = false;
	public Vector3 Offset = Vector3.zero;
	public float ResetTime = 2.0f;
	
	void Start()
	{
		if(!IsSolid)
		{
			GetComponent<Collider>().isTrigger = true;
		}
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(!IsSolid && hit.CompareTag("Player"))
		{
			if(DeathPrefab != null)
			{
				// Spawns at SpawnPoint plus Offset when a spawn point is set, otherwise at the
				// player's position plus Offset.
				Spawner.Spawn(DeathPrefab, (SpawnPoint != null) ? (SpawnPoint.position + Offset) : (hit.transform.position + Offset), Quaternion.identity);
			}
			
			Events.instance.Raise(new TrapTriggered(Death, ResetTime, Offset));
		}
	}
	
	/// <summary>
	/// When IsSolid is false the collider is a trigger, so this collision callback doesn't fire for
	/// it.
	/// </summary>
	void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.CompareTag("Player"))
		{
			Events.instance.Raise(new TrapTriggered(Death, ResetTime, Offset));
		}
	}
}
