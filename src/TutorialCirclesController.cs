/*
 * Plays an expanding-circle highlight over a target RectTransform. Run stores the target, zeroes
 * every circle, shows the first circle and the mask, and sets the running flag. Update then
 * centres all circles and the mask on the target each frame and grows each active circle by Speed
 * per unscaled second. A circle that reaches scale 1 snaps back to zero with a sound. Stop hides
 * every circle and the mask and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;
using TMPro;

public class TutorialCirclesController : MonoBehaviour
{
    public RectTransform[] Circles;
    public RectTransform Mask;
    public float Speed;
    public float DelaySize;
    float delay;
    int i;
    bool Runned;
    RectTransform Target;
    Vector3[] corners = new Vector3[4];

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(!Runned)
        {
            return;
        }

        for (int i = 0; i < Circles.Length; i++)
        {
            RectTransform circle = Circles[i];

            // The centre is the midpoint of corner 0 (bottom-left) and corner 2 (top-right). It is
            // re-read every frame, so the highlight follows a moving target.
            Target.GetWorldCorners(corners);
            Vector3 target = corners[0] + ((corners[2] - corners[0]) * 0.5f);

            circle.position = target;
            Mask.position = target;
        }

        delay -= Time.unscaledDeltaTime;

        for (int i = 0; i < Circles.Length; i++)
        {
            RectTransform circle = Circles[i];

            if (circle.gameObject.activeSelf)
            {
                // Example: with Speed 2, a circle grows from 0 to 1 in half an unscaled second,
                // then pings and restarts. The mask takes the scale of the last active circle in
                // the loop.
                circle.localScale = circle.localScale + (Vector3.one * Time.unscaledDeltaTime * Speed);
                Mask.localScale = circle.localScale;

                if (circle.localScale.x >= 1)
                {
                    circle.localScale = Vector3.zero;
                    Ping();
                }
            }
        }
    }

    void Ping()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.TutorialCircle, GUIAudioManager.Chanel.Common);
    }

    /// <summary>
    /// Needs at least one circle, since Circles[0] is indexed directly. One ping is played for each
    /// circle in the array.
    /// </summary>
    public void Run(RectTransform target)
    {
        Target = target;

        for (int i = 0; i < Circles.Length; i++)
        {
            RectTransform circle = Circles[i];
            circle.localScale = Vector3.zero;
            Mask.localScale = Vector3.one * 0.01f;

            Ping();
        }

        Circles[0].gameObject.SetActive(true);
        Mask.gameObject.SetActive(true);

        delay = DelaySize;
        Runned = true;
    }

    public void Stop()
    {
        for (int i = 0; i < Circles.Length; i++)
        {
            RectTransform circle = Circles[i];
            circle.gameObject.SetActive(false);
        }

        Mask.gameObject.SetActive(false);
        Runned = false;
        i = 0;
    }
}
