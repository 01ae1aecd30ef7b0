using System.Linq;
using UnityEngine;
using Model;

namespace Representation
{
    /// <summary>
    /// Draws Model through the cell centres with the LineRenderer beside it. A null Model draws
    /// nothing.
    /// </summary>
    [RequireComponent(typeof(LineRenderer))]
    public class PathRep : MonoBehaviour
    {
        public Grid Grid;
        // The radius as a part of a cell, e.g. 0.3 gives a line 0.6 cells wide.
        public float RadiusNormalized;
        public bool EndCap;
        public PathMdl Model;

        LineRenderer line;

        public void Awake()
        {
            line = GetComponent<LineRenderer>();
        }

        public void SetSortingLayerName(string name)
        {
            line.sortingLayerName = name;
        }

        public void SetColor(Color color)
        {
            line.startColor = color;
            line.endColor = color;
        }

        public void Update()
        {
            IntVec2[] points = Model == null ? new IntVec2[0] : Model.GetPoints();
            line.positionCount = points.Length;
            line.SetPositions(points.Select(p => (Vector3)Grid.GetCurvePoint((Vector2)p + new Vector2(0.5f, 0.5f))).ToArray());
            line.widthMultiplier = 2f * RadiusNormalized * Grid.CellSize.x;
            line.numCapVertices = EndCap ? 4 : 0;
        }
    }
}
