/*
 * Runs a timed overload mode for the player: StartOverload switches the player into it, sets game
 * speed to 2 and shows a bar, Update drains the timer and bar, and StopOverload undoes all of it
 * on timeout, death or zero HP.
 */
using UnityEngine;
using GameLogicEngine;

public class NullElementOverloadController : MonoBehaviour {
    private bool started = false;
    private float timer = 0f;
    private float start_timer = 0f;
    public EnergyBar OverloadBar;

	// Use this for initialization
	void Start () {
        Engine.Instance.Player.dispatcher.AddListener(OnPlayerEvent);
    }

    void OnDestroy()
    {
        Engine.Instance.Player.dispatcher.RemoveListener(OnPlayerEvent);
    }
	
	// Update is called once per frame
	void Update () {
        if (started)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                StopOverload();
                return;
            }
            // Fill falls from 1 at start toward 0.
            OverloadBar.ValueF = timer / start_timer;
        }
	}

    public void StartOverload()
    {
        started = true;
        // Duration is 120 scaled by the BattleMadness bonus, then doubled: a bonus of 0.5 gives
        // 120 × 1.5 × 2 = 360.
        timer = (float)(120 * (1 + Engine.Instance.Player.Bonuses.Get(ActorBonuses.BonusTypes.BattleMadness))) * 2;
        start_timer = timer;
        Engine.Instance.Player.StartNullElementOverload();
        TimeTool.SetNormalSpeed(2f);
        OverloadBar.gameObject.SetActive(true);
    }

    public void StopOverload()
    {
        started = false;
        timer = 0f;
        Engine.Instance.Player.StopNullElementOverload();
        TimeTool.SetNormalSpeed(1f);
        OverloadBar.gameObject.SetActive(false);
    }

    void OnPlayerEvent(int data)
    {
        switch ((PlayerActor.EventTypes)data)
        {
            case PlayerActor.EventTypes.Died:
            case PlayerActor.EventTypes.ZeroHP:
                // Keeps a death outside overload from resetting speed.
                if (started)
                {
                    StopOverload();
                }
                break;
        }
    }
}
