using UnityEngine;
using System.Collections.Generic;

public class UISimpleButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
	
	/// <summary>
	/// NGUI sends OnClick to this object; every delegate assigned in onClick is run.
	/// </summary>
	public void OnClick()
    {
        EventDelegate.Execute(onClick);
    }	
}
