/*
 * Runs the player through a CharacterController, using a velocity whose horizontal part is rebuilt
 * from the facing direction while grounded and whose vertical part falls under gravity. A state
 * machine, starting in the run state, handles each mode. SetSpeed rounds and caps every speed
 * change and updates the run animation tier. Trap events go to Die, which can turn a death into a
 * teleport through a talent roll or the shield. Otherwise Die spawns a death effect, clears
 * power-ups, enters the death state and raises a death event. Game-state and respawn events handle
 * resets, teleports and placement.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Prefabs
    public GameObject DeathNormal;
    public GameObject DeathSwamp;
    public GameObject DeathWater;
    public GameObject DeathWaterJapan;
    public GameObject DeathSand;
    public GameObject DeathLava;
    public GameObject DeathAcid;
    public GameObject Teleport;
    public GameObject Warning;

    public GameObject JumpEffect;

    public Magnet Magnet;
    public PowerUp Shield;
    public PowerUp GearDoubler;
    public PowerUp MeterDoubler;

    SuitController suitController;

    // Cached variables
    Animator cachedAnimator;
    CharacterController controller;
    GameObject cachedGameObject;
    Transform cachedTransform;

    public ParticleSystem SmokeEffect;
    public ParticleSystem Steps;

    public Animation BallAnimation;

    // Jump Timer
    int jumpTimer = 0;

    // Speed Stuff
    public readonly float MAX_RUN_SPEED = 18f;

    /// <summary>
    /// Minimum rounded speeds for run stances 1, 2 and 3 in SetRunningAnimation.
    /// </summary>
    public readonly float RUN_ONE_THREESOLD = 14f;
    public readonly float RUN_TWO_THREESOLD = 16f;
    public readonly float RUN_THREE_THREESOLD = 18f;

    [Range(1, 20)]
    [SerializeField]
    float speed = 10f;
    /// <summary>
    /// Inspector speed captured in Awake; Initialize restores both speed and RunningSpeed to it.
    /// </summary>
    public float BaseSpeed { get; private set; }
    public float Speed { get { return this.speed; } }

    [SerializeField]
    float sneakSpeedMulti = 0.166f;
    /// <summary>
    /// For example, a speed of 12 gives a sneak speed of about 1.99.
    /// </summary>
    public float SneakSpeed { get { return this.Speed * this.sneakSpeedMulti; } }

    [Range(1f, 35f)]
    [SerializeField]
    float jumpSpeed = 8f;

    [Range(0.0f, 350)]
    [SerializeField]
    float gravity = 20f;

    [SerializeField]
    [Range(100.0f, 250)]
    float grindGravity = 200f;

    [SerializeField]
    [Range(30.0f, 250)]
    float rollGravity = 150f;

    public float Gravity { get { return this.gravity; } set { this.gravity = value; } }
    public float GrindGravity { get { return this.grindGravity; } }
    public float RollGravity { get { return this.rollGravity; } }

    /// <summary>
    /// Starts at the base speed and grows by 2 per PowerUp while below the maximum; movement here
    /// uses speed, not this value.
    /// </summary>
    public float RunningSpeed { get; private set; }
    /// <summary>
    /// Holds the speed from before the most recent SetSpeed call.
    /// </summary>
    public float PreviousSpeed { get; private set; }

    public bool JustLanded { get; set; }
    public bool Rolling { get; set; }
    public bool Jumping { get; set; }
    public bool Sneaking { get; set; }
    public bool InsideSneakZone { get; set; }
    public bool Trick { get; set; }

    public bool Immortal { get; set; }
    public bool Alive { get; set; }

    /// <summary>
    /// Points along +x at first; Update replaces it whenever the controller is grounded.
    /// </summary>
    Vector3 moveDirection = new Vector3(1, 0, 0);

    public SuitController SuitController { get { return this.suitController; } }
    public CharacterController CachedController { get { return this.controller; } }
    public GameObject CachedGameObject { get { return this.cachedGameObject; } }
    public Transform CachedTransform { get { return this.cachedTransform; } }

    // State Machine
    SKStateMachine<PlayerController> machine;
    public SKStateMachine<PlayerController> Machine
    {
        get
        {
            return this.machine;
        }
    }

    public Animator Animator
    {
        get
        {
            return this.cachedAnimator;
        }
        set
        {
            this.cachedAnimator = value;
        }
    }

    void Awake()
    {
        this.cachedGameObject = this.gameObject;
        this.cachedTransform = this.transform;
        this.cachedAnimator = GetComponentInChildren<Animator>();
        this.suitController = GetComponent<SuitController>();
        this.controller = GetComponent<CharacterController>();

        this.BaseSpeed = speed;
        this.RunningSpeed = this.speed;
        // The run state is entered at creation, and every state gets this controller as its
        // context.
        this.machine = new SKStateMachine<PlayerController>(this, new JKRunState());

        this.Alive = true;
        this.Immortal = false;

        // Respawned is subscribed here and the other two events in Start; all three are removed in
        // OnDestroy.
        Events.instance.AddListener<Respawned>(this.OnRespawn);

        // The player survives scene loads, so its listeners stay registered across levels.
        DontDestroyOnLoad(this.cachedGameObject);
    }

    void Start()
    {
        // Event Registers
        Events.instance.AddListener<TrapTriggered> (this.OnTrapTriggered);
        Events.instance.AddListener<GameStateChanged>(this.OnGameStateChanged);
    }

    void OnDestroy()
    {
        // Event Unregister
        Events.instance.RemoveListener<TrapTriggered> (this.OnTrapTriggered);
        Events.instance.RemoveListener<GameStateChanged>(this.OnGameStateChanged);
        Events.instance.RemoveListener<Respawned>(this.OnRespawn);
    }

    /// <summary>
    /// Resets all mode flags and the speed for a new run. It is called by name through Invoke on
    /// the Started state, so renaming it breaks that call.
    /// </summary>
    public void Initialize()
    {
        this.Alive = true;
        this.Immortal = false;
        this.Trick = false;
        this.Sneaking = false;
        this.Rolling = false;
        this.Jumping = false;
        this.JustLanded = false;
        this.InsideSneakZone = false;
        this.RunningSpeed = this.BaseSpeed;
        this.SetSpeed(this.BaseSpeed, true);
    }

    void Update()
    {
        if (this.controller.isGrounded)
        {
            // Replaces the whole vector while grounded, which clears any built-up fall speed; in
            // the air the last horizontal velocity carries on.
            this.moveDirection = this.cachedTransform.right * this.speed;
        }

        if (!GameManager.Input.Jumping)
            this.jumpTimer += 1;

        // States update after the grounded reset and before gravity, so a Jump called from a state
        // adds to a fresh vertical velocity.
        this.machine.update(Time.deltaTime);

        // During a trick this method applies neither gravity nor movement.
        if (!this.Trick)
        {
            this.moveDirection.y -= this.gravity * Time.deltaTime;
            this.controller.Move(this.moveDirection * Time.deltaTime);
        }
    }

    public bool CanJump()
    {
        return this.jumpTimer > 1;
    }

    public void Jump(float multi = 1)
    {
        this.jumpTimer = 0;
        // The multiplier scales the impulse: with jumpSpeed 8 and multi 1.5, vertical velocity
        // gains 12.
        this.moveDirection.y += this.jumpSpeed * multi;
    }
    
    /// <summary>
    /// An active power-up is only refreshed; an inactive one is activated first and then refreshed.
    /// The shield, gear and meter methods below work the same way.
    /// </summary>
    public void EnableMagnet()
    {
        if (this.Magnet.IsEnabled)
        {
            this.Magnet.Refresh();
        }
        else
        {
            this.Magnet.gameObject.SetActive(true);
            this.Magnet.Refresh();
        }
    }

    public void EnableShield()
    {
        if (this.Shield.IsEnabled)
        {
            this.Shield.Refresh();
        }
        else
        {
            this.Shield.gameObject.SetActive(true);
            this.Shield.Refresh();
        }
    }

    public void EnableGearDoubler()
    {
        if (this.GearDoubler.IsEnabled)
        {
            this.GearDoubler.Refresh();
        }
        else
        {
            this.GearDoubler.gameObject.SetActive(true);
            this.GearDoubler.Refresh();
        }
    }

    public void EnableMeterDoubler()
    {
        if (this.MeterDoubler.IsEnabled)
        {
            this.MeterDoubler.Refresh();
        }
        else
        {
            this.MeterDoubler.gameObject.SetActive(true);
            this.MeterDoubler.Refresh();

        }
    }

    public void DisableAllPowerUps()
    {
        if (this.Magnet.IsEnabled)
        {
            this.Magnet.Disable();
        }
        if (this.Shield.IsEnabled)
        {
            this.Shield.Disable();
        }
        if (this.GearDoubler.IsEnabled)
        {
            this.GearDoubler.Disable();
        }
        if (this.MeterDoubler.IsEnabled)
        {
            this.MeterDoubler.Disable();
        }
    }

    public void Stop()
    {
        // Clears all velocity, though the next grounded Update rebuilds the horizontal part from
        // speed.
        this.moveDirection = Vector3.zero;
    }

    public void ReduceGravity(float multi = 0.5f)
    {
        // Scales vertical velocity in either direction; the default halves it.
        this.moveDirection.y *= multi;
    }

    public void PlaceTo(Vector3 newPosition)
    {
        this.cachedTransform.position = newPosition;
    }

    public void ShowWarning(bool state = true)
    {
        this.Warning.SetActive(state);
    }

    public bool CanTeleport(float levelLength)
    {
        // True in the last tenth of the level, for example past x = 180 when the level is 200
        // long, and only while alive and not in a trick.
        return this.CachedTransform.position.x > levelLength - (levelLength * 0.1f) && this.Alive && !this.Trick;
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

    public void PowerUp()
    {
        // Adds 2 to speed, capped by SetSpeed, so 17 becomes 18 and 18 stays 18.
        SetSpeed(speed + 2, true);

        if (RunningSpeed < MAX_RUN_SPEED)
            RunningSpeed += 2;
    }

    public void SetSpeed(float newSpeed, bool round = true)
    {
        PreviousSpeed = speed;

        if (round)
            speed = Mathf.Round(newSpeed);
        else
            speed = newSpeed;

        if (speed > MAX_RUN_SPEED)
            speed = MAX_RUN_SPEED;

        SetRunningAnimation();
    }

    public void SetRunningAnimation()
    {
        // Rounded 18 or more gives stance 3, 16 to 17 stance 2, and 14 to 15 stance 1, with faster
        // ball-roll playback at each higher stance.
        double roundedSpeed = Math.Round(speed);

        if (roundedSpeed >= RUN_THREE_THREESOLD)
        {
            cachedAnimator.SetFloat("Run Stance", 3);
            this.BallAnimation["Rolling"].speed = 1.5f;

        } else if (roundedSpeed >= RUN_TWO_THREESOLD)
        {
            cachedAnimator.SetFloat("Run Stance", 2);
            this.BallAnimation["Rolling"].speed = 1.35f;

        } else if (roundedSpeed >= RUN_ONE_THREESOLD)
        {
            this.BallAnimation["Rolling"].speed = 1.25f;
            cachedAnimator.SetFloat("Run Stance", 1);
        }
        else
        {
            this.BallAnimation["Rolling"].speed = 1.1f;
            cachedAnimator.SetFloat("Run Stance", 0);
        }
    }
    
	public void Die (TrapTriggered Trap) {

		if(this.Immortal) return;

		if(!this.Alive) return;

        // Forced deaths skip both rescues. The second-chance roll is tried before the shield, so a
        // successful roll leaves the shield intact.
        if (!GameManager.Instance.IsForcedDeath)
        {
            if (SaveSystem.Talents.OwnTalent("t_second_chance"))
            {
                // The roll is 0 to 99 against the talent value: a value of 25 saves the player 25
                // times in 100.
                int random = UnityEngine.Random.Range(0, 100);

                if (random < GameManager.DB.Talents["t_second_chance"].Value)
                {
                    GameManager.Instance.Teleport();
                    return;
                }
            }

            if (this.Shield.IsEnabled)
            {
                this.Shield.Disable();
                GameManager.Instance.Teleport();
                return;
            }
        }

        // Counted only after both rescues have failed or been skipped.
        SaveSystem.Stats.Add("deaths", 1, Melmetra.GearJackBH.StatsType.Special);

        // Water and sand effects go through the Spawner, while swamp, lava and acid are
        // instantiated directly. The default case ignores the trap offset and uses a fixed offset
        // up and toward the camera side.
        switch (Trap.Death)
        {
            case DeathType.Water:

                // Ice and non-Japan zones share the same water effect; only Japan uses its own
                // variant.
                if (GameManager.CurrentLevel.Type == ZoneType.Ice)
                    Spawner.Spawn(this.DeathWater, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
                else if (GameManager.CurrentLevel.Type == ZoneType.Japan)
                    Spawner.Spawn(this.DeathWaterJapan, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
                else
                    Spawner.Spawn(this.DeathWater, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
               
                break;
            case DeathType.Sand:
                Spawner.Spawn(this.DeathSand, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
                break;
            case DeathType.Swamp:
                Instantiate(this.DeathSwamp, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
                break;
            case DeathType.Lava:
                Instantiate(this.DeathLava, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
                break;
            case DeathType.Acid:
                Instantiate(this.DeathAcid, this.cachedTransform.position + Trap.Offset, Quaternion.identity);
                break;
            default:
                Instantiate(this.DeathNormal, this.cachedTransform.position + new Vector3(0, 2, -3), Quaternion.identity);
                break;
        }

        DisableAllPowerUps();

        if (CachedTransform.parent != null)
        {
            // Detaching stops the player from following the parent's transform after death.
            CachedTransform.parent = null;
        }

        // The death state is entered before the event is raised, so listeners run with the machine
        // already in that state.
        this.machine.changeState<JKDeathState>();
        Events.instance.Raise(new PlayerDeath(Trap));
    }

    void OnGameStateChanged(GameStateChanged game)
    {
        switch(game.State)
        {
            case GameState.Started:
                // Initialize runs 0.1 seconds after the Started state.
                this.Invoke("Initialize", 0.1f);
                break;
            case GameState.Teleporting:
                this.OnTeleport();
                break;
            case GameState.Saved:
                this.Alive = true;
                this.Sneaking = false;
                break;
        }
    }

    /// <summary>
    /// Clears vertical velocity, enters the teleporting state and spawns the effect one unit up and
    /// five units back.
    /// </summary>
    public void OnTeleport()
    {
        this.moveDirection.y = 0;
        this.machine.changeState<JKTeleportingState>();
        Spawner.Spawn(Teleport, this.cachedTransform.position + new Vector3(0, 1, -5), Quaternion.identity);
    }

    public void OnTeleported()
    {
        this.Show();
        // Plays the teleport animation, resets rotation and applies a PowerUp speed step for the
        // new stretch.
        this.Animator.Play("Teleport");
        this.cachedTransform.rotation = Quaternion.identity;
        this.PowerUp();
    }

    /// <summary>
    /// Always places the player at the respawn point, clears Immortal and returns to the run state.
    /// After a teleport it shows the player 0.5 seconds later through OnTeleported; otherwise it
    /// shows the player at once.
    /// </summary>
    public void OnRespawn(Respawned respawn)
    {
        this.PlaceTo(respawn.Position);

        if(GameManager.Instance.CurrentState == GameState.Teleported)
        {
            Spawner.Spawn(Teleport, this.cachedTransform.position + Vector3.up, Quaternion.identity);
            this.Invoke("OnTeleported", 0.5f);
        } else
        {
            this.Show();
        }

        this.Immortal = false;
        this.Machine.changeState<JKRunState>();
    }

    void OnTrapTriggered(TrapTriggered Trap)
    {
        this.Die(Trap);
    }
}
