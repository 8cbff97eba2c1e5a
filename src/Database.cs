/*
 * Builds the runtime talent dictionary and mission list from the assigned data assets when the
 * component wakes. Owned talents get their saved level applied at load. RefreshTalent lets callers
 * rebuild a single talent at a new level later.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmetra.GearJackBH;

public class Database : MonoBehaviour {

    /// <summary>
    /// Source asset for talents; LoadTalents and RefreshTalent both read its Talents list.
    /// </summary>
    public TalentData TalentData;
    public CostumeData CostumeData;
    public TauntData TauntData;
    public MissionData MissionData;

    public Dictionary<string, Talent> Talents = new Dictionary<string, Talent>();

    [HideInInspector]
    public List<Mission> Missions = new List<Mission>();

    void Awake()
    {
        this.LoadTalents();
        this.LoadMissions();
    }



    void LoadTalents()
    {
        for (int index = 0; index < this.TalentData.Talents.Count; index++)
        {
            var talent = new Talent();
            talent.Copy(this.TalentData.Talents[index]);

            // Only talents the save records as owned get a saved level; the rest keep the values
            // copied from the asset.
            if (SaveSystem.Talents.OwnTalent(talent.Id))
                talent.Update(SaveSystem.Talents.GetTalentLevel(talent.Id));

            // Keyed by Id, so a later asset entry with a repeated Id replaces an earlier one.
            this.Talents[talent.Id] = talent;
        }
    }

    void LoadMissions()
    {
        for (int index = 0; index < this.MissionData.Elements.Count; index++)
        {
            var mission = new Mission();
            mission.Copy(this.MissionData.Elements[index]);

            this.Missions.Add(mission);
        }
    }

    /// <summary>
    /// Re-copies the asset entry into the cached talent before Update, so the new level is applied
    /// to fresh asset values. The id must already be a key in Talents.
    /// </summary>
    public Talent RefreshTalent(string id, int level)
    {
        Talent talentData = this.TalentData.Talents.Find(x => x.Id == id);
        this.Talents[id].Copy(talentData);
        this.Talents[id].Update(level);
        return this.Talents[id];
    }
}
