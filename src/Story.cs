//一个故事的进度
public class Story {
	/// <summary>
	/// pass above 0, failCount of 3 or more, or complete of 100 or more reaches an achievement.
	/// </summary>
	public int pass;
	public int failCount;
	public int complete;
}
