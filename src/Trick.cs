/*
 * Runs a scripted trick jump on the first player entry outside teleporting. It hides the sprite,
 * counts a stat, plays the trick animation, builds a spline from the player's position through
 * Path, and tweens the player along it for Duration seconds. An optional slow-motion window starts
 * SlowDownDelay seconds in. OnComplete restores the falling animation, reduced gravity, animator
 * speed and time scale. ExecuteInEditMode with OnDrawGizmos draws the path in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Trick : MonoBehaviour 
{
	public GameObject Sprite;
	public Transform[] Path;
	public string Animation = "Trick";
	public float AnimationSpeed = 1.0f;
	public float Duration = 1.0f;
	public float SlowDown = 1.0f;
	public float SlowDownDelay = 0.2f;
	public float SlowDownDuration = 0.5f;
	public bool IsLoop = false;
	
	GoTweenConfig config;
	GoSpline path;
	bool fired = false;
	
	System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();
	
	/// <summary>
	/// Also resets the time scale, in case the tween ends during the slow-down.
	/// </summary>
	void OnComplete(object tween)
	{
		GameManager.Player.Animator.CrossFade("Falling", 0.1f);
		GameManager.Player.ReduceGravity(0.1f);
		GameManager.Player.Trick = false;
		GameManager.Player.Animator.speed = 1;
		Time.timeScale = 1;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !fired && GameManager.Instance.CurrentState != GameState.Teleporting)
		{
			GameManager.Player.Trick = true;
			Sprite.SetActive(false);
			SaveSystem.Stats.Add("tricks", 1, Melmetra.GearJackBH.StatsType.Pickup);
			
			GameManager.Audio.PlaySE(SoundEffect.Trick, 1.0f);
			
			fired = true;
			// The path must be built before the tween starts, because config is created there.
			CalculatePath();
			GameManager.Player.Animator.CrossFade(Animation, 0.5f);
			
			GameManager.Player.Animator.speed = AnimationSpeed;
			
			if(SlowDown > 0 && SlowDownDuration > 0)
			{
				Invoke("DoSlowDown", SlowDownDelay);
			}
			
			Go.to(GameManager.Player.CachedTransform, Duration, config);
		}
	}
	
	void CalculatePath()
	{
		// The player's current position takes the place of Path[0], so the first waypoint only
		// affects the gizmo.
		points.Add(GameManager.Player.CachedTransform.position);
		
		for(int i = 1; i < Path.Length; i++)
		{
			points.Add(Path[i].position);
		}
		
		path = new GoSpline(points);
		config = new GoTweenConfig();
		config.positionPath(path);
		config.onCompleteHandler = OnComplete;
		
	}	
	
	/// <summary>
	/// Invoke runs on scaled time, so with SlowDown 0.5 a SlowDownDuration of 0.5 lasts about one
	/// real second.
	/// </summary>
	void DoSlowDown()
	{
		Time.timeScale = SlowDown;
		Invoke("ResetSlowDown", SlowDownDuration);
	}
	
	void ResetSlowDown()
	{
		Time.timeScale = 1.0f;
	}
	
	void OnDrawGizmos()
	{
		// Uses a local array and overwrites path; OnTriggerEnter rebuilds path before the tween
		// uses it.
		Vector3[] points = new Vector3[Path.Length];
		
		for(int i = 0; i < Path.Length; i++)
		{
			points[i] = Path[i].position;
		}
		
		path = new GoSpline(points);
		
		path.drawGizmos(30);
	}
}
