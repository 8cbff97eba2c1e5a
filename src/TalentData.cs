/*
 * An asset that stores the list of talent definitions, editable in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TalentData : ScriptableObject 
{
    public List<Talent> Talents = new List<Talent>();
}
