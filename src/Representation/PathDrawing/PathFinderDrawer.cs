/*
 * Extends a path toward a hovered cell by routing around cells. A cell already on the path cuts
 * the path back to it. Otherwise PathFinder finds a route from the current end to pos, and
 * PathMdl.Combine appends it. The unchanged path comes back when there is no route or Combine
 * gives null.
 */
using System;
using Model;

namespace Representation.PathDrawing
{
    public class PathFinderDrawer : IDrawer
    {
        public PathMdl DrawTo(PathMdl path, Model.LevelMdl level, Func<CellMdl, bool> passabilityPredicate, IntVec2 pos)
        {
            if (path == null)
                return path;

            PathMdl shortCircuitPath = Utils.ShortCircuit(path, pos);
            if (shortCircuitPath != null)
                return shortCircuitPath;

            // Path find from last point, to the new point.
            PathMdl newPath = PathFinder.Find(path.End, pos, level, passabilityPredicate);

            // No path
            if (newPath == null)
                return path;

            PathMdl finalPath = PathMdl.Combine(path, newPath);

            if (finalPath == null)
                return path;

            return finalPath;
        }
    }
}
