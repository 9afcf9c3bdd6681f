// Stand-in for Vectrosity's VectorLine: a line that holds its points and settings and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }

    public enum Joins
    {
        None
    }

    public class VectorLine
    {
        static Camera camera3D = null;

        string name;
        List<Vector3> points;
        float width;
        List<Color32> colors;
        List<float> widths;

        public Texture texture;
        public Material material;
        public int layer;
        public LineType lineType;
        public Joins joins;
        public bool smoothColor;
        public bool smoothWidth;
        public bool continuousTexture;
        public int drawStart;
        public int drawEnd;

        /// <summary>
        /// This stub only stores its arguments; the Vectrosity constructor also builds the line's
        /// own mesh object, which this one never creates.
        /// </summary>
        public VectorLine(string name, List<Vector3> points, float width)
        {
            this.name = name;
            this.points = points;
            this.width = width;
            drawEnd = points.Count - 1;
        }

        public static void SetCamera3D(Camera camera)
        {
            camera3D = camera;
        }

        public void SetColors(List<Color32> segmentColors)
        {
            colors = segmentColors;
        }

        public void SetWidths(List<float> segmentWidths)
        {
            widths = segmentWidths;
        }

        /// <summary>Nothing is rendered here.</summary>
        public void Draw3D()
        {
        }
    }
}
