/*
 * Builds one mesh of textured quads behind every cell whose type is not None. Each quad normally
 * shows only the InnerRect part of the texture. On a side with no neighbouring non-None cell, the
 * quad grows outward by a margin computed in Start, and its UVs stretch to the texture edge. As a
 * result, the border art appears only along the outline of the shape.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Representation {
	[RequireComponent(typeof(MeshRenderer))]
	[RequireComponent(typeof(MeshFilter))]
	// Starts after GridRep, which sets Grid and Map in its Start.
	[DefaultExecutionOrder(1)]
	public class GridBack : MonoBehaviour {
		public Grid Grid;
		public Sheet<CellType> Map;
		/// <summary>
		/// The inner region of the texture in normalized UV coordinates; whatever lies outside it
		/// is drawn only on exposed sides.
		/// </summary>
		public Rect InnerRect;

		MeshFilter meshFilter;

		List<Vector3> vertices;
		List<Vector2> uvs;
		List<int> indices;

		float outerLeft;
		float outerTop;
		float outerRight;
		float outerBottom;

		public void Awake () {
			meshFilter = GetComponent<MeshFilter>();
			meshFilter.mesh = new Mesh();
			vertices = new List<Vector3>();
			uvs = new List<Vector2>();
			indices = new List<int>();
		}

		public void Start () {
			// Each margin is scaled so that InnerRect spans exactly one cell; for example,
			// InnerRect.xMin 0.25 and width 0.5 with cell width 1 give an outer left margin of
			// 0.5.
			outerLeft = InnerRect.xMin / InnerRect.width * Grid.CellSize.x;
			outerTop = InnerRect.yMin / InnerRect.height * Grid.CellSize.y;
			outerRight = (1f - InnerRect.xMax) / InnerRect.width * Grid.CellSize.x;
			outerBottom = (1f - InnerRect.yMax) / InnerRect.height * Grid.CellSize.y;
			Apply();
		}

		bool Check (IntVec2 cell) {
			if (cell.X < 0 || cell.Y < 0) {
				return false;
			}
			if (cell.X >= Map.Size.X || cell.Y >= Map.Size.Y) {
				return false;
			}
			// Coordinates off the map count as empty, so cells on the map edge also get a border.
			return Map[cell] != CellType.None;
		}

		void Apply () {
			vertices.Clear();
			uvs.Clear();
			indices.Clear();
			int n = 0;
			for (int y = Map.Size.Y - 1; y >= 0; y--) {
				for (int x = 0; x < Map.Size.X; x++) {
					var c = new IntVec2(x, y);
					if (Map[c] == CellType.None) {
						continue;
					}
					var p = Grid.GetCellCenter(c);
					float xMin = p.x - 0.5f * Grid.CellSize.x;
					float yMin = p.y - 0.5f * Grid.CellSize.y;
					float xMax = p.x + 0.5f * Grid.CellSize.x;
					float yMax = p.y + 0.5f * Grid.CellSize.y;
					float uMin = InnerRect.xMin;
					float vMin = InnerRect.yMin;
					float uMax = InnerRect.xMax;
					float vMax = InnerRect.yMax;
					if (!Check(c + new IntVec2(-1, 0))) {
						xMin -= outerLeft;
						uMin = 0f;
					}
					if (!Check(c + new IntVec2(1, 0))) {
						xMax += outerRight;
						uMax = 1f;
					}
					if (!Check(c + new IntVec2(0, -1))) {
						yMin -= outerTop;
						vMin = 0f;
					}
					if (!Check(c + new IntVec2(0, 1))) {
						yMax += outerBottom;
						vMax = 1f;
					}
					vertices.Add(new Vector3(xMin, yMin));
					vertices.Add(new Vector3(xMax, yMin));
					vertices.Add(new Vector3(xMin, yMax));
					vertices.Add(new Vector3(xMax, yMax));
					uvs.Add(new Vector2(uMin, vMin));
					uvs.Add(new Vector2(uMax, vMin));
					uvs.Add(new Vector2(uMin, vMax));
					uvs.Add(new Vector2(uMax, vMax));
					// Two triangles per quad, sharing vertices n+1 and n+2.
					indices.Add(n);
					indices.Add(n + 2);
					indices.Add(n + 1);
					indices.Add(n + 2);
					indices.Add(n + 3);
					indices.Add(n + 1);
					n += 4;
				}
			}
			var mesh = meshFilter.mesh;
			mesh.Clear(false);
			mesh.SetVertices(vertices);
			mesh.SetUVs(0, uvs);
			mesh.SetTriangles(indices, 0);
		}
	}
}
