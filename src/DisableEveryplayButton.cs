/*
 * Whenever the object becomes active, enables its UIButton only if video recording is on in the
 * saved settings. Without a UIButton on the object it does nothing.
 */
using UnityEngine;

using Melmetra.GearJackBH;

public class DisableEveryplayButton : MonoBehaviour {
    UIButton button;

    void Awake()
    {
        button = this.GetComponent<UIButton>();
    }

    void OnEnable()
    {
        if (button == null) return;

        if (SaveSystem.SavedData.Settings.VideoRecording)
        {
            button.isEnabled = true;
        }
        else
        {
            button.isEnabled = false;
        }
    }

}
