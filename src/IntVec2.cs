/*
 * An integer 2D vector used for cell coordinates and sheet sizes, with value equality, addition,
 * subtraction and an explicit conversion to Vector2.
 */
using System.Collections.Generic;
using UnityEngine;

public struct IntVec2 {
	public static readonly IntVec2 Zero = new IntVec2(0, 0);

	public int X;
	public int Y;

	public IntVec2 (int x, int y) {
		X = x;
		Y = y;
	}

	/// <summary>
	/// All cells of a sheet of this size, row by row: y outer, x inner.
	/// </summary>
	public static IEnumerable<IntVec2> RangeYX (IntVec2 size) {
		// For size (2, 2) this yields (0, 0), (1, 0), (0, 1), (1, 1), and it yields nothing when
		// either side is zero or negative.
		for (int y = 0; y < size.Y; y++) {
			for (int x = 0; x < size.X; x++) {
				yield return new IntVec2(x, y);
			}
		}
	}

	public static IntVec2 operator + (IntVec2 a, IntVec2 b) {
		return new IntVec2(a.X + b.X, a.Y + b.Y);
	}

	public static IntVec2 operator - (IntVec2 a, IntVec2 b) {
		return new IntVec2(a.X - b.X, a.Y - b.Y);
	}

	public static bool operator == (IntVec2 a, IntVec2 b) {
		return a.X == b.X && a.Y == b.Y;
	}

	public static bool operator != (IntVec2 a, IntVec2 b) {
		return !(a == b);
	}

	public override bool Equals (object obj) {
		return obj is IntVec2 && this == (IntVec2)obj;
	}

	public override int GetHashCode () {
		// Multiplying X by 7919 keeps (1, 0) and (0, 1) apart, and equal vectors always give equal
		// hashes.
		return X * 7919 + Y;
	}

	public static explicit operator Vector2 (IntVec2 v) {
		return new Vector2(v.X, v.Y);
	}
}
