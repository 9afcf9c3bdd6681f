using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerIniter : MonoBehaviour {
    // Start is called before the first frame update
    void Start()
    {
        AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
		// Second argument names the GameObject that receives the SDK callbacks.
		AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
	public void SendEvents ()
	{
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("test_val1", "USD");
		// Values are strings, so price and quantity are sent as text.
		eventValue.Add("test_val2", "0.99");
		eventValue.Add("test_val3", "1");
		AppsFlyer.trackRichEvent ("af_purchase", eventValue);
	}
}
