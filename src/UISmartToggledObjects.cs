/*
 * Ties a UIToggle to lists of objects. On each change, objects in activate take the toggle's value
 * and those in deactivate the opposite, and a menu sound plays. Awake moves the serialized single
 * target into one list when both lists are empty. It then registers the handler, so a UIToggle
 * must be on the same object. A toggle that starts active is forced on when enabled and when
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;

#region UISmartToggledObjects
[AddComponentMenu("NGUI/Interaction/Toggled Objects")]
public class UISmartToggledObjects : MonoBehaviour
{
    public List<GameObject> activate;
    public List<GameObject> deactivate;
    
    // Legacy functionality, kept for backwards compatibility
    [HideInInspector][SerializeField] GameObject target = null;
    [SerializeField][HideInInspector] bool inverse = false;

	UIToggle toggle;

    void Awake ()
    {
        if (target != null)
        {
            if (activate.Count == 0 && deactivate.Count == 0)
            {
                if (inverse) deactivate.Add(target);
                else activate.Add(target);
            }
            else
            {
                target = null;
            }
        }

		toggle = GetComponent<UIToggle>();
		EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void OnEnable()
    {        
        if (toggle.startsActive)
        {
            toggle.value = true;
        }
   
    }
    public void OnDisable()
    {
        if (toggle.startsActive) { toggle.value = true; }
    }   

    public void Toggle()
    {
        // UIToggle.current is only set while the toggle's onChange callbacks run.
        bool state = UIToggle.current.value;

		// When this component is disabled the objects are left alone, but the menu sound still
		// plays.
		if (enabled)
		{
			for (int i = 0; i < activate.Count; ++i) Set(activate[i], state);
            for (int i = 0; i < deactivate.Count; ++i) Set(deactivate[i], !state);
		}
        GameManager.Audio.PlaySE(SoundEffect.Menu);
    }


    void Set (GameObject go, bool state)
    {
        if (go != null)
        {
            NGUITools.SetActive(go, state);
        }
    }
}
#endregion
