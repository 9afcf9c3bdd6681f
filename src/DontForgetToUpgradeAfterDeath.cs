/*
 * Flashes a TextMeshPro label by sampling a gradient along a sine of unscaled time, so it animates
 * even while time is scaled to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameLogicEngine;

public class DontForgetToUpgradeAfterDeath : MonoBehaviour
{
    public Gradient gradient;
    float CurrentTime;
    public float FlashSpeed;
    TMPro.TextMeshProUGUI text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // Maps the sine's -1..1 onto the gradient's 0..1; enabling resets time, so the flash
        // restarts at 0.5.
        float phase = (Mathf.Sin(CurrentTime) * 0.5f) + 0.5f;
        CurrentTime += Time.unscaledDeltaTime * FlashSpeed;
        text.color = gradient.Evaluate(phase);
    }

    void OnEnable()
    {
        CurrentTime = 0;
    }
}
