/*
 * Offers small actions for a cutscene to call: playing prop animations, showing objects, switching
 * the GUI together with player input, setting the player's speed and playing sounds.
 */
using UnityEngine;

public class CutsceneManager : MonoBehaviour {

	public Animation Verme;
	public Animation Pietre;
	public Animation Cavo;
	public Animation ChristmasTree;
	public GameObject Pianta;
	public GameObject Explosion;

	
	/// Worm
	public void PlayVerme() {
		Verme.gameObject.SetActive(true);
		Verme.Play();
	}
	
	/// Rocks
	public void PlayPietre() {
		Pietre.Play();
		ChristmasTree.Play();
	}

	public void PlayPianta() {
		Pianta.SetActive(true);
	}

	public void ShowExplosion() {
		Explosion.SetActive(true);
	}

	public void PlayCavo() {
		Cavo.Play();
	}


	/// Hide/Show GUI
	public void ShowGUI() {
		GameManager.Input.Enabled = true;
		GameManager.GUI.ShowGUI(true);
	}

	public void HideGUI() {
		// Input is switched off along with the GUI so the player cannot act during the cutscene;
		// ShowGUI turns both back on.
		GameManager.Input.Enabled = false;
		GameManager.GUI.ShowGUI(false);
	}

	/// Setup Player
	public void SetupPlayerSpeed(float speed) {
		GameManager.Player.SetSpeed(speed, true);
	}
	
	/// Sound
	public void StartMusic() {
		// Ambient sound stops before the music starts, so the two do not overlap.
		GameManager.Audio.BGS.Stop();
		GameManager.Audio.BGM.Play();
	}
	
	/// Worm
	public void PlayWormSound() {
		GameManager.Audio.PlaySE(SoundEffect.Monster);
	}
	
	/// Rocks
	public void PlayRockSound() {
		GameManager.Audio.PlaySE(SoundEffect.Rocks);
	}
	
	/// Steps
	public void PlayStepsSound() {
		GameManager.Audio.PlaySE(SoundEffect.Steps, .3f);
	}
	
	/// Jack Scared
	public void JackScared(int n = 1) {
		// Only n equal to 1 turns on the scared animation and warning; any other value turns them
		// off.
		bool scared = n == 1;
		GameManager.Player.Animator.SetBool("Death Sand", scared);
		GameManager.Player.ShowWarning(scared);
	}
}
