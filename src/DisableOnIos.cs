/*
 * Declares an empty Awake, so the component has no effect on its object.
 */
using UnityEngine;

public class DisableOnIos : MonoBehaviour 
{
	public void Awake () 
	{
	}
}
