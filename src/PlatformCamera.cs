/*
 * Follows a target each LateUpdate by easing toward it on x and y while keeping its own z, and
 * eases the field of view between presets from CameraData through a small state machine. Preset
 * indices 0 to 4 mean default, panoramic, sneaking, teleporting and teleported, so Settings needs
 * at least five entries. Game state events set the default offset at start, switch to the teleport
 * states and shake on death. Other code can request a custom zoom or change the target.
 */
using UnityEngine;

public class PlatformCamera : MonoBehaviour {
	public static PlatformCamera Instance;
	public Transform Target;
	public CameraData CameraData;

	public float Springness = 2.0f;
	public float PanoramicHeight = 11.0f;

	/// <summary>
	/// Holds the offset LateUpdate adds to the target; Zoom overwrites it every frame from the
	/// active preset.
	/// </summary>
	CameraSettings cameraSettings = new CameraSettings();
	CameraSettings customZoomSettings = new CameraSettings();
	ZoomState zoomState = ZoomState.Idle;
	bool sneaking;
    bool panoramic;
    Camera _camera;
    Animator _animator;
    Transform cachedTransform;
    Vector3 newPosition;
    bool customZoom;

	enum ZoomState
	{
		Panoramic = 0,
		Sneaking = 1,
		Reset = 2,
		Custom = 3,
		Teleporting = 4,
		Teleported = 5,
		Idle = 6,
	};

	void Awake()
	{
		Instance = this;
		_animator = GetComponent<Animator>();
		_camera = GetComponent<Camera>();
		cachedTransform = transform;
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
	}

	void OnDestroy()
	{
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
	}

	void ZoomCheck()
	{
		sneaking = GameManager.Player.Sneaking;

		switch(zoomState)
		{
			// Idle tests panoramic before sneaking before custom, so panoramic wins when several
			// flags hold.
			case ZoomState.Idle:
				if(panoramic == true)
					zoomState = ZoomState.Panoramic;
				else if(sneaking == true)
					zoomState = ZoomState.Sneaking;
				else if(customZoom == true)
					zoomState = ZoomState.Custom;
				break;
			case ZoomState.Panoramic:
				Zoom(CameraData.Settings[1].Offset, CameraData.Settings[1].FOW, CameraData.Settings[1].Speed);
				if(panoramic == false)
					zoomState = ZoomState.Reset;
				break;
			case ZoomState.Sneaking:
				Zoom(CameraData.Settings[2].Offset, CameraData.Settings[2].FOW, CameraData.Settings[2].Speed);
				if(panoramic == true)
					zoomState = ZoomState.Panoramic;
				else  if(customZoom == true)
					zoomState = ZoomState.Custom;
				else if(sneaking == false)
					zoomState = ZoomState.Reset;
				break;
			// Teleporting has no exit here; it lasts until the Teleported event changes zoomState.
			case ZoomState.Teleporting:
				Zoom(CameraData.Settings[3].Offset, CameraData.Settings[3].FOW, CameraData.Settings[3].Speed);
				break;
			case ZoomState.Teleported:
				Zoom(CameraData.Settings[4].Offset, CameraData.Settings[4].FOW, CameraData.Settings[4].Speed);
				// Teleported holds its zoom until ResetZoom runs 0.35 s later, scheduled once.
				if(!IsInvoking("ResetZoom"))
					Invoke("ResetZoom", 0.35f);
				break;
			case ZoomState.Custom:
				Zoom(customZoomSettings.Offset, customZoomSettings.FOW, customZoomSettings.Speed);
				if(customZoom == false)
					zoomState = ZoomState.Reset;
				break;
			case ZoomState.Reset:
				Zoom(CameraData.Settings[0].Offset, CameraData.Settings[0].FOW, CameraData.Settings[0].Speed);
				// Reset ends once the field of view is within 0.05 of the default, e.g. 60.03
				// against 60 returns to Idle.
				if(Mathf.Abs(_camera.fieldOfView - CameraData.Settings[0].FOW) < 0.05f)
					zoomState = ZoomState.Idle;
				else if(sneaking == true)
					zoomState = ZoomState.Sneaking;
				break;
		}
	}

	void LateUpdate()
	{
		if(Target)
		{
			// ZoomCheck reads panoramic as computed on the previous frame, since it is refreshed
			// after this call.
			ZoomCheck();

			panoramic = Target.position.y > PanoramicHeight;

			// A fall below -30 while alive raises a trap event and skips moving the camera for
			// this frame.
			if(Target.position.y < -30f && GameManager.Player.Alive)
			{
			    Events.instance.Raise(new TrapTriggered(DeathType.Normal, 1f, Vector3.zero));
				return;
			}

		    // The lerp covers Springness times deltaTime of the gap each frame, e.g. 2 at 60 fps
		    // moves about 3.3 percent.
		    newPosition = Vector3.Lerp(cachedTransform.position, Target.position + cameraSettings.Offset, Springness * Time.deltaTime);
			newPosition.z = cachedTransform.position.z;
			cachedTransform.position = newPosition;
		}
	}

	void OnGameStateChanged(GameStateChanged game)
	{
		switch(game.State)
		{
			case GameState.Started:
				cameraSettings.Set(CameraData.Settings[0].Offset, CameraData.Settings[0].FOW, CameraData.Settings[0].Speed);
				// The start level plays the "Cutscene" animation instead of capturing the player.
				if(GameManager.CurrentLevel.IsStartLevel)
					_animator.Play("Cutscene");
				else
					CapturePlayer();
				break;
			case GameState.Teleporting:
				zoomState = ZoomState.Teleporting;
				break;
			case GameState.Teleported:
				zoomState = ZoomState.Teleported;
				CapturePlayer();
				break;
			case GameState.Death:
				Shake(new Vector3(2f, 1f, 0f), 1f);
				break;
		}
	}

	public void ResetCustomZoom()
	{
		customZoom = false;
	}

	public void ResetZoom()
	{
		zoomState = ZoomState.Reset;
	}

	/// <summary>
	/// Only stores the request; it takes effect when ZoomCheck next moves from Idle or Sneaking
	/// into Custom.
	/// </summary>
	public void CustomZoom(Vector3 offset, float fow, float speed)
	{
		customZoomSettings.Set(offset, fow, speed);
		customZoom = true;
	}

	public void Zoom(Vector3 offset, float fow, float speed)
	{
		cameraSettings.Offset = offset;
		// A speed of zero or less snaps the field of view at once instead of easing.
		if(speed > 0f)
			_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, fow, speed * Time.deltaTime);
		else
			_camera.fieldOfView = fow;
	}

	public void CapturePlayer()
	{
		Target = GameManager.Player.CachedTransform;
	}

	public void ChangeTarget (Transform newTarget)
	{
		this.Target = newTarget;
	}

	public void TurnOffAnimator()
	{
		_animator.enabled = false;
	}

	public void Shake(Vector3 magnitude, float duration = 2)
	{
		// The shake acts on the parent, leaving this transform's position to LateUpdate.
		cachedTransform.parent.shake(duration, magnitude);
		if(SaveSystem.Settings.UseVibrations)
			Handheld.Vibrate();
	}

	public void ShakeDefault(float duration = 2)
	{
		Shake(new Vector3(2,2,0), duration);
	}
}
