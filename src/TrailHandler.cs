/*
 * Records a trail of points behind this object and writes them into shared position, color and
 * width lists supplied by the caller. The handler registers itself with TrailManager while
 * enabled. Each Update adds at most one pooled vertex, either on a VertexSpawnDelay time schedule
 * or after moving VertexSpawnDelay units, then ages live vertices in fractions of Lifetime.
 * Vertices older than 1 are hidden by advancing TailIndex rather than removed, and they go back to
 * the shared pool in OnDisable. UpdateBuffers emits the trail from newest to oldest, and
 * GetStreamSize gives the slot count it may need.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailHandler : MonoBehaviour {
    public enum VertexBornType {
        FromTime,
        FromDistance
    }

    public VertexBornType VertexSpawnType;
    public float VertexSpawnDelay;
    public float Lifetime;
    public float MaxWidth;
    public AnimationCurve WidthData;
    public Gradient ColorData;

    public List<TrailVertex> TrailVertexies = new List<TrailVertex>(100);

    /// <summary>
    /// Set in Start. With Lifetime 2 this is 0.5, so a vertex reaches age 1 after two seconds.
    /// </summary>
    public float OneDivLivetime;

    /// <summary>
    /// Shared by every handler; 10000 vertices are created when the class is first used.
    /// </summary>
    static ObjectPool<TrailVertex> Pool = new ObjectPool<TrailVertex>(10000);

    private float BornTime;

    Vector3 BasePoint;

    /// <summary>
    /// Entries below this index stay in the list but are no longer aged or written.
    /// </summary>
    int TailIndex;

    Transform transform_cache;

    Vector3 tpos = Vector3.zero;

    void Start() {
        OneDivLivetime = 1.0f / Lifetime;
    }

    // Update is called once per frame
    void Update() {
        if (transform_cache == null) {
            transform_cache = transform;
        }

        tpos = transform_cache.position;

        //-- Spawn vertex within time interval
        if (VertexSpawnType == VertexBornType.FromTime) {
            if (Time.time >= BornTime) {
                float frame_diff = Time.time - BornTime;

                TrailVertex vertex = Pool.Spawn();
                // A late frame starts the vertex already aged by its lateness: 0.05 s late with
                // Lifetime 1 gives 0.05.
                vertex.CurrentLivetime = frame_diff * OneDivLivetime;
                vertex.Position = tpos;
                TrailVertexies.Add(vertex);
                // Advances from the scheduled time, not Time.time, so a lagging schedule catches
                // up one vertex per frame.
                BornTime += VertexSpawnDelay;
            }
        }

        //-- Spawn vertex from moved distance
        if (VertexSpawnType == VertexBornType.FromDistance) {
            if ((tpos - BasePoint).sqrMagnitude >= VertexSpawnDelay * VertexSpawnDelay) {
                TrailVertex vertex = Pool.Spawn();
                vertex.CurrentLivetime = 0;
                vertex.Position = tpos;
                TrailVertexies.Add(vertex);

                BasePoint = tpos;
            }
        }


        float liveinc = Time.deltaTime * OneDivLivetime;
        for (int i = TailIndex; i < TrailVertexies.Count; i++) {
            TrailVertex item = TrailVertexies[i];
            item.CurrentLivetime += liveinc;

            // TailIndex ends just past the last vertex found over age 1 in this pass, hiding it
            // and everything before it.
            if (item.CurrentLivetime > 1) {
                TailIndex = i + 1;
            }
        }
    }

    /// <summary>
    /// Starting from the current position and time means FromDistance waits for a full
    /// VertexSpawnDelay of movement, and FromTime spawns on the next Update.
    /// </summary>
    void OnEnable() {
        BasePoint = transform.position;
        BornTime = Time.time;

        TailIndex = 0;

        TrailManager.Instance.AddHandler(this);
    }

    void OnDisable() {
        for (int i = 0; i < TrailVertexies.Count; i++) {
            TrailVertexies[i].CurrentLivetime = 0;
            TrailVertexies[i].Position = Vector3.zero;
            Pool.Despawn(TrailVertexies[i]);
        }

        TrailVertexies.Clear();

        if (TrailManager.Instance != null) {
            TrailManager.Instance.DelHandler(this);
        }
    }

    /// <summary>
    /// Adds a connector point whose preceding segment is clear and zero-width, so separate trails
    /// sharing the buffers are not drawn as joined.
    /// </summary>
    void WriteLink(int vertex_index, ref List<Vector3> vertexies, ref List<Color32> SegmentsColor, ref List<float> SegmentsWidth, Vector3 position) {
        vertexies[vertex_index] = position;

        if (vertex_index >= SegmentsColor.Count) return;

        SegmentsColor[vertex_index - 1] = Color.clear;
        SegmentsWidth[vertex_index - 1] = 0;
    }

    /// <summary>
    /// Segment vertex_index-1 leads from the previous point to this one, and its color and width
    /// come from this point's age.
    /// </summary>
    void WriteVertex(int vertex_index, ref List<Vector3> vertexies, ref List<Color32> SegmentsColor, ref List<float> SegmentsWidth, Vector3 position, float lifetime, float WidthModifier, Camera WorkCamera) {
        vertexies[vertex_index] = position;

        if (vertex_index > 0) {
            if (lifetime <= 1) {
                float segment_width = WidthData.Evaluate(lifetime) * WidthModifier * MaxWidth;


                // Просто применяем скейлинг, который конус по оси камеры
                segment_width = segment_width / Vector3.Distance(WorkCamera.transform.position, position);

                Color color = ColorData.Evaluate(lifetime);
                SegmentsColor[vertex_index - 1] = color;
                SegmentsWidth[vertex_index - 1] = segment_width;
            }
            else {
                SegmentsColor[vertex_index - 1] = Color.clear;
                SegmentsWidth[vertex_index - 1] = 0;
            }
        }
    }

    /// <summary>
    /// Returns the next free index. Example: start 5 with three live vertices writes the link at 5,
    /// the head at 6, vertices at 7–9 and the exit at 10, then returns 11.
    /// </summary>
    public int UpdateBuffers(int start_vertex, ref List<Vector3> vertexies, ref List<Color32> SegmentsColor, ref List<float> SegmentsWidth, float WidthModifier, Camera WorkCamera) {
        if (TrailVertexies.Count == 0) {
            return start_vertex;
        }
        // writing entry
        if (start_vertex > 0) {
            WriteLink(start_vertex++, ref vertexies, ref SegmentsColor, ref SegmentsWidth, tpos);
        }
        // writing head
        WriteVertex(start_vertex++, ref vertexies, ref SegmentsColor, ref SegmentsWidth, tpos, 0, WidthModifier, WorkCamera);

        for (int i = TrailVertexies.Count - 1; i >= TailIndex; i--) {
            WriteVertex(start_vertex++, ref vertexies, ref SegmentsColor, ref SegmentsWidth, TrailVertexies[i].Position, TrailVertexies[i].CurrentLivetime, WidthModifier, WorkCamera);
        }

        //-- write exit
        if (TailIndex < TrailVertexies.Count) {
            // The exit repeats the oldest live vertex's position, with a hidden segment.
            WriteLink(start_vertex++, ref vertexies, ref SegmentsColor, ref SegmentsWidth, TrailVertexies[TailIndex].Position);
        }

        return start_vertex;
    }

    public int GetStreamSize() {
        // Live vertices plus the head, entry and exit slots. For example, 10 vertices with
        // TailIndex 4 reserve 9.
        return TrailVertexies.Count - TailIndex + 3;
    }

}
