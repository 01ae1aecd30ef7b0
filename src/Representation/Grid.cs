/*
 * Maps integer cell coordinates to local positions, with the whole grid centred on the origin.
 */
using UnityEngine;

namespace Representation {
	public class Grid {
		readonly Vector2 cellSize;
		readonly IntVec2 size;

		public Grid (Vector2 cellSize, IntVec2 size) {
			this.cellSize = cellSize;
			this.size = size;
		}

		public Vector2 CellSize {
			get { return cellSize; }
		}

		public Vector2 GetCellCenter (int x, int y) {
			// For a 4-wide grid with cell width 1, x = 0 gives 0 - 2 + 0.5 = -1.5, and x = 3 gives
			// 1.5.
			return Vector2.Scale(cellSize, new Vector2(x - 0.5f * size.X + 0.5f, y - 0.5f * size.Y + 0.5f));
		}

		public Vector2 GetCellCenter (IntVec2 coords) {
			return GetCellCenter(coords.X, coords.Y);
		}

		public Vector2 GetCurvePoint (Vector2 p) {
			var s = (Vector2)size;
			return Vector2.Scale(cellSize, p - 0.5f * s);
		}
	}
}
