/*
 * Keeps purchasable costumes in one asset list; each entry carries display data, two meshes, a
 * zone and a price, with rotation defaulting to (0, 80, 0).
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CostumeData : ScriptableObject
{
	public List<Costume> Costumes = new List<Costume>();
}

[System.Serializable]
public class Costume
{
	public string      	Id;
	public string 		Name;
	public string 		Sprite;
	public Vector3 		Rotation = new Vector3(0, 80, 0);
	public ZoneType 	Zone;
	public Mesh 		MainMesh;
	public Mesh 		BallMesh;
	public CurrencyType Currency;
	public int 			Cost;
}
