//少女数据，登录时载入，保存时原样写回
public class GirlManage {
	public static readonly GirlManage Instance=new GirlManage();

	/// <summary>
	/// Holds an empty JSON object until login sets the string; this class never parses it.
	/// </summary>
	private string girlStr="{}";

	public void SetGirlStr(string str)
	{
		girlStr=str;
	}

	public string GetGirlStr()
	{
		return girlStr;
	}
}
