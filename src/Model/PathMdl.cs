using System.Collections.Generic;
using System.Linq;

namespace Model {
	/// <summary>
	/// A start cell and unit steps from it.
	/// </summary>
	public class PathMdl {
		readonly IntVec2 start;
		readonly List<Direction> steps = new List<Direction>();
		IntVec2 end;

		public PathMdl (IntVec2 start) {
			this.start = start;
			end = start;
		}

		public IntVec2 Start {
			get { return start; }
		}

		public IntVec2 End {
			get { return end; }
		}

		public void Add (Direction step) {
			steps.Add(step);
			end += DMath.ToIntVec2(step);
		}

		public Direction[] GetSteps () {
			return steps.ToArray();
		}

		/// <summary>
		/// Start, then one point after each step.
		/// </summary>
		public IntVec2[] GetPoints () {
			var points = new IntVec2[steps.Count + 1];
			points[0] = start;
			for (int i = 0; i < steps.Count; i++) {
				points[i + 1] = points[i] + DMath.ToIntVec2(steps[i]);
			}
			return points;
		}

		/// <summary>
		/// Null when second does not start at first's end, or when the joined path would visit a cell
		/// twice.
		/// </summary>
		public static PathMdl Combine (PathMdl first, PathMdl second) {
			if (second.Start != first.End) {
				return null;
			}
			var path = new PathMdl(first.Start);
			foreach (var step in first.steps.Concat(second.steps)) {
				path.Add(step);
			}
			if (path.GetPoints().Distinct().Count() != path.steps.Count + 1) {
				return null;
			}
			return path;
		}
	}
}
