/*
 * Holds named camera presets in an asset; each gives an offset, speed and field of view, which Set
 * overwrites together.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraData : ScriptableObject
{
	public List<CameraSettings> Settings;
}

[System.Serializable]
public class CameraSettings
{
	public string Name;
	public Vector3 Offset;
	public float Speed;
	public float FOW;

	public void Set(Vector3 offset, float fow, float speed)
	{
		Offset = offset;
		Speed = speed;
		FOW = fow;
	}
}
