/*
 * Shows floating health bars for battle actors and the player's own bar, from one scene object
 * reached through the lazy static Instance. It keeps a growing pool of bar descriptors: Start
 * pre-builds 20, AddActor reuses one whose Actor is null or builds another, and DelActor hands the
 * actor to every descriptor's Drop. Engine events, heard between Start and OnDestroy, show and
 * bind the player bar when a battle or boss fight starts and hide and unbind it when one ends, and
 * tell every pooled bar when the main target changes.
 */
using GameLogicEngine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HPBarsController : MonoBehaviour 
{
    private static HPBarsController _instance = null;
    public static HPBarsController Instance
    {
        get
        {
            // The lookup runs only while the cache is empty, so the scene is searched once and
            // later calls get the stored reference.
            if (_instance == null)
            {
                _instance = (HPBarsController)FindObjectOfType(typeof(HPBarsController));
            }
            return _instance;
        }
    }
    public Transform HPBarPrefab;

    public EnergyBarFollowObject PlayerHP;
    public HPBarDataGetter PlayerDataGetter;
    
    // Use this for initialization
    void Start()
    {
        // Paired with the RemoveListener in OnDestroy, so a destroyed controller is not called by
        // the engine's dispatcher.
        Engine.Instance.dispatcher.AddListener(EngineEventsHandler);

        // Pre-creating 20 bars means the first 20 AddActor calls reuse these instead of
        // instantiating during play.
        for (int i = 0; i < 20; i++)
            AddDesc();
    }

    void OnDestroy()
    {
        Engine.Instance.dispatcher.RemoveListener(EngineEventsHandler);
    }
	
	// Update is called once per frame
	void Update()
    {
		
	}

    private List<HPBarDesc> Bars = new List<HPBarDesc>();

    /// <summary>
    /// Поиск не задействованного десриптора
    /// </summary>
    private HPBarDesc FindEmpty()
    {
        // A descriptor counts as free when its Actor is null; the first free one in list order is
        // returned.
        for (int i = 0; i < Bars.Count; i++)
            if (Bars[i].Actor == null)
                return Bars[i];

        return AddDesc();
    }

    /// <summary>
    /// Добавление ещё одного дескриптора
    /// </summary>
    private HPBarDesc AddDesc()
    {
        // New bars are children of this controller and are parked at a far-off point until a
        // descriptor is set up.
        Transform t = Instantiate<Transform>(HPBarPrefab, Vector3.one * 1000000.0f, Quaternion.identity, transform);
        // Resets scale relative to the parent, which the parented Instantiate does not do on its
        // own.
        t.localScale = Vector3.one;
        t.position = Vector3.one * 1000000.0f;
        HPBarDesc desc = new HPBarDesc(t);

        Bars.Add(desc);

        return desc;
    }

    /// <summary>
    /// Добавление юнита. Если свободных ячеек нет, то создастся новый.
    /// </summary>
    public void AddActor(IBattleActor actor)
    {
        HPBarDesc desc = FindEmpty();
        desc.Setup(actor);
    }

    /// <summary>
    /// Изъятие юнита
    /// </summary>
    public void DelActor(IBattleActor actor)
    {
        // Every pooled bar receives the actor, so the lookup of which bar holds it is left to each
        // descriptor's Drop.
        for (int i = 0; i < Bars.Count; i++)
        {
            Bars[i].Drop(actor);
        }
    }

    private void EngineEventsHandler(int event_type)
    {

        switch ((Engine.EventTypes)event_type)
        {
            case Engine.EventTypes.Battle_EnterState:
            case Engine.EventTypes.BossFight_EnterState:
                {
                    PlayerHP.gameObject.SetActive(true);
                    PlayerHP.followObject = Engine.Instance.Player.Root.gameObject;
                    PlayerDataGetter.SetWorkActor(Engine.Instance.Player);
                }
                break;

            case Engine.EventTypes.Battle_EndState:
            case Engine.EventTypes.BossFight_EndState:
                {
                    PlayerHP.gameObject.SetActive(false);
                    PlayerDataGetter.SetWorkActor(null);
                }
                break;

            case Engine.EventTypes.MainTargetChanged:
                {
                    for (int i = 0; i < Bars.Count; i++)
                        Bars[i].UpdateMainTarget();
                }
                break;
        }
    }


}
