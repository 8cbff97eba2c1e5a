/*
 * Restores normal time scale and hides this panel to resume play; it can also play a tick sound.
 */
using UnityEngine;
public class Resume : MonoBehaviour 
{
	public void ResumeNow()
	{
		Time.timeScale = 1.0f;
		gameObject.SetActive(false);
	}
	
	public void PlayTickSound()
	{
		GameManager.Audio.PlaySE(SoundEffect.Jump, 1.0f);
	}
}
