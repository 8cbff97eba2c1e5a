/*
 * Chooses a costume on each enable. With no equipped id it takes the first costume for the current
 * zone; otherwise it takes the costume matching the equipped id. Its meshes are then applied to
 * the character and ball. SwitchToBall toggles which of the two renders, and ShowCopter toggles
 * the copter object.
 */
using UnityEngine;

public class SuitController : MonoBehaviour
{
    public SkinnedMeshRenderer Jack;
    public MeshFilter Ball;
    public GameObject Copter;

    Costume suit;

    void Start()
    {
        // The ball renderer starts hidden, so the character mesh shows until SwitchToBall(true).
        Ball.GetComponent<Renderer>().enabled = false;
    }

    void OnEnable()
    {

        if (SaveSystem.Armors.CurrentEquipped == string.Empty)
        {
            suit = GameManager.DB.CostumeData.Costumes.Find(x => x.Zone == GameManager.CurrentLevel.Type);
        }
        else
        {
            suit = GameManager.DB.CostumeData.Costumes.Find(x => x.Id == SaveSystem.Player.Armors.CurrentEquipped);
        }

        Jack.sharedMesh = suit.MainMesh;
        Ball.sharedMesh = suit.BallMesh;
    }

    public void SwitchToBall (bool state)
    {
        if (state)
        {
            Jack.enabled = false;
            Ball.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            Jack.enabled = true;
            Ball.GetComponent<Renderer>().enabled = false;
        }
    }

    public void ShowCopter(bool state)
    {
        Copter.SetActive(state);
    }
}
