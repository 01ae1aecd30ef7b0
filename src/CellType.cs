/// <summary>
/// None comes first, so a new Sheet of cell types is empty.
/// </summary>
public enum CellType {
	None,
	Block,
	Clear
}
