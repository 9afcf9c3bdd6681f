/*
 * Shows a localized boss difficulty label on the attached TextMeshPro text and stores the chosen
 * rating as an int in Complexity. The label is refreshed by a coroutine every 0.1 seconds while
 * the object is enabled, and also whenever the player's inventory dispatcher fires. Nothing is
 * refreshed on non-boss levels. The rating compares the player's automatic and manual strength
 * with the boss's manual strength.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class BossComplexity : MonoBehaviour {

    CoroutineHandle handler;
    TextMeshProUGUI text;

    /// <summary>
    /// Stored in Complexity as ints, so the order matters: LevelProgress treats Complexity &gt; 1
    /// as Hard or Impossible.
    /// </summary>
    public enum ComplexityLevel
    {
        Easy,
        Medium,
        Hard,
        Impossible        
    }

    public int Complexity;

	// Use this for initialization
	void Start ()
    {
        // Paired with the RemoveListener in OnDestroy so the inventory never calls back into a
        // destroyed component.
        GameLogicEngine.Engine.Instance.Player.PlayerInventory.dispatcher.AddListener(OnItemsUpdate);
        text = GetComponent<TextMeshProUGUI>();
	}

    void OnDestroy()
    {
        GameLogicEngine.Engine.Instance.Player.PlayerInventory.dispatcher.RemoveListener(OnItemsUpdate);
    }
	
	// Update is called once per frame
	void Update ()
    {
       
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, but the coroutine waits 0.1 seconds before its first
        // DoUpdate, so text has already been fetched by then.
        handler = Timing.RunCoroutine(UpdateText());
    }

    private void OnDisable()
    {
        // Stops refreshing while hidden; OnEnable starts a fresh coroutine.
        if (handler.IsValid)
            Timing.KillCoroutines(handler);
    }

    string GetDifficaltyLevel()
    {
        GameLogicEngine.PlayerActor player = GameLogicEngine.Engine.Instance.Player;
        GameLogicEngine.Enemy boss = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Boss;
        // On level 0, or when the player or boss is missing, the label becomes empty and
        // Complexity keeps its previous value.
        if (player != null && boss != null && GameLogicEngine.Engine.Instance.world.CurrentLevel > 0)
        {
            double auto_strenght = player.GetStrenghtAuto();
            double player_strenght = player.GetStrenghtMatual();
            double boss_strenght = boss.GetStrenghtMatual();

            // Midpoint of automatic and manual strength, e.g. auto 100 and manual 200 give 150.
            double avg_strenght = auto_strenght + (player_strenght - auto_strenght) * 0.5;

            // Checks run in order. With boss 100: manual 95 is Impossible; auto 130 is Easy; auto
            // 90 and manual 120 give avg 105, which is Medium; auto 80 and manual 110 give avg 95,
            // which is Hard.
            if (player_strenght < boss_strenght)
            {
                Complexity = (int)ComplexityLevel.Impossible;
                return I2.Loc.ScriptLocalization.GUI.BossComplexityImpossible;
            }

            if (auto_strenght > boss_strenght * 1.2)
            {
                Complexity = (int)ComplexityLevel.Easy;
                return I2.Loc.ScriptLocalization.GUI.BossComplexityEasy;
            }                
            else
            {
                if (avg_strenght >= boss_strenght)
                {
                    Complexity = (int)ComplexityLevel.Medium;
                    return I2.Loc.ScriptLocalization.GUI.BossComplexityNormal;
                }
                    
                else
                {
                    Complexity = (int)ComplexityLevel.Hard;
                    return I2.Loc.ScriptLocalization.GUI.BossComplexityHard;
                }
                    
            }
                
        }
        else
            return string.Empty;
    }

    void DoUpdate()
    {
        // On non-boss levels the previous label text stays unchanged.
        if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel()) 
            text.text = GetDifficaltyLevel();        
    }
    
    IEnumerator<float> UpdateText()
    {
        while (true)
        {
            yield return Timing.WaitForSeconds(0.1f);
            DoUpdate();
        }
    }

    void OnItemsUpdate(int msg)
    {
        DoUpdate();
    }
    
    
}
