/*
 * Creates a CellRep for every map coordinate, places it using Grid and links it to the level's
 * cell model. Each cell's mouse events are raised again as OnCellDown and OnCellOver, carrying
 * that cell's coordinates. Grid and Level must be assigned before Start runs.
 */
using UnityEngine;

namespace Representation {
	public class GridRep : MonoBehaviour {
		public GameObject CellPrefab;
		public Transform CellContainer;
		public GridBack GridBack;

		public Grid Grid;
		public Model.LevelMdl Level;
		Sheet<CellRep> cells;

		public event System.Action<IntVec2> OnCellDown;
		public event System.Action<IntVec2> OnCellOver;
		public event System.Action OnCellUp;

		public void Start () {
			Sheet<CellType> map = Level.Config.Map;
			cells = new Sheet<CellRep>(map.Size);
			foreach (var c in IntVec2.RangeYX(map.Size)) {
				var gameObject = Instantiate(CellPrefab);
				gameObject.name = string.Format("({0:D2}, {1:D2})", c.Y, c.X);
				gameObject.transform.SetParent(CellContainer, false);
				gameObject.transform.localPosition = Grid.GetCellCenter(c);
				var cell = gameObject.GetComponent<CellRep>();
				cell.Model = Level.GetCell(c);
				// The lambda captures the loop variable c, so each cell reports its own
				// coordinates.
				cell.DownEvent += () => ActionInvoker.Invoke(OnCellDown, c);
				cell.OverEvent += () => ActionInvoker.Invoke(OnCellOver, c);
				cells[c] = cell;
			}
			GridBack.Grid = Grid;
			GridBack.Map = map;
		}

		public void Update () {
			// Releasing the left button anywhere raises OnCellUp, which carries no coordinate.
			if (Input.GetMouseButtonUp(0)) {
				ActionInvoker.Invoke(OnCellUp);
			}
		}
	}
}
