/*
 * Runs a one-time Firebase Test Lab scenario: a persistent controller creates the manager on
 * Start, and the first Update that sees a testing scenario disables statistics and starts a
 * realtime MEC coroutine. That coroutine keeps stopping the tutorial layer for about 180 unscaled
 * seconds, then logs the time since startup and notifies the harness.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.TestLab;

using MEC;
using UnityEngine;

public class TestLabController : MonoBehaviour
{
    TestLabManager _testLabManager;

    private const int BootTimeTest = 1;
    private const int FrameRateAfterOneSecondTest = 2;
    private const int LoadingGameSceneTest = 3;
    

    public TutorialUILayer tutor_hover;
    /// <summary>
    /// Makes Update start a scenario at most once.
    /// </summary>
    private bool isTestStarted = false;
    // Use this for initialization
    void Start()
    {
        // Keeps this controller and its manager reference across scene loads.
        DontDestroyOnLoad(gameObject);
        _testLabManager = TestLabManager.Instantiate();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_testLabManager.IsTestingScenario || isTestStarted)
        {
            return;
        }
        // Set before dispatch so that later frames return early.
        isTestStarted = true;
        
        StatEngine.Instance.DisableStatistics();

        switch (_testLabManager.ScenarioNumber)
        {
            case BootTimeTest:
                
                    Timing.RunCoroutine(Test3(), Segment.RealtimeUpdate);
                break;
            case FrameRateAfterOneSecondTest:
                
                Timing.RunCoroutine(Test3(), Segment.RealtimeUpdate);
                break;
            case LoadingGameSceneTest:
                Timing.RunCoroutine(Test3(), Segment.RealtimeUpdate);
                break;
            // Any scenario number other than 1, 2 or 3 throws here, once.
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    IEnumerator<float> Test3()
    {
        float TimeToTest = 180;
        while(TimeToTest>0)
        { 
            yield return Timing.WaitForOneFrame;
            // Unscaled time keeps the countdown running when timeScale is zero. At 60 fps, about
            // 10,800 frames pass before the loop ends.
            TimeToTest = TimeToTest - Time.unscaledDeltaTime;
            if(tutor_hover.gameObject.activeSelf)
            {
                tutor_hover.Stop();
            }
        }
        _testLabManager.LogToResults("Time to load tutorial: " + Time.realtimeSinceStartup + "\n");
        _testLabManager.NotifyHarnessTestIsComplete();
    }

    /// <summary>
    /// Does nothing until unscaled time passes afterTime. Time.frameCount then counts frames since
    /// startup.
    /// </summary>
    void CheckFramerate(float afterTime)
    {
        if (Time.unscaledTime > afterTime)
        {
            var s = string.Format("Number frames after {0} seconds: {1}\n", afterTime,
                Time.frameCount);
            _testLabManager.LogToResults(s);

            // We're done, so notify the harness
            _testLabManager.NotifyHarnessTestIsComplete();
        }
    }
}
