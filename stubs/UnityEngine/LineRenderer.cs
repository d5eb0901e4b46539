// Stand-in for UnityEngine's LineRenderer: keeps its points and end colours (the lightning bolt).
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public void SetPositions(Vector3[] points)
        {
            for (int i = 0; i < points.Length && i < positions.Length; i++)
                positions[i] = points[i];
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }
}
