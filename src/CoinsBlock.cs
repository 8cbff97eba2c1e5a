/*
 * Collects a group of items as the player passes. On the first trigger entry it starts polling
 * Check every CheckTime seconds. Check hides each still-visible item within CollectingDistance of
 * the player and plays a pickup sound. Leaving the trigger stops polling, and because triggered
 * stays set, a later entry does not restart it.
 */
using UnityEngine;

public class CoinsBlock : MonoBehaviour 
{		
	public bool Automatic = true;
	public Transform[] Items;
	public float Speed = 10;
	public float CollectingDistance = 1.5f;
	public float CheckTime = 0.05f;

	/// <summary>
	/// Squared once in Start so Check can compare it with sqrMagnitude. For example, 1.5 gives
	/// 2.25.
	/// </summary>
	private float sqrCollectingDistance;
	private bool triggered = false;

	void Start()
	{
		sqrCollectingDistance = CollectingDistance * CollectingDistance;
		
		// Automatic mode replaces any inspector-set Items with the direct children, in child
		// order.
		if(Automatic)
		{
			Transform tr = transform;
			Items = new Transform[tr.childCount];
			
			for(int i = 0; i < tr.childCount; i++)
			{
				Items[i] = tr.GetChild(i);
			}
		}
	}	
	
	/// <summary>
	/// Hides items within reach; already hidden items are skipped, so each plays the sound once.
	/// </summary>
	void Check()
	{
		for(int i = 0; i < Items.Length; i++)
		{
			if(Items[i].GetComponent<Renderer>().enabled && (Items[i].position - GameManager.Player.CachedTransform.position).sqrMagnitude <= sqrCollectingDistance)
			{
				GameManager.Audio.PlaySE(SoundEffect.Item, 1.0f);
				
				Items[i].GetComponent<Renderer>().enabled = false;
			}
		}		
	}
		
	void OnTriggerEnter()
	{
		if(!triggered)
		{
			triggered = true;
			
			InvokeRepeating("Check", 0, CheckTime);			
		}
	}
	
	void OnTriggerExit()
	{
		CancelInvoke("Check");
	}
}
