/*
 * Stops every AudioSource in the scene and loads the scene at build index 1, either in Start or,
 * when LoadOnStart is false, on a mouse press or touch seen in Update, while keeping the screen
 * from sleeping.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadingControll : MonoBehaviour
    {
    UnityEngine.AsyncOperation ao;
    public SceneFadePanel panel;
    public float MinPause;
    public EnergyBar bar;

    public bool LoadOnStart = true;

    void Start()
        {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (LoadOnStart)
            {
            StartLoad();
            }
        }

    void Update()
        {
        if (!LoadOnStart)
            {
            if ((Input.GetMouseButton(0) || (Input.touchCount > 0)))
                {
                StartLoad();
                }
            }
        try
            {

            }
        catch (Exception e)
            {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("Loading Control", "Exception during loading game", e.StackTrace);
            }
        }

    public void StartLoad()
        {
        Debug.Log("Start load");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // With the flag set, later Update calls skip the input check, so held input does not start
        // the load again.
        LoadOnStart = true;
        AudioSource[] sounds = FindObjectsOfType<AudioSource>();
        foreach (AudioSource s in sounds)
            {
            s.Stop();
            }
        SceneManager.LoadScene(1);
        }
    }
