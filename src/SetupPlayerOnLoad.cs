/*
 * Listens for game state changes from Awake until it is destroyed. When the player has been
 * teleported, it sets the player to maximum run speed.
 */
using UnityEngine;

public class SetupPlayerOnLoad : MonoBehaviour 
{
	public float Speed = 15;
	private float previousSpeed = 0;

	void Awake()
	{
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
	}
	
	/// <summary>
	/// Removing the listener keeps the event system from calling into a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
	}
	
	void OnGameStateChanged(GameStateChanged game)
	{
		if(game.State == GameState.Teleported)
		{
			GameManager.Player.SetSpeed(GameManager.Player.MAX_RUN_SPEED, true);
		}
		else if(game.State == GameState.Teleporting)
		{
		}
	}
}
