/*
 * Moves its object each frame toward a point half a unit above the player, covering a share of the
 * remaining gap that grows as speed rises by 14 per second.
 */
using UnityEngine;

public class Attract : MonoBehaviour {

	private Transform cTransform;
	private Rigidbody body;
	private Vector3 offset = new Vector3(0, 0.5f, 0);
	private float speed = 4.0f;

	void Start () {
		cTransform = transform;
		// A kinematic body keeps physics from moving the object while it can still raise trigger
		// contacts.
		body = gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
	}

	void Update () {
		Vector3 direction 	= GameManager.Player.CachedTransform.position + offset - cTransform.position;
		speed 				+= 14.0f * Time.deltaTime;
		cTransform.position += direction * speed * Time.deltaTime;
	}
}
