//选择：音乐和按钮id
public class SelectObject {
	public int musicId;
	/// <summary>
	/// Button ids, each read with PlotData.GetBtn.
	/// </summary>
	public int[] btns;
}
