using System;
using Model;

namespace Representation.PathDrawing
{
    /// <summary>
    /// Extends a path towards pos over the cells that passabilityPredicate allows.
    /// </summary>
    public interface IDrawer
    {
        PathMdl DrawTo(PathMdl path, LevelMdl level, Func<CellMdl, bool> passabilityPredicate, IntVec2 pos);
    }
}
