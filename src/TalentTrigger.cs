/*
 * Runs the base trigger only if the player owns the named talent, with a chance set by the
 * talent's Value.
 */
using UnityEngine;

public class TalentTrigger : SmartTrigger 
{
	public string TalentName;
	
	protected override void DoTrigger ()
	{
		if(SaveSystem.Talents.OwnTalent(TalentName))
		{
			int rnd = Random.Range(0, 100);
			float talent_value = GameManager.DB.Talents[TalentName].Value;
			
			// rnd runs from 0 to 99, so Value 25 passes on 26 of 100 rolls and 99 or more always
			// passes.
			if(talent_value >= rnd)
			{
				base.DoTrigger ();
			}
		}
	}
}
