/*
 * Drives health bars that follow battle actors. HPBarDesc wraps one bar object: Setup binds an
 * actor, activates the bar and points its follow component at the actor's ship root.
 * HPBarDataGetter on that same object then copies the bound actor's HP percent into the bar every
 * frame. Drop unbinds and hides the bar only when given the actor that is currently bound.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class HPBarDataGetter : MonoBehaviour
{
    IBattleActor WorkActor = null;
    EnergyBar bar;
    Image bar_image;

    void Start()
    {
        bar = GetComponent<EnergyBar>();
        bar_image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update ()
    {
		if(WorkActor != null)
        {
            // Written only while an actor is bound; after SetWorkActor(null) the bar keeps
            // whatever value it last showed.
            bar.ValueF = WorkActor.GetHpPercent();
            if(bar_image)
                bar_image.fillAmount = WorkActor.GetHpPercent();            
        }
	}	

    public void SetWorkActor(IBattleActor actor)
    {
        WorkActor = actor;
    }
}

public class HPBarDesc
{
    EnergyBarFollowObject TargetHP;
    HPBarDataGetter TargetDataGetter;
    EnergyBar Renderer;
    public IBattleActor Actor;

    public HPBarDesc(Transform new_bar)
    {
        Actor = null;        
        TargetDataGetter = new_bar.gameObject.GetComponent<HPBarDataGetter>();
        TargetHP = new_bar.gameObject.GetComponent<EnergyBarFollowObject>();
        Renderer = new_bar.GetComponent<EnergyBar>();
    }

    public void Setup(IBattleActor actor)
    {
        Actor = actor;
        Vector3 new_scale = Vector3.one;
        // Bosses get a bar twice as wide. Others use unit scale, which also resets a bar that is
        // reused after a boss.
        new_scale.x = actor.isBoss() ? 2 : 1;
        TargetHP.transform.localScale = new_scale;
        TargetHP.gameObject.SetActive(true);
        TargetDataGetter.SetWorkActor(Actor);
        TargetHP.followObject = Actor.GetShipRoot().gameObject;
        // Invoked right away after followObject changes, so the follow logic runs for the new ship
        // without waiting for the engine's own LateUpdate pass.
        TargetHP.LateUpdate();
    }

    public void Drop(IBattleActor actor)
    {
        if(Actor == actor)
        {
            Actor = null;            
            TargetHP.gameObject.SetActive(false);
            TargetDataGetter.SetWorkActor(null);            
        }
    }

    public void UpdateMainTarget()
    {
        if (Actor == null)
            return;

        Color new_color = Color.white;
        // The main target's bar is fully opaque, and every other bar is drawn at half alpha.
        new_color.a = Actor.MainTarget() ? 1.0f : 0.5f;

        Renderer.spriteBarColor = new_color;
    }
}
