using UnityEngine;

using Prime31;

using UnityEngine.Analytics;
using System.Collections.Generic;

public class Setup : MonoBehaviour
{
    public CostumesWindow CostumesWindow;
    public TalentsWindow TalentsWindow;
    public TauntsWindow TauntsWindow;

	public AndroidStore AndroidStore;

	void Awake()
	{
        Utility.SetFrameRate(60);
        Utility.PreAllocateMemory(1024);

        // Initialize our IAP platform
        // Using null means Unibill will look for a UnibillSettings file.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.Initialise(null);

		SaveSystem.InitializeOrLoad();

#if UNITY_ANDROID
        if (!PlayGameServices.isSignedIn())
            PlayGameServices.authenticate();
#endif
		
		Utility.SetGameLanguage(Application.systemLanguage.ToString());
	}

    void Start()
    {
		GameManager.GUI.ShowLogo();

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("type", SystemInfo.deviceModel);
        parameters.Add("system", SystemInfo.operatingSystem);
        parameters.Add("memory", SystemInfo.systemMemorySize);
        parameters.Add("gpu_memory", SystemInfo.graphicsMemorySize);

        Analytics.CustomEvent("deviceInfo", parameters);

        TalentsWindow.PopulateGrid();
        CostumesWindow.PopulateGrid();
        TauntsWindow.PopulateGrid();
    }

    void OnDestroy()
    {
        Unibiller.onBillerReady -= onBillerReady;
    }

    private void onBillerReady(UnibillState state) 
    {
        if (Debug.isDebugBuild)
            Debug.Log("onBillerReady:" + state);	
    }
}
