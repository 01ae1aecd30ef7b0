/*
 * Looks up kind sprites and subkind colors by index in the shared gameplay settings; the faint
 * overload scales only the alpha, by FaintAlphaMultiplier.
 */
using Configuration;
using UnityEngine;

namespace Representation {
	public static class Kind {
		public static Sprite GetKindStart (int kind) {
			return GameplaySettings.Instance.Kinds[kind].Start;
		}

		public static Sprite GetKindEnd (int kind) {
			return GameplaySettings.Instance.Kinds[kind].End;
		}

		public static Color GetSubkindColor (int subkind) {
			return GameplaySettings.Instance.Subkinds[subkind];
		}

		public static Color GetSubkindColor (int subkind, bool faint) {
			Color color = GetSubkindColor(subkind);
			if (faint) {
				color.a *= GameplaySettings.Instance.FaintAlphaMultiplier;
			}
			return color;
		}
	}
}
