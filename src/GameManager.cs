/*
 * Central controller that owns the game state machine and broadcasts each change as a
 * GameStateChanged event. Other managers react to the event, and this class also reacts to it for
 * player setup, teleport polling, level loading and difficulty. On Awake it caches sibling
 * managers in static fields exposed through static properties. It also listens for PlayerDeath to
 * enter Death. Level flow runs from Started, through repeated Teleporting and Teleported cycles
 * that load random zones, to Death, then Over and a reload of scene 1.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmetra.GearJackBH;

public sealed class GameManager : MonoBehaviour {

    [HideInInspector]
    public static Level CurrentLevel = null;
    public List<Level> Levels;
    public GameObject PlayerPrefab;
    public AndroidStore AndroidStore;

    private GameState _currentState;
    private GameState _previousState;

    /// <summary>
    /// Static service references, filled from child components in Awake.
    /// </summary>
    private static GameManager _gameManager;
    private static PlayerController _player;
    private static Database _database;
    private static ScoreManager _scoreManager;
    private static AudioManager _audioManager;
    private static InputManager _inputManager;
    private static MissionManager _missionManager;
    private static GUIManager _guiManager;
    private static SocialManager _socialManager;
    private static GameDifficulty _gameDifficulty = GameDifficulty.Easy;

    /// <summary>
    /// Set by RestartGame with autoStart; consumed by OnLevelWasLoaded to enter Started after the
    /// reload.
    /// </summary>
    private bool fastStart = false;

    [HideInInspector]
    public bool IsForcedDeath = false;

    #region Properties

    public static Database DB
    {
        get { return _database; }
    }

    public static InputManager Input
    {
        get { return _inputManager;}
    }

    public static AudioManager Audio
    {
        get { return _audioManager; }
    }

    public static ScoreManager Score
    {
        get { return _scoreManager; }
    }

    public static GUIManager GUI
    {
        get { return _guiManager; }
    }

    public static MissionManager Missions
    {
        get { return _missionManager; }
    }

    public static PlayerController Player
    {
        get { return _player; }
    }

    public static SocialManager Social
    {
        get { return _socialManager; }
    }

    public static GameManager Instance {
        get { return _gameManager; }
    }

    public GameState CurrentState
    {
        get { return _currentState; }
        private set
        {
            _currentState = value;
        }
    }

    public GameState PreviousState
    {
        get { return _previousState; }
        private set
        {
            _previousState = value;
        }
    }

    public GameDifficulty GameDifficulty
    {
        get { return _gameDifficulty; }
        set
        {
            _gameDifficulty = value;
        }
    }
    #endregion

    #region Mono Implementation

	// Use this for initialization
	void Awake () 
    {
        _gameManager = this;
        _database = GetComponentInChildren<Database>();
        _inputManager = GetComponentInChildren<InputManager>();
        _scoreManager = GetComponentInChildren<ScoreManager>();
        _audioManager = GetComponentInChildren<AudioManager>();
        _guiManager = GetComponentInChildren<GUIManager>();
        _missionManager = GetComponentInChildren<MissionManager>();
        _socialManager = GetComponentInChildren<SocialManager>();

		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
        Events.instance.AddListener<PlayerDeath>(OnPlayerDeath);

	    // Levels[0] is the level used at boot and after Over. OnLevelWasLoaded enters Idle when it
	    // is marked as a start level.
	    CurrentLevel = Levels[0];
	}
	
    void OnDestroy()
    {
        Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
        Events.instance.RemoveListener<PlayerDeath>(OnPlayerDeath);
        _player = null;
		_gameManager = null;
        _audioManager = null;
        _inputManager = null;
        _guiManager = null;
        _scoreManager = null;
        _missionManager = null;
    }

    #endregion 

    #region Private Methods

    public void ChangeGameState(GameState state)
    {
        // Requests for the current state are ignored and raise no event. PreviousState is updated
        // before raising, so listeners can read both states.
        if (state != CurrentState)
        {
            if(Debug.isDebugBuild)
        	  Debug.Log("Changing Game State To: " + state.ToString());

            PreviousState = CurrentState;
            CurrentState = state;

			Events.instance.Raise(new GameStateChanged(state));
        }
    }

    void CheckTeleport()
    {
        // Polled once a second while a run is active; it is skipped during Pause.
        if (Player.CanTeleport(LevelGenerator.LevelLength) && CurrentState != GameState.Pause)
            ChangeGameState(GameState.Teleporting);
    }

    #endregion

	#region Public Methods

    public void StartGame()
    {
        this.ChangeGameState(GameState.Started);
    }

    /// <summary>
    /// A forced restart first raises Death and kills the player with a Normal death after time
    /// seconds. Then, whatever forced is, Over is entered if needed and scene 1 loads after time
    /// seconds.
    /// </summary>
    public void RestartGame(bool forced = false, float time = 1, bool autoStart = false)
    {
        if (forced)
        {
            IsForcedDeath = forced;
            ChangeGameState(GameState.Death);
            Player.Die(new TrapTriggered(DeathType.Normal, time, Vector3.zero));
        }

        IsForcedDeath = false;

        if (autoStart)
            this.fastStart = true;

        // Guards against a second Over; the same-state check would also stop it, but this skips
        // the call entirely.
        if (CurrentState != GameState.Over)
            ChangeGameState(GameState.Over);

        StartCoroutine(Utility.LoadLevelDelayed(1, time));
    }

    public void Teleport()
    {
        ChangeGameState(GameState.Teleporting);
    }

    public void Pause()
    {
        ChangeGameState(GameState.Pause);
    }

    public void Resume()
    {
        ChangeGameState(GameState.Resume);
    }

    void InitializePlayer()
    {
        // The player is created once, and the static reference keeps later Started events from
        // spawning another.
        if (Player != null)
            return;

        GameObject playerObj = (GameObject)Instantiate(PlayerPrefab,
                                                        Vector3.zero,
                                                        Quaternion.identity);

        if(Debug.isDebugBuild)
            playerObj.name = "000 - Player";

        _player = playerObj.GetComponent<PlayerController>();
    }

    string LoadRandomLevel()
    {
        // Candidates exclude start levels and the current zone type, so two zones in a row always
        // differ. The list must hold at least one such level. The random index lies in [0, Count).
        List<Level> levels = Levels.FindAll(s => !s.IsStartLevel && s.Type != CurrentLevel.Type);
        Level level = levels[Random.Range(0, levels.Count)];
        CurrentLevel = level;

        // Counts each visit per zone type in the stats.
        switch (level.Type)
        {
            case ZoneType.Japan:
                SaveSystem.Stats.Add("japan", 1, StatsType.Zone);
                break;
            case ZoneType.Ice:
                SaveSystem.Stats.Add("ice", 1, StatsType.Zone);
                break;
            case ZoneType.Desert:
                SaveSystem.Stats.Add("desert", 1, StatsType.Zone);
                break;
            case ZoneType.Jungle:
                SaveSystem.Stats.Add("jungle", 1, StatsType.Zone);
                break;
            case ZoneType.Volcan:
                SaveSystem.Stats.Add("volcan", 1, StatsType.Zone);
                break;
            case ZoneType.WH_Engine:
                SaveSystem.Stats.Add("wh_engine", 1, StatsType.Zone);
                break;

        }

        if(Debug.isDebugBuild)
            Debug.Log("New Level will be: " + level.Name + " of type: " + level.Type);
        return level.Name;
    }

    #endregion

    #region Event Methods

    void OnGameStateChanged(GameStateChanged Game)
    {
        switch (Game.State)
        {
            case GameState.Started:
                InitializePlayer();
                SaveSystem.Stats.Add("games", 1, StatsType.General);
                // Teleport is polled every second; Death, Over and Teleporting stop it, Teleported
                // starts it again.
                InvokeRepeating("CheckTeleport", 0, 1);

                break;
            case GameState.Death:
                CancelInvoke("CheckTeleport");
                break;
            case GameState.Over:
                CancelInvoke("CheckTeleport");
                // Over resets difficulty to Easy and the level to Levels[0], so the next run
                // starts fresh.
                this.GameDifficulty = GameDifficulty.Easy;
                CurrentLevel = Levels[0];
                break;
            case GameState.Teleported:
                InvokeRepeating("CheckTeleport", 0, 1);
                break;
            case GameState.Teleporting:
                CancelInvoke("CheckTeleport");
                SaveSystem.Stats.Add("teleports", 1, StatsType.Teleport);
                // Difficulty is raised before the next zone loads, so the new zone uses the
                // updated setting.
                this.IncreaseDifficulty();
                StartCoroutine(Utility.LoadLevelDelayed(LoadRandomLevel(), 1));
                break;
            case GameState.Saved:
                // A saved player is sent straight to a new zone through Teleporting.
                Teleport();
                break;
            case GameState.Resume:
                // PreviousState here is the state Resume replaced. If it was Death, Death is
                // raised again. Otherwise CurrentState is set to Started silently, with no event,
                // so the Started handlers do not run again.
                if(PreviousState == GameState.Death)
                {
                    ChangeGameState(GameState.Death);
                }
                else
	                CurrentState = GameState.Started;

                break;
        }
    }

    public void IncreaseDifficulty(){
        // Maps the score multiplier to a difficulty. Multipliers 0 and 1 give Easy, 2 gives
        // Medium, 3 gives Hard and 5 gives Impossible. Any other value, such as 4, keeps the
        // current difficulty.
        switch (Score.Multi) {
            case 0:
            case 1:
                this.GameDifficulty = GameDifficulty.Easy;
                break;
            case 2:
                this.GameDifficulty = GameDifficulty.Medium;
                break;
            case 3:
                this.GameDifficulty = GameDifficulty.Hard;
                break;
            case 5:
                this.GameDifficulty = GameDifficulty.Impossible;
                break;
            default:
                break;
        }

        if(Debug.isDebugBuild)	
            Debug.Log ("Difficulty is " + this.GameDifficulty);
    }

    void OnPlayerDeath(PlayerDeath Death)
    {
        ChangeGameState(GameState.Death);
    }

    void OnLevelWasLoaded(int level)
    {
        // The three checks run in order. After an autoStart restart, CurrentLevel is Levels[0], so
        // Idle is entered first and then Started. After a teleport load, Teleporting becomes
        // Teleported, which restarts teleport polling.
        if (CurrentLevel.IsStartLevel)
        {
            ChangeGameState(GameState.Idle);
        }

        if(fastStart)
        {
            fastStart = false;
            ChangeGameState(GameState.Started);
        }

        if(CurrentState == GameState.Teleporting)
        {
            ChangeGameState(GameState.Teleported);
        }
    }

    #endregion

}
