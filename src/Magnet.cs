/*
 * While IsTrigger is set, moves objects on layer 16 to layer 10 and attaches Attract to them.
 */
using UnityEngine;

public class Magnet : PowerUp {

	protected override void OnTriggerEnter(Collider hit) {
		if (IsTrigger) {
			GameObject go = hit.gameObject;
			if (go.layer == 16) {
				// Changing the layer stops the same object from getting a second Attract on a
				// later contact.
				go.layer = 10;
				go.AddComponent<Attract>();
			}
		}
	}
}
