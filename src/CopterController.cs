/*
 * Moves a flying player with a CharacterController at a fixed horizontal speed. Each frame,
 * holding jump adds to the vertical velocity and releasing it lets gravity pull it down. Trap
 * events raise a player-death event unless the player is immortal or already dead. The Teleporting
 * game state zeroes the vertical velocity and spawns a teleport effect. Listeners are added in
 * Awake and removed in OnDestroy.
 */
using UnityEngine;

public class CopterController : MonoBehaviour {

	CharacterController controller;
    GameObject cachedGameObject;
    Transform cachedTransform;

	[SerializeField]
	[Range(1, 16)]
	float speed = 10F;

	[SerializeField]
	[Range(1, 16)]
	float power = 50F;

	[SerializeField]
	[Range(1, 16)]
	float gravity = 50F;

	public bool Alive = true;

	public GameObject DeathNormal;
	public GameObject Teleport;

	public bool Immortal;

	/// <summary>
	/// Kept between frames so vertical velocity builds up over time; it is in units per second and
	/// is scaled by deltaTime when passed to Move.
	/// </summary>
	Vector3 moveDirection = Vector3.zero;

	void Awake ()
	{
		this.cachedGameObject = gameObject;
		this.cachedTransform = transform;
		controller = GetComponent<CharacterController>();

		// Event Registers
		Events.instance.AddListener<TrapTriggered> (this.OnTrapTriggered);
		Events.instance.AddListener<GameStateChanged>(this.OnGameStateChanged);
	}
	
	void OnDestroy()
	{	
		// Event Unregister
		Events.instance.RemoveListener<TrapTriggered> (this.OnTrapTriggered);
		Events.instance.RemoveListener<GameStateChanged>(this.OnGameStateChanged);
	}

	void Update () 
	{
		if(GameManager.Input.Jumping) {
			moveDirection.y += power * Time.deltaTime;
			moveDirection.x = speed;
		} else {
			moveDirection.y -= gravity * Time.deltaTime;
			moveDirection.x = speed;
		}
		
		// Caps vertical speed at 10 either way; with power 50 at 60 fps each held frame adds about
		// 0.83, so rising from rest reaches the cap in about 12 frames.
		moveDirection.y = Mathf.Clamp(moveDirection.y, -10F, 10F);
        this.controller.Move(moveDirection * Time.deltaTime);
	}

	void OnTrapTriggered(TrapTriggered Trap)
	{
		this.Die(Trap);
	}

	public void Hide()
    {
        this.GetComponent<Collider>().enabled = false;
        cachedGameObject.SetActive(false);
    }

    public void Show()
    {
        cachedGameObject.SetActive(true);
        this.GetComponent<Collider>().enabled = true;
    }

    public void Die (TrapTriggered Trap)
	{
		if(!Immortal && Alive) 
		{
			// The death effect appears one unit above the player.
			Spawner.Spawn(DeathNormal, cachedTransform.position + Vector3.up, Quaternion.identity);
			Events.instance.Raise(new PlayerDeath(Trap));
		}

	}

    void OnGameStateChanged(GameStateChanged game)
    {
        switch (game.State)
        {
            case GameState.Teleporting:
                this.OnTeleport();
                break;
        }
    }

    public void OnTeleport()
    {
        moveDirection.y = 0F;
        Spawner.Spawn(Teleport, cachedTransform.position + new Vector3(0, 1, -5), Quaternion.identity);
    }

}
