/*
 * MapOnly accepts clear cells even when occupied; MapAndContents also requires them to be
 * unoccupied.
 */
using System;
using Model;

namespace Representation.PathDrawing
{
    public static class Predicates
    {
        public static bool MapOnly (CellMdl cell)
        {
            return cell.Type == CellType.Clear;
        }

        public static bool MapAndContents (CellMdl cell)
        {
            return cell.Type == CellType.Clear && !cell.Occupied;
        }
    }
}
