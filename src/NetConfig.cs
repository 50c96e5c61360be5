/*
 * Builds every server endpoint by appending a fixed path to one base address. That address is read
 * from the HTTPSERVER environment variable, with a built-in fallback.
 */
using UnityEngine;

/// <summary>
/// Static field initialisers run in declaration order, so HTTPSERVER is set before the endpoint
/// fields that concatenate it.
/// </summary>
public class NetConfig {
	//数据库服务器地址
	private static readonly string HTTPSERVER=System.Environment.GetEnvironmentVariable("HTTPSERVER") ?? "http://203.0.113.10";

	//用户信息
	public static readonly string USRINFO=HTTPSERVER+"/Login/UserInfo/";
	//用户签到
	public static readonly string SIGN=HTTPSERVER+"/Login/Sign/";

	//保存数据
	public static readonly string DATASAVE= HTTPSERVER + "/Game/DataSave/";
	//保存所有数据
	public static readonly string DATASAVEALL= HTTPSERVER + "/Game/DataSaveAll/";
	//剧情结束
	public static readonly string PLOTEND= HTTPSERVER + "/Game/PlotEnd/";
	//魅力恢复
	public static readonly string GIRLFULLPHY= HTTPSERVER + "/Game/GirlPhyFull/";
	//剧情冷却
	public static readonly string PLOTCOOLING= HTTPSERVER + "/Game/PlotCool/";
	//常见问答结束
	public static readonly string FAQEND= HTTPSERVER + "/Game/FAQEnd/";
	//成就奖励
	public static readonly string ACHVAWARD= HTTPSERVER + "/Game/AchvAward/";
	//小游戏奖励
	public static readonly string BALLAWARD= HTTPSERVER + "/Game/BallAward/";

	/// <summary>
	/// Endpoint for buying props, built on the same base address as the others.
	/// </summary>
	public static readonly string BUYPROP = HTTPSERVER + "/Store/BuyProp/";
	//在线服务器领取赠送房钻石测试
	public static readonly string GETGOLD = HTTPSERVER + "/Store/GetGold/";

	//**************Pay callback******
	/////   IOS  //////
	public static readonly string IOSPAY =HTTPSERVER + "/ThirdParty/IOS/pay_callback.php";

	/////   MigPay  //////
	public static readonly string MIGUPay =HTTPSERVER + "/ThirdParty/MiGu/pay_callback.php";

	/////   WoPlayStore  //////
	public static readonly string WOPay =HTTPSERVER + "/ThirdParty/WO/pay_callback.php";

	/////   AiGame  //////
	public static readonly string AiGamePay =HTTPSERVER + "/ThirdParty/AiGame/pay_callback.php";
}
