using UnityEngine;

/// <summary>
/// Exit panel logic
/// </summary>
public class ExitPanel : MonoBehaviour
{
    /// <summary>
    /// Start deactivates the panel, which sets Armed in OnDisable. The panel's first enable
    /// therefore never saves, and every later one does.
    /// </summary>
    private bool Armed = false;

    void Start()
    {
        gameObject.SetActive(false);
    }


    private void OnEnable()
    {
        if (Armed)
            SaveLoader.Instance.Save(false);
    }


    private void OnDisable()
    {
        Armed = true;
    }

    /// <summary>
    /// UI onClick.
    /// Turns off aoudio, closes game
    /// </summary>
    public void OnExit()
    {
        // The session end is reported before sound stops and the application quits.
        StatEngine.Instance.SessionEnd(true);

        //Mute all audiosources on stage
        AudioSource[] sources = GameObject.FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in sources)
        {
            source.Stop();
        }

        Application.Quit();
    }
}
