using System;
using UnityEngine;

namespace Configuration {
	public class GameplaySettings {
		/// <summary>
		/// The sprites of one kind of task. The art is not in the project, so they stay empty.
		/// </summary>
		[Serializable]
		public class KindSprites {
			public Sprite Start;
			public Sprite End;
		}

		static GameplaySettings instance;

		public KindSprites[] Kinds = { new KindSprites(), new KindSprites() };
		public Color[] Subkinds = { Color.blue, Color.green, Color.yellow };
		public float FaintAlphaMultiplier = 0.4f;
		public float PavedPathAlpha = 0.4f;
		public float ActivePathRadiusNormalized = 0.3f;
		public string ActivePathSortingLayer = "ActivePath";
		public Color CorrectPathColor = Color.white;
		public Color IncorrectPathColor = Color.red;

		public static GameplaySettings Instance {
			get {
				if (instance == null) {
					instance = new GameplaySettings();
				}
				return instance;
			}
		}
	}
}
