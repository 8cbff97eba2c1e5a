/*
 * Base class for timed power-ups. Refresh turns a power-up on and sets its end time BaseDuration
 * seconds ahead. A once-per-second Check then disables and hides the object when that time has
 * passed. Improvable power-ups add their talent's value to BaseDuration once, in Awake.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	public float BaseDuration 	= 15.0f;
	public bool Improvable;
	public string Talent;
	public bool IsEnabled { get; private set; }
	public bool IsTrigger = true;

	private GameObject thisGo;
	private float endTime;

	protected virtual void OnEnable() {
		// Check runs at once and then every second, so expiry can be noticed up to a second late.
		InvokeRepeating("Check", 0, 1);
	}

	private void Awake() {
		thisGo = gameObject;

		if (Improvable) {
			BaseDuration += GameManager.DB.Talents[Talent].Value;
		}
	}

	protected virtual void OnTriggerEnter(Collider hit) {

	}

	public virtual void Disable() {
		IsEnabled = false;
		CancelInvoke("Check");
		// Deactivating the object ends it until it is enabled again, which restarts Check.
		thisGo.SetActive(false);
	}

	public virtual void Refresh() {
		IsEnabled 	= true;
		endTime 	= Time.time + BaseDuration;
	}

	protected virtual void Check() {
		if (endTime < Time.time) {
			Disable();
		}
	}
}
