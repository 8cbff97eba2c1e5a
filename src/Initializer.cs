/*
 * Bootstraps the manager and localizer prefabs when a scene is opened directly in a debug build.
 * In release builds, or once a GameManager exists, the object removes itself.
 */
using UnityEngine;

public class Initializer : MonoBehaviour
{
    public GameObject Localizer;
    public GameObject Manager;

    void Awake()
    {
        // In a debug build with no GameManager, the prefabs are created only if no object is
        // tagged Manager. If a tagged object exists, nothing is created and this object stays. In
        // every other case this object is destroyed.
        if (Debug.isDebugBuild && GameManager.Instance == null)
        {
            GameObject existingManager = GameObject.FindGameObjectWithTag("Manager");
            if(existingManager == null)
            {
                GameObject localizer = (GameObject)Instantiate(Localizer,
                                                               Vector3.zero,
                                                               Quaternion.identity);

                GameObject manager = (GameObject)Instantiate(Manager,
                                                               Vector3.zero,
                                                               Quaternion.identity);
                if (Debug.isDebugBuild)
                {
                    manager.name = "000 - Manager";
                    localizer.name = "000 - Localizer";
                }
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
