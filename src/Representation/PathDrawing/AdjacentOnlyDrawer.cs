/*
 * Extends a path one cell at a time. The target cell must pass the predicate. Hovering a cell
 * already on the path cuts the path back to it. Otherwise a step is added only when
 * DMath.FromIntVec2 gives a direction for the offset from the end, and the given path instance is
 * extended and returned.
 */
using System;
using Model;

namespace Representation.PathDrawing
{
    public class AdjacentOnlyDrawer : IDrawer
    {
        public PathMdl DrawTo(PathMdl path, Model.LevelMdl level, Func<CellMdl, bool> passabilityPredicate, IntVec2 pos)
        {
            if (path == null)
                return path;

            CellMdl cell = level.GetCell(pos);
            if (!passabilityPredicate(cell))
                return path;

            PathMdl shortCircuitPath = Utils.ShortCircuit(path, pos);
            if (shortCircuitPath != null)
                return shortCircuitPath;

            // Pos needs to be adjacent from the end.
            IntVec2 offset = pos - path.End;

            Nullable<Direction> newStep = DMath.FromIntVec2(offset);
            if (!newStep.HasValue)
                return path;

            path.Add(newStep.Value);

            return path;
        }
    }
}
