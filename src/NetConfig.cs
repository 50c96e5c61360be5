using UnityEngine;

public class NetConfig {
	//数据库服务器地址
	private const string HTTPSERVER="http://203.0.113.10";

	//用户信息
	public const string USRINFO=HTTPSERVER+"/Login/UserInfo/";
	//用户签到
	public const string SIGN=HTTPSERVER+"/Login/Sign/";

	//保存数据
	public const string DATASAVE= HTTPSERVER + "/Game/DataSave/";
	//保存所有数据
	public const string DATASAVEALL= HTTPSERVER + "/Game/DataSaveAll/";
	//剧情结束
	public const string PLOTEND= HTTPSERVER + "/Game/PlotEnd/";
	//魅力恢复
	public const string GIRLFULLPHY= HTTPSERVER + "/Game/GirlPhyFull/";
	//剧情冷却
	public const string PLOTCOOLING= HTTPSERVER + "/Game/PlotCool/";
	//常见问答结束
	public const string FAQEND= HTTPSERVER + "/Game/FAQEnd/";
	//成就奖励
	public const string ACHVAWARD= HTTPSERVER + "/Game/AchvAward/";
	//小游戏奖励
	public const string BALLAWARD= HTTPSERVER + "/Game/BallAward/";

	public const string BUYPROP = HTTPSERVER + "/Store/BuyProp/";
	//在线服务器领取赠送房钻石测试
	public const string GETGOLD = HTTPSERVER + "/Store/GetGold/";

	//**************Pay callback******
	/////   IOS  //////
	public const string IOSPAY =HTTPSERVER + "/ThirdParty/IOS/pay_callback.php";

	/////   MigPay  //////
	public const string MIGUPay =HTTPSERVER + "/ThirdParty/MiGu/pay_callback.php";

	/////   WoPlayStore  //////
	public const string WOPay =HTTPSERVER + "/ThirdParty/WO/pay_callback.php";

	/////   AiGmae  //////
	public const string AiGamePay =HTTPSERVER + "/ThirdParty/AiGame/pay_callback.php";
}
