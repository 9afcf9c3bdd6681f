/*
 * Shows a tutorial message with a portrait and position text, typing it out one character at a
 * time on an MEC real-time coroutine. Init plays a sound, clears the old text and kills a
 * still-running typing coroutine before starting a new one. UILayer.OnPauseForAnimation stays true
 * while typing and for FinalDelay after it ends. HintDelay later, the tap-to-continue hint
 * appears.
 */
using System.Collections.Generic;
using System.Text;
using MEC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanelMain : MonoBehaviour
{
    public Image Face;
    public TextMeshProUGUI Position;
    public TextMeshProUGUI Message;

    public float TypeDelay;
    public float FinalDelay;
    public float HintDelay;

    CoroutineHandle ch;

    public TutorialUILayer UILayer;
    public TextMeshProUGUI TapToContinue;

    System.Text.StringBuilder builder = new StringBuilder(512);

    public void Init(Sprite face, string pos, string msg)
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.TutorialPanel, GUIAudioManager.Chanel.Congratulations);

        Face.sprite = face;
        Position.text = pos;
        Message.text = string.Empty;
        // The builder is reused between messages, so it is emptied rather than reallocated.
        builder.Length = 0;
        TapToContinue.enabled = false;

        if (ch.IsValid && ch.IsRunning)
        {
            Timing.KillCoroutines(ch);
        }

        ch = Timing.RunCoroutine(TypeText(msg), Segment.RealtimeUpdate);
    }

    IEnumerator<float> TypeText(string msg)
    {
        UILayer.OnPauseForAnimation = true;

        float last_type = Time.unscaledTime;
        float dt = 0;


        // dt collects how far the typing lags behind one character per TypeDelay; once behind,
        // characters are appended without waiting until dt falls under TypeDelay, so slow frames
        // don't slow the text.
        for (int i = 0; i < msg.Length; i++)
        {
            builder.Append(msg[i]);
            if (dt < TypeDelay)
            {
                Message.text = builder.ToString();
                yield return Timing.WaitForSeconds(TypeDelay);

                // Example: with TypeDelay 0.05, waits that take 0.08 add 0.03 each. After two of
                // them dt is 0.06, so the next character is added without waiting and dt drops to
                // 0.01.
                dt += Time.unscaledTime - last_type - TypeDelay;
                last_type = Time.unscaledTime;
            }
            else
            {
                dt -= TypeDelay;
            }
        }

        Message.text = builder.ToString();

        yield return Timing.WaitForSeconds(FinalDelay);
        UILayer.OnPauseForAnimation = false;

        yield return Timing.WaitForSeconds(HintDelay);
        TapToContinue.enabled = true;
    }
}
