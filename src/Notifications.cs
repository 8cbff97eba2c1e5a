/*
 * Queues short on-screen notifications and shows them one at a time. Mission completions and new
 * records become messages through Show, which only enqueues. Check runs every second from OnEnable
 * and, while nothing is showing, dequeues the next message and hands it to Display. Display sets
 * the showing flag, turns on the panel and the icon for the message type, plays the animation and
 * schedules Hide for the clip's length. Hide clears the flag and every icon so the next Check can
 * go on. A game-over state change drops any messages still waiting.
 */
using UnityEngine;
public class Notifications : MonoBehaviour 
{
	private struct NotificationMessage
	{
		public string Text;
		public NotificationType Icon;
		
		public NotificationMessage(string text, NotificationType icon)
		{
			Text = text;
			Icon = icon;
		}
	}
	
	public UILabel Label;
	public GameObject MissionIcon, TrophyIcon, ClassicIcon, ShopIcon;
	
	public Animation Anim;
	private System.Collections.Generic.Queue<NotificationMessage> Queue = new System.Collections.Generic.Queue<NotificationMessage>();
	/// <summary>
	/// True from Display until Hide runs; Check dequeues nothing while it is set, so messages never
	/// overlap.
	/// </summary>
	private bool showing;
	
	private GameObject cachedParent;
	
	#region Init
	private void Start()
	{
		//whenever a mission is complete, display notification
		Events.instance.AddListener<MissionCompleted>(OnMissionCompleted);
		
		//on game over, clear queue
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
		
		//on new record, display notification
		ScoreManager.NewRecord += OnNewRecord;
		
		// The label's parent is the panel that Display activates and Hide deactivates.
		cachedParent = Label.parent.gameObject;
	}
	#endregion
	
	void OnDestroy() 
	{
		Events.instance.RemoveListener<MissionCompleted>(OnMissionCompleted);
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
		ScoreManager.NewRecord -= OnNewRecord;
	}
	
	#region Events
	void OnMissionCompleted(MissionCompleted mission)
	{
		Show(MissionButton.ParseMissionText(mission.Mission, true, "[99ff00]"), NotificationType.Mission);
	}
	
	void OnEnable()
	{
		// Polls at once and then every second, so a queued message can wait up to a second after
		// the previous one hides.
		InvokeRepeating("Check", 0.0f, 1.0f);
	}
	
	void OnGameStateChanged (GameStateChanged game)
	{
		switch(game.State)
		{
		case GameState.Over:
			// Only pending messages are dropped; one already on screen still hides when its timer
			// fires.
			Queue.Clear();
			break;
		}
	}
	
	void OnNewRecord()
	{
		Show(Localization.Get("newrecord"), NotificationType.Trophy);
	}
	#endregion
	
	#region Update
	private void Check()
	{
		if(Queue.Count > 0 && showing == false)
		{
			NotificationMessage message = Queue.Dequeue();
			Display(message.Text, message.Icon);
		}
	}
	
	private void Display(string text, NotificationType icon)
	{
		showing = true;
		cachedParent.SetActive(true);
		
		switch(icon)
		{
		case NotificationType.Trophy:
			TrophyIcon.SetActive(true);
			break;
		case NotificationType.Mission:
			MissionIcon.SetActive(true);
			break;
		case NotificationType.Classic:
			ClassicIcon.SetActive(true);
			break;
		case NotificationType.Shop:
			ShopIcon.SetActive(true);
			break;
		}
		Label.text = text;
		
		if(SaveSystem.Settings.AudioEnabled)
		{
			GameManager.Audio.PlaySE(SoundEffect.Notification, 1.0f);
		}
		Anim.Play();
		// Hide is timed to the clip length; a 3-second clip keeps the message up for 3 seconds.
		Invoke("Hide", Anim.clip.length);
	}
	#endregion
	
	#region Public
	public void Show(string text, NotificationType icon)
	{
		Queue.Enqueue(new NotificationMessage(text, icon));
	}
	
	public void Hide()
	{
		showing = false;
		// All four icons are cleared, not just the one shown, so the next message of any type
		// starts from a blank panel.
		TrophyIcon.SetActive(false);
		MissionIcon.SetActive(false);
		ShopIcon.SetActive(false);
		ClassicIcon.SetActive(false);
		
		cachedParent.SetActive(false);
	}
	#endregion
}
