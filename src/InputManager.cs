/*
 * Holds the player's current button states for jump, roll and sneak. It updates them from
 * ButtonPress events and clears or disables them on game state changes and level loads, so a held
 * button never carries across a transition.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// When false, ButtonPress events are ignored; GameStateChanged handling and Reset still run.
    /// </summary>
    public bool Enabled = true;
    public bool Jumping = false;
    public bool Rolling = false;
    public bool Sneaking = false;
    public bool usingPad = false;

    void Awake()
    {
       Events.instance.AddListener<ButtonPress>(OnButtonPressed);
       Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<ButtonPress>(OnButtonPressed);
        Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
    }

    #region Event Methods

    public void OnButtonPressed(ButtonPress args)
    {
        if (!this.Enabled)
            return;

        // Each flag mirrors the pressed state of its button: true on press and false on release,
        // as carried in args.State.
        switch (args.Button)
        {
            case ButtonType.Jump:
                this.Jumping = args.State;
                break;
            case ButtonType.Roll:
                this.Rolling = args.State;
                break;
            case ButtonType.Sneak:
                this.Sneaking = args.State;
                break;
        }
    }

    public void OnGameStateChanged(GameStateChanged Game)
    {
        switch (Game.State)
        {
            // Started clears the flags but leaves Enabled unchanged.
            case GameState.Started:
                this.Reset();
                break;
            case GameState.Resume:
                this.Reset();
                this.Enabled = true;
                break;
            // Teleporting and Death clear the flags and block input. Resume, Teleported and Saved
            // clear them and allow input again.
            case GameState.Teleporting:
            case GameState.Death:
                this.Reset();
                this.Enabled = false;
                break;
            case GameState.Teleported:
            case GameState.Saved:
                this.Reset();
                this.Enabled = true;
                break;
        }
    }

    void OnLevelWasLoaded()
    {
        this.Reset();
    }

    #endregion

    #region Public Methods

    public void Reset()
    {
        this.Jumping = false;
        this.Rolling = false;
        this.Sneaking = false;
    }

    /// <summary>
    /// Clears jump and sneak but keeps Rolling as it was.
    /// </summary>
    public void ResetSoft()
    {
        this.Jumping = false;
        this.Sneaking = false;
    }

    #endregion

    void Update()
    {
        if (!this.Enabled)
            return;
    }

}
