using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A grid of values, stored and enumerated row by row in IntVec2.RangeYX order.
/// </summary>
public class Sheet<T> : IEnumerable<T> {
	readonly IntVec2 size;
	readonly T[] items;

	public Sheet (IntVec2 size) {
		this.size = size;
		items = new T[size.X * size.Y];
	}

	public IntVec2 Size {
		get { return size; }
	}

	public T this[IntVec2 c] {
		get { return items[c.Y * size.X + c.X]; }
		set { items[c.Y * size.X + c.X] = value; }
	}

	public IEnumerator<T> GetEnumerator () {
		return ((IEnumerable<T>)items).GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator () {
		return GetEnumerator();
	}
}
