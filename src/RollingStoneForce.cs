/*
 * Each physics step overwrites the rigidbody velocity with Direction times Speed, which is (5,
 * -0.5, 0) with the defaults.
 */
using UnityEngine;

public class RollingStoneForce : MonoBehaviour 
{
	public float Speed = 5;
	public Vector3 Direction = new Vector3(1, -0.1f, 0);

	void FixedUpdate () 
	{
		GetComponent<Rigidbody>().velocity = Direction * Speed;

	}
}
