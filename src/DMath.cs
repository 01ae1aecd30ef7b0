public static class DMath {
	static readonly IntVec2[] steps = {
		new IntVec2(-1, 0),
		new IntVec2(1, 0),
		new IntVec2(0, -1),
		new IntVec2(0, 1)
	};

	public static IntVec2 ToIntVec2 (Direction direction) {
		return steps[(int)direction];
	}

	/// <summary>
	/// The direction of a unit step, or null for any other offset.
	/// </summary>
	public static Direction? FromIntVec2 (IntVec2 step) {
		int index = System.Array.IndexOf(steps, step);
		if (index < 0) {
			return null;
		}
		return (Direction)index;
	}
}
