/// <summary>
/// One grid slot: its position, its data item and its bound cell, which is null while the slot is
/// out of view.
/// </summary>
public class ShowCellData
{
	public int posX;

	public int posY;

	public object data;

	public DragListCell cell;
}
