/*
 * Shows the system language once at start, and the player's current state machine state every
 * frame, in two labels.
 */
using UnityEngine;

public class DebugData : MonoBehaviour 
{
	public UILabel State;
	public UILabel Language;
	
	void Start()
	{
		Language.text = Application.systemLanguage.ToString();
	}
	
	void Update () 
	{
		State.text = GameManager.Player.Machine.currentState.ToString();
	}
}
