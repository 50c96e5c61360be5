public class Achv {
	/// <summary>
	/// Not read from the table; set by AchvManage.CheckState and GetAward.
	/// </summary>
	public int id;			//1xx故事通过 2xx故事失败3次 3xx故事完成度100，xx为故事id
	public string des;
	public int award;
	public AchvStatus state;
}
