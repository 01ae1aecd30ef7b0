namespace Model {
	public class CellMdl {
		public CellType Type;
		/// <summary>
		/// True while an accepted path covers the cell.
		/// </summary>
		public bool Occupied;
		/// <summary>
		/// The live task whose start is here.
		/// </summary>
		public TaskMdl Start;
	}
}
