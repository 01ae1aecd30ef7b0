/*
 * Finds a shortest route between two cells with uniform step costs. CalculateMap marks passable
 * cells with the predicate. It then repeatedly takes the cheapest open, unvisited cell from a
 * linear scan and relaxes its four neighbours, recording each one's predecessor. Find follows
 * those predecessors back from the end to the start, and PathFromReversePoints turns the collected
 * points into a PathMdl of steps.
 */
using System;
using System.Collections.Generic;
using Model;

namespace Representation.PathDrawing
{
    public static class PathFinder
    {
        /// <summary>
        /// Search node: Cost int.MaxValue means unreached, Open means passable, and Prev is the
        /// neighbour it was reached from.
        /// </summary>
        class Cell
        {
            public IntVec2 Position = IntVec2.Zero;
            public int Cost = int.MaxValue;
            public bool Open;
            public bool Visited;
            public Nullable<IntVec2> Prev;
        }

        static bool Valid(IntVec2 pos, Sheet<Cell> map)
        {
            return pos.X >= 0 && pos.Y >= 0 && pos.X < map.Size.X && pos.Y < map.Size.Y;
        }

        /// <summary>
        /// Yields the in-bounds neighbours in the order left, right, below, above; temp is restored
        /// before switching axis.
        /// </summary>
        static IEnumerable<IntVec2> GetAdjacent(IntVec2 pos, Sheet<Cell> map)
        {
            IntVec2 temp = pos;

            temp.X--;
            if (Valid(temp, map))
                yield return temp;
            temp.X += 2;
            if (Valid(temp, map))
                yield return temp;
            temp.X--;

            temp.Y--;
            if (Valid(temp, map))
                yield return temp;
            temp.Y += 2;
            if (Valid(temp, map))
                yield return temp;
        }

        /// <summary>
        /// The points run from end to start. For [(2,0),(1,0),(0,0)] the path starts at (0,0), then
        /// adds the steps (1,0) and (1,0) toward (2,0).
        /// </summary>
        static PathMdl PathFromReversePoints (List<IntVec2> points)
        {
            PathMdl path = new PathMdl(points[points.Count-1]);

            for (int i = points.Count-2; i >= 0; i--) 
            {
                IntVec2 pos = points[i+1];
                IntVec2 prev = points[i];
                path.Add (DMath.FromIntVec2(prev-pos).Value);
            }

            return path;
        }

        /// <summary>
        /// A cell still at int.MaxValue is never chosen, because its cost is never below minCost's
        /// starting value. Ties go to the first cell in enumeration order, and null means the
        /// search is done.
        /// </summary>
        static Cell Next (Sheet<Cell> map)
        {
            Cell min = null;
            int minCost = int.MaxValue;

            foreach (var cell in map)
            {
                if (!cell.Open || cell.Visited || cell.Cost >= minCost)
                    continue;

                minCost = cell.Cost;
                min = cell;
            }

            return min;
        }

        static Sheet<Cell> CalculateMap (IntVec2 start, LevelMdl level, Func<CellMdl, bool> passabilityPredicate)
        {
            IntVec2 size = level.Config.Map.Size;

            Sheet<Cell> map = new Sheet<Cell>(size);

            foreach (var pos in IntVec2.RangeYX(size))
            {
                CellMdl cell = level.GetCell(pos);

                Cell c = new Cell();
                c.Position = pos;
                c.Open = passabilityPredicate(cell);
                map[pos] = c;
            }

            // If the start cell is not Open, Next never picks it, nothing expands, and Find
            // returns null unless end equals start.
            map[start].Cost = 0;

            while (true)
            {
                Cell current = Next (map);

                if (current == null)
                    break;

                IntVec2 currentPos = current.Position;
                current.Visited = true;

                // Every step costs 1, so Cost ends up as the number of steps from start.
                int nextCost = current.Cost + 1;
                foreach (IntVec2 pos in GetAdjacent(currentPos, map))
                {
                    Cell next = map[pos];

                    if (!next.Open)
                        continue;
                    // Only a strictly cheaper cost replaces the predecessor, so the first
                    // neighbour found at equal cost is kept.
                    if (nextCost >= next.Cost)
                        continue;

                    next.Cost = nextCost;
                    next.Prev = currentPos;
                }
            }

            return map;
        }

        public static PathMdl Find(IntVec2 start, IntVec2 end, LevelMdl level, Func<CellMdl, bool> passabilityPredicate)
        {
            Sheet<Cell> map = CalculateMap (start, level, passabilityPredicate);

            // Find the path by recursing through the prev in the map.
            List<IntVec2> reversePoints = new List<IntVec2>();
            reversePoints.Add (end);

            while (true)
            {
                IntVec2 currentPos = reversePoints[reversePoints.Count-1];

                // Reaching start ends the walk; if end equals start, the result is a one-point
                // path.
                if (currentPos == start)
                    return PathFromReversePoints (reversePoints);

                Cell current = map[currentPos];

                // No predecessor means end was closed or unreachable, so there is no path.
                if (!current.Prev.HasValue)
                    break;

                // Add the prev.
                reversePoints.Add(current.Prev.Value);
            }

            return null;
        }
    }
}
