/*
 * Holds game-wide settings in one lazily created instance, with five as the default maximum global
 * health.
 */
namespace Configuration {
	public class GameSettings {
		static GameSettings instance;

		public int MaxGlobalHealth = 5;

		public static GameSettings Instance {
			get {
				if (instance == null) {
					instance = new GameSettings();
				}
				return instance;
			}
		}
	}
}
