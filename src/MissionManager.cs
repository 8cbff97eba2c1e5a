/*
 * Keeps the player's active missions in SaveSystem in step with the mission database and counts
 * how many are completed. Start picks a fresh set or refreshes the saved ones, replacing them when
 * all are done, then saves and subscribes to game state changes. Check is polled every second
 * during play and run once more on pause or death. At game over, the per-game counters are folded
 * into the plain stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Melmetra.GearJackBH;

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// The loops index active missions from 0 to MaxMissions - 1, and the replacement filter reads
    /// slots 0, 1 and 2 directly, so the active list must hold at least that many entries.
    /// </summary>
    public int MaxMissions = 3;

	public MissionData Achievements;

	public bool AllMissionCompleted { get { return Completed >= MaxMissions; } }
	public int Completed { get; private set; }

	void Awake()
	{
		// On Google Play the inspector asset is replaced by one loaded from Resources; any other
		// store keeps the assigned asset.
		if (GameManager.Instance.AndroidStore == AndroidStore.GooglePlay) {
			Achievements = Resources.Load ("Achievements/Achievements Google", typeof(MissionData)) as MissionData;
		}
	}

    void Start()
    {
        if (SaveSystem.Missions.Active.Count <= 0)
        {
            SelectMissions();
        }
        else
        {
            UpdateMissions();

            if (Completed >= MaxMissions)
            {
                // Select three new ones
                SelectMissions();
            }
        }

        SaveSystem.SaveGame();

        Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
    }

    public void OnGameStateChanged(GameStateChanged game)
    {
        switch (game.State)
        {
            case GameState.Started:
            case GameState.Resume:
            case GameState.Saved:
                // Polls Check every second after a one second delay; the matching CancelInvoke is
                // in the pause and death branch.
                InvokeRepeating("Check", 1f, 1f);
                break;
            case GameState.Pause:
            case GameState.Death:
                Check();
                CancelInvoke("Check");
                break;
            case GameState.Over:
                OnGameOver();
                break;
        }
    }

    public void Check()
    {
        for (int i = 0; i < MaxMissions; i++)
        {
            Mission mission = SaveSystem.Missions.Active[i];

            if (!mission.IsCompleted && mission.Check(SaveSystem.Stats))
            {
                SaveSystem.Stats.Add("c_missions", 1);
                Events.instance.Raise(new MissionCompleted(mission));
                Completed++;
            }
        }
    }

    public void SelectMissions()
    {
        SaveSystem.Stats.ResetRunStats();
        SaveSystem.Stats.ResetMissionStats();

        // Finishing a whole set pays out: the counter resets, the player levels up, and one g_keys
        // item is granted if none is held.
        if (Completed >= MaxMissions)
        {
            // Reset mission completed counter
            Completed = 0;
            SaveSystem.Player.LevelUp(1, 99);

            if (SaveSystem.Inventory.GetItem("g_keys") == 0)
            {
                SaveSystem.Inventory.AddItem("g_keys", 1);
            }
        }

        int numActive = SaveSystem.Missions.Active.Count;
        int level = SaveSystem.Player.Level;

        if (numActive == 0)
        {
            // Add three missions not contained in the active ones
            for (int i = 0; i < MaxMissions; i++)
            {
                // Find returns the first database mission not yet active, so a fresh save gets the
                // first entries in database order, each initialized at level 1.
                Mission mission = 
					GameManager.DB.Missions.Find(x => !SaveSystem.Missions.Active.Contains(x));

                mission.Initialize(1, true);

                SaveSystem.Missions.Active.Add(mission);
            }
        }
        else
        {
            // Select new missions but keep the old ones
            // The three new ones cannot contains the old's id
            List<Mission> newMissions = 
				GameManager.DB.Missions.FindAll(
					x => SaveSystem.Missions.Active[0].Id != x.Id 
						&& SaveSystem.Missions.Active[1].Id != x.Id 
						&& SaveSystem.Missions.Active[2].Id != x.Id);

            // Select three new ones randomly
            for (int i = 0; i < MaxMissions; i++)
            {
                // Random.Range with ints excludes the upper bound, so a pool of 10 gives an index
                // of 0 to 9, then 0 to 8 after the removal. Removing each pick keeps the new
                // missions distinct, and none shares an id with the set it replaces.
                int idx = UnityEngine.Random.Range(0, newMissions.Count);
                Mission mission = newMissions[idx];
                newMissions.RemoveAt(idx);
                mission.Initialize(level, true);
                SaveSystem.Missions.Active[i] = mission;
            }
        }

        SaveSystem.SaveGame();
    }

    public void UpdateMissions()
    {
        int level = SaveSystem.Player.Level;

        for (int i = 0; i < MaxMissions; i++)
        {
            Mission mission = SaveSystem.Missions.Active[i];

            // A saved mission is matched to the database by both Id and Name; one that is missing
            // or renamed there goes to the replacement branch.
            Mission dbMission = GameManager.DB.Missions.Find(x => x.Id == mission.Id && x.Name == mission.Name);

            if (dbMission != null)
            {
                // Completed saved missions are recounted into Completed and replaced by the
                // database copy flagged completed; Initialize gets false here and true for
                // unfinished ones.
                if (mission.IsCompleted)
                {
                    Completed++;
                    dbMission.IsCompleted = true;
                    mission = dbMission;
                    mission.Initialize(level, false);
                    SaveSystem.Missions.Active[i] = mission;
                    if (Debug.isDebugBuild)
                        Debug.Log(string.Format("Updating Completed Mission {0}", mission.Id));
                }
                else
                {
                    // The same mission, update the mission data with the DB data initializing the values
                    // with the mission saved
                    dbMission.Initialize(level, true);
                    SaveSystem.Missions.Active[i] = dbMission;
                    if (Debug.isDebugBuild)
                        Debug.Log(string.Format("Updating mission {0}", mission.Id));
                }
            }
            else
            {
                // If a mission has been removed update by other mission
                SaveSystem.Missions.Active[i] = GameManager.DB.Missions.Find(x => !SaveSystem.Missions.Active.Contains(x));
                // The slot was just filled with the first database mission not already active, and
                // is initialized at the current level.
                SaveSystem.Missions.Active[i].Initialize(level, true);
                if (Debug.isDebugBuild)
                    Debug.Log(string.Format("Replacing mission {0}", mission.Id));
            }
        }
    }

    void OnGameOver()
    {
        SaveSystem.Stats.Add("stars", SaveSystem.Stats.Get("stars", StatsType.Game));
        SaveSystem.Stats.Add("shields", SaveSystem.Stats.Get("shields", StatsType.Game));
        SaveSystem.Stats.Add("keys", SaveSystem.Stats.Get("keys", StatsType.Game));
        SaveSystem.Stats.Add("magnets", SaveSystem.Stats.Get("magnets", StatsType.Game));

        SaveSystem.Stats.Add("jumps", SaveSystem.Stats.Get("jumps", StatsType.Game));
        SaveSystem.Stats.Add("d_jumps", SaveSystem.Stats.Get("d_jumps", StatsType.Game));
        SaveSystem.Stats.Add("rolls", SaveSystem.Stats.Get("rolls", StatsType.Game));
        SaveSystem.Stats.Add("sneaks", SaveSystem.Stats.Get("sneaks", StatsType.Game));
		
        SaveSystem.Stats.ResetRunStats();
    }

	public void CheckAchievements()
	{
		// Achievements must be assigned in the inspector or loaded in Awake. Each element is
		// checked against the current stats, and completed ones are unlocked on Google Play by
		// their Id.
		foreach (Mission element in Achievements.Elements)
		{
			element.Check(SaveSystem.Stats);
			
			if (element.IsCompleted)
			{
				if (GameManager.Instance.AndroidStore == AndroidStore.GooglePlay)
				{
					Prime31.PlayGameServices.unlockAchievement(element.Id, true);
				}
				else if (GameManager.Instance.AndroidStore == AndroidStore.Amazon)
				{
				}
			}
		}
	}
}
