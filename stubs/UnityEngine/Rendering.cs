// Stand-in for the Unity engine (not Unity): rendering data only. Nothing is drawn; the host reads the data.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object {
	}

	public class Renderer : Component {
		public string sortingLayerName;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear (bool keepVertexLayout) {
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}

		public void SetVertices (List<Vector3> inVertices) {
			vertices = inVertices.ToArray();
		}

		/// <summary>
		/// channel is ignored: any call overwrites uv, which Unity does for channel 0 only.
		/// </summary>
		public void SetUVs (int channel, List<Vector2> uvs) {
			uv = uvs.ToArray();
		}

		/// <summary>
		/// submesh is ignored too; Unity sets only that submesh's triangles.
		/// </summary>
		public void SetTriangles (List<int> inTriangles, int submesh) {
			triangles = inTriangles.ToArray();
		}
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[0];

		public float widthMultiplier;
		public Color startColor;
		public Color endColor;
		public int numCapVertices;

		public int positionCount {
			get { return positions.Length; }
			set { Array.Resize(ref positions, value); }
		}

		public void SetPositions (Vector3[] values) {
			Array.Copy(values, positions, Math.Min(values.Length, positions.Length));
		}

		public Vector3 GetPosition (int index) {
			return positions[index];
		}
	}
}
