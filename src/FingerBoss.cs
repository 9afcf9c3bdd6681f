/*
 * Shows a pointer object after an inventory change when the player clearly outmatches the current
 * level's boss, on levels 1 to 11 of a game with no prestiges; it starts hidden and hides again on
 * disable.
 */
using GameLogicEngine;
using UnityEngine;

public class FingerBoss : MonoBehaviour
{
    public GameObject finger;

	// Use this for initialization
	void Start ()
    {
        Engine.Instance.Player.PlayerInventory.dispatcher.AddListener(OnItemUpdate);
        finger.SetActive(false);
	}

    void OnDestroy()
    {
        Engine.Instance.Player.PlayerInventory.dispatcher.RemoveListener(OnItemUpdate);
    }

    void OnDisable()
    {
        finger.SetActive(false);
    }

    void OnItemUpdate(int msg)
    {
        double strenghtLevel = Engine.Instance.world.GetCurrentLevel().GetData().BossStrenght;
        double strenght = Engine.Instance.Player.GetStrenghtAuto();
        // Example: boss strength 60 and player strength 100 give 60 < 70, so the pointer shows;
        // this handler never hides it.
        if (strenghtLevel < strenght * 0.7 && Engine.Instance.world.CurrentLevel > 0 && Engine.Instance.world.CurrentLevel < 12 && Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0 )
        {
            finger.SetActive(true);
        }
    }
}
