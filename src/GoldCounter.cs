/*
 * Displays one of the player's currency values as text, chosen by Type and wrapped in Prefix and
 * Postfix. The string is rebuilt every frame by reading the engine's player directly rather than
 * waiting for change events. The font size is also scaled each frame by AnimationValue, measured
 * against the size captured at Start.
 */
using System.Text;
using TMPro;
using UnityEngine;
using GameLogicEngine;

public class GoldCounter : MonoBehaviour
{
    public enum CounterType
    {
        Gold,
        Tokens,
        Gems,
        PreTokens,
        OfficerMedals,
        PreNullElements,
    };

    public CounterType  Type;

    private TextMeshProUGUI text;
    private float FontSize;

    /// <summary>
    /// Multiplier on the font size read at Start; at 1 the text keeps its authored size, and at 1.5
    /// a 20-point label renders at 30.
    /// </summary>
    public float AnimationValue = 1.0f;

    private StringBuilder builder = new StringBuilder(128);
    public string Prefix = string.Empty;
    public string Postfix = string.Empty;
    // Use this for initialization
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
        text.text = UpdateStr();
        // Captured once so later frames scale from the authored size; reading text.fontSize each
        // frame would compound the previous frame's scaling.
        FontSize = text.fontSize;
    }

    // Update is called once per frame
    void Update()
    {
        text.text = UpdateStr();
        text.fontSize = FontSize * AnimationValue;
    }

    string UpdateStr()
    {
        string valueStr = string.Empty;
        switch(Type)
        {
            case CounterType.Gold:
                valueStr = GameLogicEngine.Engine.Instance.Player.Money.ValueStr;
                break;

            case CounterType.Tokens:
                valueStr = GameLogicEngine.Engine.Instance.Player.Tokens.ValueStr;
                break;

            case CounterType.Gems:
                valueStr = GameLogicEngine.Engine.Instance.Player.GetHardCurrencyValStr();
                break;

            case CounterType.PreTokens:
                valueStr = GameLogicEngine.Engine.Instance.Player.PreTokens.ValueStr;
                break;

            case CounterType.OfficerMedals:
                valueStr = GameLogicEngine.Engine.Instance.Player.OfficerMedals.ValueStr;
                break;

            case CounterType.PreNullElements:
                valueStr = GameLogicEngine.Engine.Instance.Player.PreNullElements.ValueStr;
                break;

            default:
                valueStr = "ERROR: Unknown case";
                break;
        }

        // The builder is reused across frames, and its length is reset instead of allocating a new
        // one. A null value string leaves just Prefix followed by Postfix.
        builder.Length = 0;
        builder.Append(Prefix);
        if(valueStr != null)
            builder.Append(valueStr);
        builder.Append(Postfix); 

        return builder.ToString();
    }
}
