/*
 * Calls a delegate, with its argument if it takes one, only when the delegate is not null.
 */
using System;

public static class ActionInvoker {
	public static void Invoke (Action action) {
		if (action != null) {
			action();
		}
	}

	public static void Invoke<T> (Action<T> action, T arg) {
		if (action != null) {
			action(arg);
		}
	}
}
