/*
 * Deactivates its object, or hands it back to the Spawner, a set number of seconds after each
 * enable.
 */
using UnityEngine;

public class DisableAfterSeconds : MonoBehaviour {

    public float seconds;
    private bool canBeDisabled = false;

    public bool useSpawner = false;

    void OnEnable()
    {
        // With useSpawner set, the first enable schedules nothing; later enables schedule only
        // when seconds is positive.
        if((this.canBeDisabled && this.seconds > 0) || this.useSpawner == false)
        {
            Invoke("Disable", this.seconds);
        }
        this.canBeDisabled = true;
    }

    void Disable()
    {
        if (this.useSpawner)
        {
            Spawner.Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
