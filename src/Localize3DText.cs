/*
 * At Start, replaces a TextMesh's text with the localized string for locKey.
 */
using UnityEngine;

public class Localize3DText : MonoBehaviour {
    public string locKey = "danger";

    void Start()
    {
        TextMesh textMesh = GetComponent<TextMesh>(); 		
        textMesh.text = Localization.Get(locKey);        
    }
}
