/*
 * Keeps the player's progress and settings in a singleton that is created on first access.
 * Instance loads the saved data as JSON from a file named "Profile" under the persistent data
 * path. If loading gives null, it builds a new Profile with default values instead. Callers change
 * the public fields and then call Save to write the whole object back.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class Profile {
	static Profile instance;

	public int LastOpenLevel;
	public int GlobalHealth;
	public bool UnlimitedGlobalHealth;
	public bool Audio;
	public bool ShowRateApp;

	/// <summary>
	/// The heart time is kept as raw ticks in a private serialized field so it can go through
	/// JsonUtility, and NextHeartTime converts it to and from DateTime.
	/// </summary>
	[SerializeField]
	long nextHeartTimeTicks;

	public Profile () {
		LastOpenLevel = 0;
		GlobalHealth = Configuration.GameSettings.Instance.MaxGlobalHealth;
		nextHeartTimeTicks = DateTime.Now.Ticks;
		Audio = true;
		ShowRateApp = true;
	}

	public static Profile Instance {
		get {
			if (instance == null) {
				Initialize();
			}
			return instance;
		}
	}

	public static void Initialize (out bool resetInvoked) {
		resetInvoked = false;
		
		instance = Load();
		if (instance != null) {
			return;
		}
		instance = new Profile();
	}

	public static void Initialize () {
		bool dummy;
		Initialize(out dummy);
	}

	static Profile Load () {
		try {
			var json = File.ReadAllText(GetProfileFilePath());
			var value = JsonUtility.FromJson<Profile>(json);
			var check = true;
			if (!check) {
				Debug.Log("Profile check failed!");
				return null;
			}
			return value;
		}
		catch (Exception e) {
			Debug.LogWarning(e);
		}
		return null;
	}

	static void Save (Profile value) {
		try {
			File.WriteAllText(GetProfileFilePath(), JsonUtility.ToJson(value));
		}
		catch (Exception e) {
			Debug.LogWarning(e);
		}
	}

	static string GetProfileFilePath () {
		return Path.Combine(Application.persistentDataPath, "Profile");
	}

	public DateTime NextHeartTime {
		get { return new DateTime(nextHeartTimeTicks); }
		set { nextHeartTimeTicks = value.Ticks; }
	}

	public void Save () {
		Save(this);
	}
}
