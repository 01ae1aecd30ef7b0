/// <summary>
/// The four unit step directions, whose order matches the step table in DMath.
/// </summary>
public enum Direction {
	Left,
	Right,
	Down,
	Up
}
