/*
 * Draws every registered TrailHandler as one continuous Vectrosity line whose vertex list doubles
 * when it runs out of room. In each LateUpdate, handlers write their vertices back to back, each
 * starting where the previous one stopped, and the drawn range becomes 0 to the total. Vertices
 * left over from a longer previous frame are zeroed and their segments made clear and zero width.
 * Handlers join and leave through AddHandler and DelHandler; TrailVertex is a poolable point whose
 * age Reinit resets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Reinit resets only the age; Position keeps its old value.
/// </summary>
[System.Serializable]
public class TrailVertex : ICBOPoolObject
{
    public float CurrentLivetime;
    public Vector3 Position;

    public void Reinit()
    {
        CurrentLivetime = 0.0f;
    }
}

public class TrailManager : MonoBehaviour
{
    private VectorLine Line;
    public Material material;
    public Texture texture;
    public LayerMask Layer;
    public Joins JointType;
    public Camera WorkCamera = null;
    public int BufferSize;

    private List<Vector3> Vertexies = null;
    private List<float> SegmentsWidth = null;
    private List<Color32> SegmentsColor = null;

    private float WidthModifier = 0;
    /// <summary>
    /// List order decides which vertex range each handler receives.
    /// </summary>
    private List<TrailHandler> Handlers = new List<TrailHandler>(100);

    public int DrawnVertexies = 0;
    private int LastDrawEnd = 0;

    private static TrailManager _instance = null;

    public static TrailManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TrailManager>();
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start ()
	{
	    Init("TrailManagerLine", WorkCamera);
	}

    public void Init(string name, Camera WorkCamera)
    {
        // On-screen length of one world unit ten units in front of the camera, times 10. It is
        // passed to every handler.
        if (WidthModifier == 0.0f)
        {
            Vector3 diff_1 = WorkCamera.WorldToScreenPoint(WorkCamera.transform.position + WorkCamera.transform.forward * 10.0f);
            Vector3 diff_2 = WorkCamera.WorldToScreenPoint(WorkCamera.transform.position + WorkCamera.transform.forward * 10.0f +
                                                           WorkCamera.transform.right.normalized);
            // Example: 20 pixels per unit gives 200; unlike projectiles there is no extra factor
            // of 2.
            WidthModifier = (diff_1 - diff_2).magnitude*10.0f;
        }

        BuildBuffers();
        // With false the method returns at once, since the line does not exist yet.
        UpdateBuffers(false);

        Line = new VectorLine(name, Vertexies, 0);
        Line.texture = texture;
        Line.joins = JointType;
        Line.layer = Layer.value;
        Line.lineType = LineType.Continuous;
        Line.smoothColor = true;
        Line.smoothWidth = true;
        Line.continuousTexture = true;
        Line.SetColors(SegmentsColor);
        Line.material = material;
        VectorLine.SetCamera3D(WorkCamera);
        Line.SetWidths(SegmentsWidth);
    }

    private void BuildBuffers()
    {
        int items = BufferSize;
        int vertexies = BufferSize;
        // One segment fewer than vertices; segment i joins vertices i and i+1.
        int segments = vertexies - 1;

        if (Vertexies == null) Vertexies = new List<Vector3>(vertexies);
        while (Vertexies.Count < vertexies)
        {
            Vertexies.Add(Vector3.zero);
        }
        if (SegmentsWidth == null) SegmentsWidth = new List<float>(segments);
        while (SegmentsWidth.Count < segments)
        {
            SegmentsWidth.Add(0);
        }
        if (SegmentsColor == null) SegmentsColor = new List<Color32>(segments);
        while (SegmentsColor.Count < segments)
        {
            SegmentsColor.Add(Color.clear);
        }
    }

    private void UpdateBuffers(bool regular_update)
    {
        if (!regular_update) return;
        int draw_start = 0;
        int draw_end = 0;
        // Read before being overwritten, this gives the previous frame's end.
        int last_end = Line.drawEnd;
        for (int i = 0; i < Handlers.Count; i++)
        {
            TrailHandler handler = Handlers[i];
            // Example: buffer 100, draw_end 90 and a 20-vertex stream double the buffer to 200;
            // the loop repeats until the stream fits.
            while (draw_end + handler.GetStreamSize() >= Vertexies.Count)
            {
                BufferSize = BufferSize*2;
                BuildBuffers();
            }
            // The handler returns the index after its last vertex, where the next handler starts.
            draw_end = handler.UpdateBuffers(draw_end, ref Vertexies, ref SegmentsColor, ref SegmentsWidth,
                WidthModifier, WorkCamera);
        }
        /// Hide former buffers
        for(int i = draw_end; i < last_end; i++)
        {
            Vertexies[i] = Vector3.zero;
            if (i > 0)
            {
                SegmentsColor[i - 1] = Color.clear;
                SegmentsWidth[i - 1] = 0;
            }
        }

        Line.drawStart = draw_start;
        Line.drawEnd = draw_end;
        DrawnVertexies = draw_end;
        if (LastDrawEnd > draw_end)
        {
            // The loop includes LastDrawEnd itself and skips indices past the width list.
            for (int i = draw_end; i <= LastDrawEnd; i++)
            {
                if (i > 0 && i < SegmentsWidth.Count) SegmentsWidth[i - 1] = 0.0f;
            }
        }
        LastDrawEnd = draw_end;
    }

    void LateUpdate()
    {
        UpdateBuffers(true);
        Line.SetWidths(SegmentsWidth);
        Line.SetColors(SegmentsColor);
        Line.Draw3D();
    }

    public void AddHandler(TrailHandler handler)
    {
        Handlers.Add(handler);
    }

    public void DelHandler(TrailHandler handler)
    {
        // A removed handler's vertices are hidden by the next LateUpdate, because the total
        // shrinks.
        Handlers.Remove(handler);
    }

    void OnDisable()
    {
        // The next Instance access searches the scene again.
        _instance = null;
    }
}
