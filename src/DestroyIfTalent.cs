/*
 * Rolls once at Start against a talent value from the game database. On success the named script
 * is destroyed and the object becomes breakable. The first trigger or collision with a
 * Player-tagged object then plays a crash sound, spawns particles and destroys this object. On a
 * failed roll both contact handlers do nothing.
 */
using UnityEngine;

public class DestroyIfTalent : MonoBehaviour {

    public string Talent;

    public GameObject Particles;

    private bool triggered = false;
    public MonoBehaviour DestroyScript;

    public void Start ()
    {
        int random = UnityEngine.Random.Range(0, 100);

        // The integer roll is 0 to 99 and must beat value minus one: a value of 50 succeeds on
        // rolls 0 to 48, 49 times in 100.
        if (GameManager.DB.Talents[this.Talent].Value > random + 1)
        {
            this.triggered = true;
            if (this.DestroyScript != null)
            {
                Destroy(this.DestroyScript);
            }
        }
    }

	public void OnTriggerEnter(Collider hit)
    {
        if (this.triggered)
        {
            if (hit.CompareTag("Player"))
            {
                GameManager.Audio.PlaySE(SoundEffect.Crash, 1.0f);
                Instantiate(this.Particles, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }

    public void OnCollisionEnter (Collision hit)
    {
        if (this.triggered)
        {
            if (hit.gameObject.CompareTag("Player"))
            {
                GameManager.Audio.PlaySE(SoundEffect.Crash, 1.0f);
                Instantiate(this.Particles, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }
}
