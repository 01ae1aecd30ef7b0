/*
 * Draws one grid cell by switching child state objects each frame, based on its model's type and
 * the Highlighted flag, and passes its mouse down and over events to subscribers.
 */
using UnityEngine;

namespace Representation {
	public class CellRep : MonoBehaviour {
		public GameObject StartPrefab;
		public GameObject EndPrefab;
		public GameObject NoneState;
		public GameObject BlockState;
		public GameObject ClearState;
		public GameObject HighlightedState;

		public Model.CellMdl Model;

		public event System.Action DownEvent;
		public event System.Action OverEvent;

		public bool Highlighted;

		public void Awake () {
		}

		public void Start () {
		}

		public void Update () {
			NoneState.SetActive(Model.Type == CellType.None);
			BlockState.SetActive(Model.Type == CellType.Block);
			// A Clear cell shows exactly one of ClearState and HighlightedState; None and Block
			// cells ignore Highlighted.
			ClearState.SetActive(Model.Type == CellType.Clear && !Highlighted);
			HighlightedState.SetActive(Model.Type == CellType.Clear && Highlighted);
		}

		public void OnMouseDown () {
			ActionInvoker.Invoke(DownEvent);
		}

		public void OnMouseOver () {
			ActionInvoker.Invoke(OverEvent);
		}
	}
}
