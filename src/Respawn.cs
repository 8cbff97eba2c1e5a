/*
 * Marks a respawn point. While enabled, it raises a Respawned event with its own position whenever
 * the game state becomes Started or Teleported. PlayerController.OnRespawn uses that event to
 * place the player.
 */
using UnityEngine;

public class Respawn : MonoBehaviour
{
    void OnEnable()
    {
        Events.instance.AddListener<GameStateChanged>(this.OnGameStateChanged);
    }

    void OnDisable()
    {
        Events.instance.RemoveListener<GameStateChanged>(this.OnGameStateChanged);
    }

    void OnGameStateChanged(GameStateChanged game)
    {
        switch(game.State)
        {
            case GameState.Started:
            case GameState.Teleported:
                this.Respawning();
                break;
        }
    }

    void Respawning ()
    {
        Events.instance.Raise(new Respawned(this.transform.position));
    }
}
