/*
 * Moves several Image fill bars toward one shared 0..1 value. EnergyBar.Update passes ValueF and
 * its color to each EnergyBarDesc, which colors its bar and moves fillAmount toward ValueF at
 * UpgradeSpeed when rising or DowngradeSpeed when falling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class EnergyBarDesc
{
    public Image Bar;
    public bool InheritColor;
    public float DowngradeSpeed = 1.0f;
    public float UpgradeSpeed = 1.0f;
    public Color ownColor = Color.white;

    public void Update(float ValueF, Color color)
    {
        var delta = ValueF - Bar.fillAmount;

        if (InheritColor)
            Bar.color = color;
        else
            Bar.color = ownColor;

        if (Mathf.Abs(delta) > 0)
        {
            // The speed is in fill units per second: at speed 1 with a 0.02 s frame, fill moves at
            // most 0.02, so going from 0 to 1 takes about a second.
            Bar.fillAmount = Mathf.MoveTowards(Bar.fillAmount, ValueF, Time.deltaTime * (delta > 0 ? UpgradeSpeed : DowngradeSpeed));
        }
    }
}

/// <summary>
/// Класс ProgressBar с несколькими полосами
/// </summary>
public class EnergyBar : MonoBehaviour
{
    public EnergyBarDesc[] Bars;
    private int MaxValue;

    [Range(0.0f, 1.0f)]
    public float ValueF;

    public Color spriteBarColor = Color.white;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Bars.Length; i++)
        {
            Bars[i].Update(ValueF, spriteBarColor);
        }
    }

    public void SetValueMax(int value)
    {
        MaxValue = value;
    }

    public void SetValueCurrent(int value)
    {
        // SetValueMax must be called first: a max of 200 and a current value of 50 give 0.25.
        ValueF = value / (float)MaxValue;
    }

}
