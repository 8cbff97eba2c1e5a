/*
 * Asset holding the item definitions; GetNames returns one name per item, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemData : ScriptableObject {

	public List<Item> Items;

	public string[] GetNames() {
		string[] names = new string[Items.Count];
		
		for (int i = 0; i < Items.Count; i++) {
			names[i] = Items[i].Name;
		}
		
		return names;
	}
}
