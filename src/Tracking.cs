/// <summary>
/// Reports a PotentiallyRated custom event to Unity Analytics.
/// </summary>
public static class Tracking {
	public static void PotentiallyRated () {
		UnityEngine.Analytics.Analytics.CustomEvent("PotentiallyRated");
	}
}
