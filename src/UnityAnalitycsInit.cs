/*
 * Registers a UnityAnalyticsEngine as a StatEngine writer in Awake. If that fails, the failure
 * goes to Crashlytics with its stack trace and is logged as a warning, and the scene carries on.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Fabric.Crashlytics;

public class UnityAnalitycsInit : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}

    void Awake()
    {
        try {
            StatEngine.Instance.AddWriter(new UnityAnalyticsEngine());
        }
        catch(System.Exception exc)
        {
            Crashlytics.RecordCustomException("UnityAnalytics", "Add to stat engine", exc.StackTrace);
            Debug.LogWarning("Can't add UnityAnalyticsEngine to StatEngine");
        }
    }
    
}
