/*
 * Holds a shop item id as a public field, with no behaviour of its own.
 */
using UnityEngine;
public class ShopButton : MonoBehaviour 
{
	public string Id;
}
