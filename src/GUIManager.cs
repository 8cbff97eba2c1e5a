/*
 * Drives the menu and gameplay UI through one Animator, using triggers, bools and direct state
 * plays. It listens for GameStateChanged to switch panels and schedule the save-me prompt. Button
 * handlers play the menu sound and call into GameManager for pause, resume and restart. The paused
 * flag ties the pause button to the resume, restart and home buttons, which only fully act after a
 * pause.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public GameObject Loading;
    public Notifications Notification;
    public GameObject CountDown;
    public GameObject[] Controls;

    private Animator _animator;
    /// <summary>
    /// Toggle for the talents button outside Idle: false means the next press shows Talents, true
    /// means it returns to the score panel.
    /// </summary>
    private bool talentsScorePanel = false;
    /// <summary>
    /// Set only by OnPauseButtonClicked; cleared by resume, restart or home.
    /// </summary>
    private bool paused = false;

    void Awake()
    {
        Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
        _animator = GetComponent<Animator>();
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
    }

    #region Public Methods
    public void ShowGUI(bool state)
    {
        _animator.Play("Gameplay");
    }

    public void LoadGame()
    {
        // Loads scene index 1 by build index.
        Application.LoadLevel(1);
    }

    public void ActivateTouchControls()
    {
        // Touch controls stay hidden when a pad is in use.
        if (GameManager.Input.usingPad)
            return;

        foreach (GameObject go in Controls)
            go.SetActive(true);
    }

    public void ShowLogo()
    {
        _animator.Play("Logo");
    }
    #endregion

    #region Event Methods
    public void OnGameStateChanged(GameStateChanged Game)
    {
        switch (Game.State)
        {
            case GameState.Started:
                GameManager.Audio.PlaySE(SoundEffect.Menu);
                _animator.SetTrigger("Game Started");
                break;
            case GameState.Idle:
                _animator.Play("Fade");
                break;
            case GameState.Saved:
                _animator.Play("Gameplay");
                break;
            case GameState.Death:
                // A Death entered straight from Pause gets no Save Me prompt.
                // OnRestartButtonClicked is such a case: RestartGame forces Death while the state
                // is Pause, so PreviousState is Pause. Any other Death shows the prompt 2 seconds
                // later.
                if (GameManager.Instance.PreviousState != GameState.Pause)
                    Invoke("SaveMe", 2);
                break;
        }
    }

    /// <summary>
    /// Called by name through Invoke from OnGameStateChanged.
    /// </summary>
    void SaveMe()
    {
        GameManager.Audio.PlaySE(SoundEffect.Menu);
        _animator.SetTrigger("Save Me");
    }

    public void ShowScorePanel()
    {
        GameManager.Audio.PlaySE(SoundEffect.Menu);
        _animator.SetTrigger("Score Panel");
    }

    public void HideScorePanel()
    {
        _animator.SetTrigger("Restart");
    }

    public void ShowTreasurePanel()
    {
        // Clears Mission Complete so the treasure panel is the only one requested.
        _animator.SetBool("Mission Complete", false);
        _animator.SetBool("Treasure", true);
    }

    public void HideTreasurePanel()
    {
        _animator.SetBool("Treasure", false);
    }

    public void UpdateMissions()
    {
        GameManager.Missions.SelectMissions();
    }

    /// <summary>
    /// Always fires Game Over. If completed missions reached MaxMissions, it flags Mission Complete
    /// and stops. Otherwise the treasure panel opens only when the inventory holds at least one
    /// key.
    /// </summary>
    public void AfterSaveMe()
    {
        _animator.SetTrigger("Game Over");
        if (GameManager.Missions.Completed >= GameManager.Missions.MaxMissions)
        {
            _animator.SetBool("Mission Complete", true);
            return;
        }

        if (SaveSystem.Inventory.GetItem("keys") > 0)
            GameManager.GUI.ShowTreasurePanel();
    }

    public void OnMenuButtonClicked()
    {
        _animator.SetTrigger("Show Main Menu");
        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }

    public void OnMissionButtonClicked()
    {
        _animator.SetTrigger("Missions");
        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }

    public void OnSettingsButtonClicked()
    {
        _animator.SetTrigger("Settings");
        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }

    public void OnStatisticsButtonClicked()
    {
        _animator.SetTrigger("Statistics");
        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }

    public void OnShopButtonClicked()
    {
        _animator.SetTrigger("Shop");
        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }

    public void OnTalentsButtonClicked()
    {
        // Outside Idle, presses alternate between the Talents and Score Panel triggers, starting
        // with Talents. In Idle, every press sets Talents and the toggle is left unchanged.
        if (GameManager.Instance.CurrentState != GameState.Idle)
        {
            if (!this.talentsScorePanel)
            {
                _animator.SetTrigger("Talents");
            }
            else
            {
                _animator.SetTrigger("Score Panel");
            }

            this.talentsScorePanel = !this.talentsScorePanel;
        }
        else
        {
            _animator.SetTrigger("Talents");
        }

        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }

    public void OnResultButtonClicked()
    {
        // Does nothing unless the configured store is Google Play; an unsigned user is sent to
        // sign-in instead of the leaderboard.
        if (GameManager.Instance.AndroidStore != AndroidStore.GooglePlay)
            return;

        if (Prime31.PlayGameServices.isSignedIn())
            Prime31.PlayGameServices.showLeaderboards();
        else
            Prime31.PlayGameServices.authenticate();
    }

    public void OnAchievementsButtonClicked()
    {
        if (GameManager.Instance.AndroidStore != AndroidStore.GooglePlay)
            return;
        if (Prime31.PlayGameServices.isSignedIn())
            Prime31.PlayGameServices.showAchievements();
        else
            Prime31.PlayGameServices.authenticate();
    }

    public void OnGratisButtonClicked()
    {
        _animator.Play("Gratis");
    }

    public void OnWatchGratisVideoClicked()
    {
        _animator.Play("Show Main Menu");
    }

    public void OnGratisButtonCancelled()
    {
        _animator.Play("Show Main Menu");
    }

    public void OnQuitButtonClicked()
    {
        Application.Quit();
    }

    public void OnQuitButtonCancelled()
    {
        _animator.Play("Show Main Menu");
    }

    public void OnQuitWindowRequested()
    {
        _animator.Play("Quit Game");
    }

    public void PauseUnpause()
    {
        // Any scale of 1 or more becomes 0, and anything below 1 (0, or 0.5) becomes 1.
        Time.timeScale = (Time.timeScale >= 1 ? 0 : 1);
    }

    public void OnPauseButtonClicked()
    {
        // Pausing is refused while dead, teleporting, mid-trick or already at time scale 0, so
        // pauses cannot stack.
        if (!GameManager.Player.Alive || GameManager.Instance.CurrentState == GameState.Teleporting || GameManager.Player.Trick || Time.timeScale == 0)
            return;

        this.paused = true;

        this.PauseUnpause();

        GameManager.Audio.PlaySE(SoundEffect.Menu);

        _animator.SetTrigger("Paused");

        GameManager.Instance.Pause();
    }

    public void OnResumeButtonClicked()
    {
        // The countdown only appears when the pause button set the flag. Time.timeScale is not
        // changed in this method.
        if (this.paused)
        {
            this.CountDown.SetActive(true);
            this.paused = false;
        }

        GameManager.Instance.Resume();
        GameManager.Audio.PlaySE(SoundEffect.Menu);

        // The same Paused trigger that opened the pause panel is set again here.
        _animator.SetTrigger("Paused");
    }

    public void OnRestartButtonClicked()
    {
        // Acts only after a pause. Time scale is toggled from 0 back to 1, then RestartGame forces
        // a death and autoStart makes the reloaded level start a run at once.
        if (this.paused)
        {
            this.paused = false;
            PauseUnpause();
            _animator.SetTrigger("Paused");
            GameManager.Instance.RestartGame(true, time: 1, autoStart: true);
        }
    }

    public void OnHomeButtonClicked()
    {
        if (this.paused)
        {
            this.paused = false;
            PauseUnpause();
            _animator.SetTrigger("Paused");
            // Same as restart, but with autoStart false, so GameManager enters Idle on reload and
            // does not start a run.
            GameManager.Instance.RestartGame(true, time: 1, autoStart: false);
        }
    }

    public void ShowEveryplayHomeButton()
    {
        GameManager.Audio.PlaySE(SoundEffect.Menu);
        Everyplay.Show();
    }

    public void ShowEveryplaySharing()
    {
        GameManager.Audio.PlaySE(SoundEffect.Menu);
        Everyplay.ShowSharingModal();
    }

    #endregion
}
