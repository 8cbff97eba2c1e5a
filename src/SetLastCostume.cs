/*
 * Each time it is enabled, copies the player's current suit mesh and cross-fades its Animator to
 * the equipped taunt.
 */
using UnityEngine;

public class SetLastCostume : MonoBehaviour
{
	public SkinnedMeshRenderer Mesh;
	public Animator Anim;
	
	public void OnEnable()
	{
		Mesh.sharedMesh = GameManager.Player.SuitController.Jack.sharedMesh;
		Anim.CrossFade(SaveSystem.Taunts.CurrentEquipped, 1);
	}
}
