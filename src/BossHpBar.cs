using UnityEngine;

public class BossHpBar : MonoBehaviour
{

    private EnergyBar bar;

	// Use this for initialization
	void Start ()
	{
	    bar = GetComponent<EnergyBar>();

	}
	
	// Update is called once per frame
	void Update ()
	{
	    // The bar is refreshed every frame, so it always follows the boss's current health
	    // percentage.
	    bar.ValueF = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Boss.GetHpPercent();
	}
}
