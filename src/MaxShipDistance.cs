/*
 * Periodically measures how far the farthest live enemy, and during a boss fight the boss, is from
 * the player, and keeps the largest squared distance in a static field that any code reads through
 * GetSqrMaxDistance.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLogicEngine;
public class MaxShipDistance : MonoBehaviour {
    public float RecalcDelay = 0f;
    static private float SqrMaxDistance = 0;

    // Use this for initialization
    void Start () {
        // Runs the loop on MEC, tied to this GameObject.
        Timing.RunCoroutine(RecalcMaxDistance(), gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void Calc(Transform player, Transform enemy)
    {
        Vector3 d = enemy.position - player.position;
        float sq = d.sqrMagnitude;
        if (sq > SqrMaxDistance)
        {
            SqrMaxDistance = sq;
        }
    }

    IEnumerator<float> RecalcMaxDistance()
    {
        while (true)
        {
            yield return Timing.WaitForSeconds(RecalcDelay);
            // Reset and rescan run with no yield between them, so readers never see a partial
            // value; with no live target the result stays 0.
            SqrMaxDistance = 0;
            Transform player = Engine.Instance.Player.Root.transform;
            for (int i = 0; i < Engine.Instance.world.GetCurrentLevel().Enemies.Count; i++)
            {
                GameLogicEngine.Enemy e = Engine.Instance.world.GetCurrentLevel().Enemies[i];
                if (e.isAlive() && e.GetShipRoot().isActiveAndEnabled)
                {
                    Transform e_tr = e.Root.transform;
                    Calc(player, e_tr);
                }
            }
            if (Engine.Instance.world.GetCurrentLevel().isBossLevel() && Engine.Instance.world.GetCurrentLevel().Boss.Root)
            {
                GameLogicEngine.Enemy e = Engine.Instance.world.GetCurrentLevel().Boss;
                if (e.Root != null && e.isAlive() && Engine.Instance.CurrentState == Engine.JourneyStates.BossFight)
                {
                    Transform e_tr = e.Root.transform;
                    Calc(player, e_tr);
                }
            }
        }
    }

    public static float GetSqrMaxDistance()
    {
        // Adds 10% to the squared value: a farthest enemy 10 units away gives 100, returned as
        // 110.
        return SqrMaxDistance * 1.1f;
    }
}
