/*
 * Draws a full-screen black overlay for scene transitions and animates its alpha each frame from a
 * state field. FadeOut and FadeIn only set that state; Update then moves the alpha toward 1 or 0.
 * The two Check methods are MEC coroutines that a caller yields on until the matching finished
 * state is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using MEC;

public class SceneFadePanel : MonoBehaviour
{
    public enum States
    {
        FadedOut,
        FadingOut,
        FadedIn,
        FadingIn
    }

    public float FadeSpeed;                                 // the fading speed
    private UnityEngine.Color color = Color.black;

    public States CurrentState;

    private Image image;
    
    private static SceneFadePanel _instance = null;

    /// <summary>
    /// Looked up lazily with FindObjectOfType and cached, so the first access finds whichever panel
    /// is in the scene.
    /// </summary>
    public static SceneFadePanel Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SceneFadePanel>();
            }
            return _instance;
        }
    }

    void Start()
    {
        image = GetComponent<Image>();
        image.enabled = true;
    }
    
    
    void Update()
    {
        if (CurrentState == States.FadingIn)
        {
            // Unscaled time keeps the fade running when Time.timeScale is zero. With a FadeSpeed
            // of 2, a full fade takes about half a second.
            var currentAlpha = Mathf.MoveTowards(image.color.a, 0.0f, FadeSpeed * Time.unscaledDeltaTime);
            color.a = currentAlpha;
            // Writing the black color field replaces whatever RGB the image had and keeps only the
            // new alpha.
            image.color = color;
            if (currentAlpha <= float.Epsilon)
            {
                CurrentState = States.FadedIn;
                // Once the alpha reaches zero the image is disabled, so the transparent overlay
                // stops drawing.
                image.enabled = false;
            }
        }
        
        if (CurrentState == States.FadingOut)
        {
            // Re-enables the image, which a finished fade-in switched off.
            image.enabled = true;
            var currentAlpha = Mathf.MoveTowards(image.color.a, 1.0f, FadeSpeed * Time.unscaledDeltaTime);
            color.a = currentAlpha;
            image.color = color;
            if (currentAlpha >= 1.0f)
            {
                CurrentState = States.FadedOut;
            }
        }
    }
    
    public void FadeOut()
    {
        CurrentState = States.FadingOut;
    }
    
    public void FadeIn()
    {
        CurrentState = States.FadingIn;
    }

    public IEnumerator<float> CheckFadedOut()
    {
        // This polls every 0.1 seconds, so the caller resumes up to that long after the fade ends,
        // and it waits for good if no fade-out is ever started.
        while (CurrentState != States.FadedOut)
        {
            yield return Timing.WaitForSeconds(0.1f);
        }
    }
    
    public IEnumerator<float> CheckFadedIn()
    {
        while (CurrentState != States.FadedIn)
        {
            yield return Timing.WaitForSeconds(0.1f);
        }
    }
}
