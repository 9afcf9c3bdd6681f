/*
 * Drives the death screen. Run shows the panel, places a death model at the player's ship position
 * and rotation, and raises the death camera's priority. Update counts two timers down each frame:
 * it hides the model once the blow timer runs out and shows the countdown while it is not
 * negative. Stop undoes Run's UI and camera changes. OnAnimationEnd starts a coroutine that moves
 * the engine to BattleBegin.
 */
using Cinemachine;
using GameLogicEngine;
using TMPro;
using UnityEngine;

/// <summary>
/// Death panel logic.
/// </summary>
public class DeathInfoPanel : MonoBehaviour {

    public static DeathInfoPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<DeathInfoPanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Preps components
    /// </summary>
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        anim = GetComponent<Animation>();
        rndr = GetComponent<CanvasRenderer>();
        // The components are cached before the panel deactivates itself, because Update and Run
        // use them; Run must be called to show the panel.
        gameObject.SetActive(false);
    }

    private static DeathInfoPanel _instance;

    public TextMeshProUGUI Timer;
    public float alpha;
    Animation anim;
    public GameObject ButtonPanel;
    CanvasRenderer rndr;
    float time;
    float time_to_blow;

    public float MaxTime;
    public GameObject PlayerDeathModel;
    public CinemachineVirtualCamera DeathCamera;
    public float TimeToBlow;

    /// <summary>
    /// Sets alpha, counts down the timers
    /// </summary>
    void Update()
    {
        rndr.SetAlpha(alpha);

        time -= Time.deltaTime;
        time_to_blow -= Time.deltaTime;

        if (time_to_blow <= 0.0f && PlayerDeathModel.activeSelf)
        {
            PlayerDeathModel.SetActive(false);
        }

        Timer.enabled = time >= 0.0f;

        if (Timer.enabled)
        {
            // "F0" prints whole seconds with rounding, e.g. 4.6 shows as 5.
            Timer.text = time.ToString("F0");
        }
    }

    public void Run()
    {
        ButtonPanel.SetActive(false);

        gameObject.SetActive(true);
        anim.Play();

        PlayerDeathModel.transform.position = GameLogicEngine.Engine.Instance.Player.GetShipRoot().transform.position;
        PlayerDeathModel.transform.rotation = GameLogicEngine.Engine.Instance.Player.GetShipRoot().transform.rotation;
        PlayerDeathModel.SetActive(true);
        // Priority 50 here against 0 in Stop switches between this camera and others.
        DeathCamera.Priority = 50;
        time = MaxTime;
        time_to_blow = TimeToBlow;
    }

    public void Stop()
    {
        ButtonPanel.SetActive(true);
        gameObject.SetActive(false);
        DeathCamera.Priority = 0;
        anim.Stop();
    }

    public bool isActive()
    {
        return gameObject.activeSelf;
    }

    public void OnAnimationEnd()
    {
        MEC.Timing.RunCoroutine(EngineSupportClass.Instance.StateTimer(Engine.JourneyStates.BattleBegin, 0f), "ESC");
    }
}
