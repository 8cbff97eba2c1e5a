/*
 * Plays background music, ambient sound and sound effects through one music source, one ambient
 * source and four effect channels. Each channel is a single AudioSource, so a new clip on a
 * channel cuts off the one already playing there. Game state and player death events start and
 * stop these sounds. Saved settings set the mute state at Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioSource BGM;
	public AudioSource BGS;
	public AudioSource SE1;
	public AudioSource SE2;
	public AudioSource SE3;
	public AudioSource SE4;

	public AudioClip Menu;
	public AudioClip Quake;
	public AudioClip Jump;
	public AudioClip Worm;
	public AudioClip Monster;
	public AudioClip Crash;
	public AudioClip Impact;
	public AudioClip Squash;
	public AudioClip DeathExplosion;
	public AudioClip DeathWater;
	public AudioClip Rocks;
	public AudioClip Item;
	public AudioClip Notification;
	public AudioClip SpecialItem;
	public AudioClip Trick;
	public AudioClip Teleport;
	public AudioClip Steps;
	public AudioClip Money;
	public AudioClip Clothes;
	public AudioClip Error;
	public AudioClip Saw;
	public AudioClip ChestOpen;
	public AudioClip ChestClose;
	public AudioClip Reward;
	public AudioClip Fail;
	public AudioClip	Blades;
	public AudioClip	Shuriken;
	public AudioClip	Lava;
	public AudioClip	CollapsingRocks;

	/// <summary>
	/// Listeners must be registered before any state change is raised, or the music and ambient
	/// switching for that change is missed.
	/// </summary>
	public void Awake(){
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
		Events.instance.AddListener<PlayerDeath>(OnPlayerDeath);

		// Music and everything else mute separately, so each setting maps to its own call.
		GameManager.Audio.MuteAudio(!SaveSystem.Settings.AudioEnabled);
		GameManager.Audio.MuteMusic(!SaveSystem.Settings.MusicEnabled);
	}

	/// <summary>
	/// Removing both listeners keeps the event system from calling into a destroyed manager.
	/// </summary>
	public void OnDestroy() {
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
		Events.instance.RemoveListener<PlayerDeath>(OnPlayerDeath);
	}

	private void OnGameStateChanged(GameStateChanged Game) {
		switch (Game.State) {
			// Starting a run only silences ambient sound; the music is started elsewhere, as in
			// the cutscene's StartMusic.
			case GameState.Started:
				BGS.Stop();
				break;
			case GameState.Idle:
				BGM.Stop();
				BGS.Play();
				break;
			case GameState.Teleported:
				PlaySE(SoundEffect.Teleport);
				break;
			case GameState.Teleporting:
				PlaySE(SoundEffect.Teleport);
				break;
			case GameState.Pause:
				BGM.Pause();
				break;
			case GameState.Resume:
				BGM.Play();
				break;
		}
	}
	
	/// <summary>
	/// Each channel reconfigures its AudioSource and then plays it, which restarts that source even
	/// if it was mid-clip. Any channel value not listed plays nothing.
	/// </summary>
	public void Play(AudioClip clip, AudioChannel channel = AudioChannel.CH1, float volume = 1, int priority = 128, float pitch = 1) {
		switch (channel) {
			case AudioChannel.CH1:
				SetAudioSource(SE1, clip, volume, priority, pitch);
				SE1.Play();
				break;
			case AudioChannel.CH2:
				SetAudioSource(SE2, clip, volume, priority, pitch);
				
				
				SE2.Play();
				break;
			case AudioChannel.CH3:
				SetAudioSource(SE3, clip, volume, priority, pitch);
				SE3.Play();
				break;
			case AudioChannel.CH4:
				SetAudioSource(SE4, clip, volume, priority, pitch);
				SE4.Play();
				break;
		}
	}
	
	/// <summary>
	/// Sets priority, volume and pitch along with the clip, so values from the previous call on
	/// this source never carry over.
	/// </summary>
	private void SetAudioSource(AudioSource source, AudioClip clip, float volume = 1f, int priority = 128, float pitch = 1) {
		source.priority = priority;
		source.volume   = volume;
		source.pitch    = pitch;
		source.clip     = clip;
	}
	
	/// <summary>
	/// Only the listed death types make a sound; any other type plays nothing.
	/// </summary>
	private void OnPlayerDeath(PlayerDeath Trap) {
		switch (Trap.Info.Death) {
			case DeathType.Normal:
				Play(DeathExplosion, AudioChannel.CH1);
				break;
			case DeathType.Water:
			case DeathType.Swamp:
			case DeathType.Acid:
			case DeathType.Lava:
				Play(DeathWater, AudioChannel.CH1);
				break;
		}
	}
	
	public void MuteMusic(bool state) {
		BGM.mute = state;
	}
	
	public void MuteAudio(bool state) {
		BGS.mute = state;
		SE1.mute = state;
		SE2.mute = state;
		SE3.mute = state;
		SE4.mute = state;
	}
	
	/// <summary>
	/// Maps each effect to its clip and a fixed channel. Effects sharing a channel interrupt each
	/// other; for example Jump and both death sounds all use CH1. Effects not listed play nothing.
	/// </summary>
	public void PlaySE(SoundEffect effect, float volume = 1) {
		switch (effect) {
			case SoundEffect.Menu	       : Play(Menu, AudioChannel.CH4, volume); break;
			case SoundEffect.Quake	       : Play(Quake, AudioChannel.CH2, volume); break;
			case SoundEffect.Jump	       : Play(Jump, AudioChannel.CH1, volume); break;
			case SoundEffect.Worm	       : Play(Worm, AudioChannel.CH2, volume); break;
			case SoundEffect.Monster       : Play(Monster, AudioChannel.CH3, volume); break;
			case SoundEffect.DeathExplosion: Play(DeathExplosion, AudioChannel.CH1, volume); break;
			case SoundEffect.DeathWater    : Play(DeathWater, AudioChannel.CH1, volume); break;
			case SoundEffect.Rocks		   : Play(Rocks, AudioChannel.CH3, volume); break;
			case SoundEffect.Item		   : Play(Item, AudioChannel.CH2, volume); break;
			case SoundEffect.SpecialItem   : Play(SpecialItem, AudioChannel.CH3, volume); break;
			case SoundEffect.Teleport	   : Play(Teleport, AudioChannel.CH3, volume); break;
			case SoundEffect.Steps		   : Play(Steps, AudioChannel.CH3, volume); break;
			case SoundEffect.Money		   : Play(Money, AudioChannel.CH4, volume); break;
			case SoundEffect.Error		   : Play(Error, AudioChannel.CH4, volume); break;
			case SoundEffect.Clothes	   : Play(Clothes, AudioChannel.CH4, volume); break;
			case SoundEffect.Saw		   : Play(Saw, AudioChannel.CH2, volume); break;
			case SoundEffect.ChestOpen	   : Play(ChestOpen, AudioChannel.CH4, volume); break;
			case SoundEffect.ChestClose	   : Play(ChestClose, AudioChannel.CH4, volume); break;
			case SoundEffect.Reward	   	   : Play(Reward, AudioChannel.CH4, volume); break;
			case SoundEffect.Fail	   	   : Play(Fail, AudioChannel.CH4, volume); break;
			case SoundEffect.Squash	   	   : Play(Squash, AudioChannel.CH3, volume); break;
			case SoundEffect.Crash	   	   : Play(Crash, AudioChannel.CH3, volume); break;
			case SoundEffect.Impact	   	   : Play(Impact, AudioChannel.CH3, volume); break;
			case SoundEffect.Blades	   	   : Play(Blades, AudioChannel.CH3, volume); break;
			case SoundEffect.Shuriken  : Play(Shuriken, AudioChannel.CH3, volume); break;
			case SoundEffect.Trick  : Play(Trick, AudioChannel.CH3, volume); break;
			case SoundEffect.Notification: Play(Notification, AudioChannel.CH4, volume); break;
			case SoundEffect.CollapsingRocks: Play(CollapsingRocks, AudioChannel.CH4, volume); break;
			case SoundEffect.LavaSprouts: Play(Lava, AudioChannel.CH4, volume); break;
		}
	}

	/// <summary>
	/// PlayOneShot layers the clip over whatever SE3 is already playing instead of replacing it,
	/// and the volume scales the source's own volume.
	/// </summary>
	public void PlayOneShot(AudioClip clip, float volume) {
		SE3.PlayOneShot(clip, volume);
	}
}
