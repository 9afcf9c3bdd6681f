/*
 * Manages a pool of on-screen markers for wrecks. WrackInfoMarkerController pre-creates inactive
 * marker instances from MarkerPrefab, gives a free one to each wreck passed to AddWrack, and frees
 * it again in DelWrack. Each WrackMarkerDesc pairs one instance's follow component with its
 * WrackInfoMarker, and a null wreck marks it as free. The marker shows its type icon once its
 * wreck is scanned, shows a hint finger while the player has touched fewer than five wrecks, and
 * passes a touch on to the wreck's StartTrack while the player's HP is above zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

/// <summary>
/// Marker UI for one Wreck. Every initialised marker sits in the static Markers list until Delete
/// removes it, or it is destroyed.
/// </summary>
public class WrackInfoMarker : MonoBehaviour
    {
    public Image TrueIcon;
    public Image UnknownIcon;
    [HideInInspector]
    public Wreck itsWrack;
    public GameObject Finger;
    /// <summary>
    /// Shared by all instances; entries are added in Init and removed in Delete or OnDestroy.
    /// </summary>
    public static List<WrackInfoMarker> Markers = new List<WrackInfoMarker>();
    
	// Use this for initialization
	void Start () 
	    {
        
	    }
	
	// Update is called once per frame
	void Update () 
	    {
        if (itsWrack == null) 
            {
            return;
            }

        // TrueIcon is switched on here, once the wreck is scanned; Init switches it off for each
        // new wreck.
        if (itsWrack.isScaned && !TrueIcon.enabled)
            {
            TrueIcon.enabled = true;
            }
	    }

    public void Init(Sprite icon, Wreck wrack)
        {
        itsWrack = wrack;
        Markers.Add(this);
        // The finger shows while the WracksToched stat is below 5, for example shown at 4 and
        // hidden at 5.
        Finger.SetActive(Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.WracksToched) < 5);
        TrueIcon.sprite = icon;
        TrueIcon.enabled = false;
        }

    public void Delete()
        {
        itsWrack = null;
        Markers.Remove(this);
        // The marker is moved far out of view instead of being deactivated here;
        // WrackMarkerDesc.Drop deactivates the object afterwards.
        transform.position = Vector3.one * 1000000;
        }

    void OnDestroy()
        {
        Markers.Remove(this);
        }

    public void StartTrack()
        {
        // The touch is counted before the HP check, so it also counts when the player has no HP
        // left.
        Engine.Instance.Player.AddStats(ActorStatistics.Items.WracksToched, 1);
        PlayerActor player = Engine.Instance.Player;
        if (player.GetHP() > 0)
            {
            if (Finger != null)
                {
                Finger.SetActive(false);
                }

            if (itsWrack != null)
                {
                itsWrack.StartTrack();
                }
            }
        }
    }

public class WrackMarkerDesc 
    {
    public Wreck wreck;
    private UIObjectFollowSceneObject Targeter;
    private WrackInfoMarker Marker;

    public WrackMarkerDesc(Transform new_marker)
        {
        // A null wreck is what FindEmpty looks for when it reuses this slot.
        wreck = null;
        Targeter = new_marker.gameObject.GetComponent<UIObjectFollowSceneObject>();
        Marker = new_marker.gameObject.GetComponent<WrackInfoMarker>();
        }

    public void Setup(Wreck w, Sprite icon)
        {
        wreck = w;
        // AddDesc left the instance inactive, so it is switched on for each new wreck.
        Targeter.gameObject.SetActive(true);
        Targeter.followObject = w.gameObject;
        Marker.Init(icon, w);
        }

    public void Drop(Wreck w)
        {
        if (w == wreck)
            {
            Marker.Delete();
            wreck = null;
           Targeter.gameObject.SetActive(false);
            }
        }
    }


[System.Serializable]
public class WrackTypeIconDesc
    {
    public Wreck.Types Type;
    public Sprite Icon;
    }
public class WrackInfoMarkerController : MonoBehaviour {

    private static WrackInfoMarkerController _instance = null;

    public static WrackInfoMarkerController Instance
        {
        get
            {
            // Looked up on first access, so Instance works before this object's Start has run.
            if (_instance == null)
                {
                _instance = GameObject.FindObjectOfType<WrackInfoMarkerController>();
                }
            return _instance;
            }
        }

    public Transform MarkerPrefab;
    public WrackTypeIconDesc [] Descs;

    private List<WrackMarkerDesc> Markers = new List<WrackMarkerDesc>();


	// Use this for initialization
	void Start () 
	    {
        if (_instance == null)
            {
            _instance = GameObject.FindObjectOfType<WrackInfoMarkerController>();
            }
        // Twenty slots are made up front; FindEmpty adds more on demand.
        for (int i = 0; i < 20; i++)
            {
            AddDesc();
            }
	    }
	
	// Update is called once per frame
	void Update () 
	    {
	    }

    private WrackMarkerDesc FindEmpty()
        {
        for (int i = 0; i < Markers.Count; i++)
            {
            if (Markers[i].wreck == null)
                {
                return Markers[i];
                }
            }
        // When every slot holds a wreck the pool grows by one; slots are never removed.
        return AddDesc();

        }

    private WrackMarkerDesc AddDesc()
        {
        Transform new_marker = Instantiate(MarkerPrefab,transform);
        new_marker.localScale = Vector3.one;
        WrackMarkerDesc desc = new WrackMarkerDesc(new_marker);
        Markers.Add(desc);
        new_marker.gameObject.SetActive(false);
        return desc;
        }

    public void AddWrack(Wreck wrack)
        {
        WrackMarkerDesc desc  = FindEmpty();
        Sprite icon = null;
        
        // The first entry of a matching type wins; with no match the icon stays null.
        for (int i = 0; i < Descs.Length; i++)
            {
            if (Descs[i].Type == wrack.Type)
                {
                icon = Descs[i].Icon;
                break;
                }
            }
        
        desc.Setup(wrack,icon);
        }

    public void DelWrack(Wreck wrack)
        {
        // Every slot is asked, but only slots holding this wreck release it.
        for (int i = 0; i < Markers.Count; i++)
            {
            Markers[i].Drop(wrack);
            }
        }
    }
