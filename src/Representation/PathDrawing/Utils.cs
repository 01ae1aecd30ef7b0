/*
 * Returns null when pos is not a point of the path. Otherwise it rebuilds the path from Start with
 * the first i steps. For points A,B,C and pos B this is Start plus one step.
 */
using Model;

namespace Representation.PathDrawing
{
    public static class Utils
    {
        public static PathMdl ShortCircuit (PathMdl path, IntVec2 pos)
        {
            IntVec2[] points = path.GetPoints();
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i] != pos)
                    continue;

                // Shortcircuit
                Direction[] steps = path.GetSteps();
                path = new PathMdl (path.Start);
                for (int j = 0; j < i; j++) {
                    path.Add (steps[j]);
                }
                return path;
            }

            return null;
        }
    }
}
