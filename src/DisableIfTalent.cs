/*
 * Rolls once at Start against a talent value. On success it activates the given object, disables
 * the given collider and destroys the given behaviour, skipping any that are unset.
 */
using UnityEngine;

public class DisableIfTalent : MonoBehaviour {

    public string Talent;

    public GameObject Object;
    public Collider Collider;
    public MonoBehaviour Behaviour;

    public void Start()
    {
        int random = UnityEngine.Random.Range(0, 100);

        // The roll is 0 to 99, so a value of 30 succeeds 30 times in 100 and a value of 100 always
        // does.
        if (GameManager.DB.Talents[this.Talent].Value > random)
        {

            if (this.Object != null)
            {
                this.Object.SetActive(true);
            }
            if (this.Collider != null)
            {
                this.Collider.enabled = false;
            }
            if (this.Behaviour != null)
            {
                Destroy(this.Behaviour);
            }
        }
    }
}
