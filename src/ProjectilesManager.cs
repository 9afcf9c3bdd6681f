/*
 * Draws many straight projectile streaks as one Vectrosity line. Each ProjectileItem owns a fixed
 * vertex pair, tail at 2*ID and head at 2*ID+1, and the segment between them; the odd segments
 * joining one item's head to the next item's tail are kept at zero width so pairs appear separate.
 * SpawnProjectile hands out a free item, doubling the pool when none is left; Update moves tails
 * and LateUpdate writes dirty items into the shared vertex, color and width lists and redraws.
 * Init must run before any other call.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// One streak tied to a head Transform; the tail stays at the start point until the streak reaches
/// full length, then trails the head at a fixed offset.
/// </summary>
public class ProjectileItem
{
    public int ID = 0;
    public int TailVertexIndex = 0;
    public int HeadVertexIndex = 0;
    public int SegmentIndex = 0;
    public float ProjectileLenth = 0;
    private float WidthModifier = 0;
    public Transform HeadPosition = null;
    public Vector3 TailPosition = Vector3.zero;
    public Vector3 BackOffset = Vector3.zero;
    public bool isEnabled = false;
    public bool isBackUpdated = false;
    public Color ProjectileColor = Color.magenta;

    private float Width = 0.0f;
    public bool isDurty = true;

    public ProjectileItem(int id, float Lenght)
    {
        ID = id;
        ProjectileLenth = Lenght;
        // Example: ID 3 uses tail vertex 6, head vertex 7 and segment 6.
        TailVertexIndex = ID * 2;
        HeadVertexIndex = TailVertexIndex + 1;
        SegmentIndex = TailVertexIndex;
        ProjectileColor = Color.magenta;
    }

    public void Update()
    {
        if (isEnabled)
        {
            // Enabled items are dirtied every frame because their head can move.
            isDurty = true;
            if (!isBackUpdated)
            {
                float dist = (HeadPosition.position - TailPosition).sqrMagnitude;
                // Squared distances are compared to skip a square root; once the streak exceeds
                // its length the offset is frozen, so its direction no longer changes.
                if (dist > ProjectileLenth*ProjectileLenth)
                {
                    isBackUpdated = true;
                    BackOffset = (TailPosition - HeadPosition.position).normalized*ProjectileLenth;
                }
            }
            if (isBackUpdated)
            {
                TailPosition = HeadPosition.position + BackOffset;
            }
        }
    }

    public void UpdateBuffers(ref List<Vector3> vertixies, ref List<Color32> colors, ref List<float> widths)
    {
        // Clear sets HeadPosition to null, so freed items are skipped here and DespawnProjectile
        // hides their segment itself.
        if (isDurty && HeadPosition != null)
        {
            vertixies[HeadVertexIndex] = isEnabled ? HeadPosition.position : Vector3.zero;
            vertixies[TailVertexIndex] = isEnabled ? TailPosition : Vector3.zero;
            colors[SegmentIndex] = ProjectileColor;
            // Width shrinks with distance from the main camera: Width 0.1, modifier 400 and
            // distance 20 give 0.1*400/20 = 2.
            widths[SegmentIndex] = Camera.main != null && HeadPosition != null ?
                Width * WidthModifier / Vector3.Distance(HeadPosition.position, Camera.main.transform.position) : 0.0f;
            isDurty = false;
        }
    }

    public void Init(Color color, Transform head, float width_modifier, float width, float lenght)
    {
        ProjectileColor = color;
        isDurty = true;
        isEnabled = true;
        isBackUpdated = false;
        HeadPosition = head;
        // The tail starts on the head, so the streak grows from zero length.
        TailPosition = head.position;
        WidthModifier = width_modifier;
        Width = width;
        ProjectileLenth = lenght;
    }

    public void Clear()
    {
        isDurty = true;
        isEnabled = false;
        HeadPosition = null;
        isBackUpdated = false;
    }
}


[System.Serializable]
public class ProjectilesManager
{
    public int StartCachedSize = 0;
    public float Lenght = 0;
    public float Width = 0.0f;
    private VectorLine Line;
    public Material material;
    public Texture texture;
    public LayerMask Layer;
    public Camera WorkCamera;

    /// <summary>
    /// An item's index in this list equals its ID.
    /// </summary>
    private List<ProjectileItem> Items;
    /// <summary>
    /// Stack of unused IDs; the last one added is handed out first.
    /// </summary>
    private List<int> FreeItems;
    private List<Vector3> Vertexies;
    private List<float> SegmentsWidth;
    private List<Color32> SegmentsColor;
    private float WidthModifier;
    [SerializeField]
    private int DrawSegments = 0;
    [SerializeField]
    private int TotalSegments = 0;

    public void Init(string name, Camera WorkCamera)
    {
        //Line tail head tail head...
        // The camera given here measures the widths when the inspector left the field unset.
        if (this.WorkCamera == null)
        {
            this.WorkCamera = WorkCamera;
        }
        Items = new List<ProjectileItem>(StartCachedSize);
        FreeItems = new List<int>(StartCachedSize);
        for(int i = 0; i < StartCachedSize; ++i)
        {
            AddItem();
        }
        BuildBuffers();
        // With false the line is not touched, since it is created only below.
        UpdateBuffers(false);
        
        Line = new VectorLine(name, Vertexies, Width);
        Line.texture = texture;
        Line.joins = Joins.None;
        Line.layer = Layer.value;
        Line.lineType = LineType.Continuous;
        Line.smoothColor = false;
        Line.smoothWidth = false;
        Line.SetColors(SegmentsColor);
        Line.material = material;
        VectorLine.SetCamera3D(WorkCamera);
        Line.SetWidths(SegmentsWidth);
    }

    private void AddItem()
    {
        // The new ID equals the current count, so IDs always match list indices.
        int id = Items.Count;
        ProjectileItem item = new ProjectileItem(id, Lenght);
        Items.Add(item);
        FreeItems.Add(id);
    }

    private void BuildBuffers()
    {
        int items = Items.Count;
        int vertexies = Items.Count*2;
        // Example: 4 items give 8 vertices and 7 segments, with item segments 0, 2, 4, 6 and gap
        // segments 1, 3, 5.
        int segments = vertexies - 1;
        TotalSegments = segments;
        
        // Existing lists are only extended, so after growth earlier items keep their data.
        if (Vertexies == null) Vertexies = new List<Vector3>(vertexies);
        while (Vertexies.Count < vertexies)
        {
            Vertexies.Add(Vector3.zero);
        }
        if (SegmentsWidth == null) SegmentsWidth= new List<float>(segments);
        while (SegmentsWidth.Count < segments)
        {
            SegmentsWidth.Add(Width);
        }
        if (SegmentsColor == null) SegmentsColor = new List<Color32>(segments);
        while (SegmentsColor.Count < segments)
        {
            SegmentsColor.Add(Color.white);
        }
        //Separate pairs
        for (int i = 0; i < (segments-1)/2; i++)
        {
            int VertexID = i*2 + 1;
            SegmentsWidth[VertexID] = 0; //Width = 0
            SegmentsColor[VertexID] = Color.magenta;
        }
    }

    private void UpdateBuffers(bool regular_update)
    {
        int draw_start = 0;
        int draw_end = 0;
        for(int i = 0; i < Items.Count; i++)
        {
            ProjectileItem item = Items[i];
            if (item.isDurty)
            {
                // The range runs from the lowest to the highest dirty vertex; draw_end is still
                // zero until the first dirty item is found.
                if (item.TailVertexIndex < draw_start || draw_end == 0) draw_start = item.TailVertexIndex;
                if (item.HeadVertexIndex > draw_end) draw_end = item.HeadVertexIndex;
            }
            // Every item is called, but only dirty ones with a head write anything.
            item.UpdateBuffers(ref Vertexies, ref SegmentsColor, ref SegmentsWidth);
        }
        if (regular_update)
        {
            Line.drawStart = draw_start;
            Line.drawEnd = draw_end;
            // Example: a range from 2 to 7 gives (7-2)/2 = 2.
            DrawSegments = (draw_end - draw_start)/2;
        }
    }

    public int SpawnProjectile(Color color, Transform start_pos)
    {
        // Computed on the first spawn: the on-screen length of one world unit ten units in front of
        // the camera, times 10 and 2.
        if (WidthModifier == 0.0f)
        {
            Vector3 diff_1 = WorkCamera.WorldToScreenPoint(WorkCamera.transform.position + WorkCamera.transform.forward * 10.0f);
            Vector3 diff_2 = WorkCamera.WorldToScreenPoint(WorkCamera.transform.position + WorkCamera.transform.forward * 10.0f +
                                                           WorkCamera.transform.right.normalized);
            // If one unit spans 20 pixels the modifier is 20*10*2 = 400.
            WidthModifier = (diff_1 - diff_2).magnitude * 10.0f*2.0f;
        }
        if (FreeItems.Count == 0)
        {
            // Example: 8 items grow to 16; new IDs go on the free stack, so the highest new ID is
            // handed out first.
            int new_count = Items.Count*2;
            while (Items.Count < new_count)
            {
                AddItem();
            }
            BuildBuffers();
        }
        int itemID = FreeItems[FreeItems.Count - 1];
        FreeItems.RemoveAt(FreeItems.Count - 1);
        ProjectileItem item = Items[itemID];
        item.Init(color, start_pos, WidthModifier, Width, Lenght);
        return itemID;
    }

    public void DespawnProjectile(int id)
    {
        // Out-of-range ids, including -1 from a failed spawn, do nothing.
        if (id < 0 || id >= Items.Count) return;
        ProjectileItem item = Items[id];
        item.Clear();
        // Only width and color are reset; the freed vertices keep their last positions.
        SegmentsWidth[item.SegmentIndex] = 0.0f;
        SegmentsColor[item.SegmentIndex] = Color.magenta;
        FreeItems.Add(id);
    }

    /// <summary>
    /// Needs Update to have run this frame so tails are current before buffers are written.
    /// </summary>
    public void LateUpdate()
    {
        UpdateBuffers(true);
        Line.SetWidths(SegmentsWidth);
        Line.SetColors(SegmentsColor);
        Line.Draw3D();
    }

    public void Update()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].Update();
        }
    }
}
