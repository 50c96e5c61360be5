/*
 * Runs AndroidLogic.Login under the states GameTest can set: online or offline, a fresh data
 * folder or one holding DataStr.txt, and a forced login as a given user ID. Each test then checks
 * the server's record, the saved file, PlayerPrefs and the nav labels.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LoginJobs : GameTest
{
	[Fact]
	public void FirstLoginOnlineMakesAUserAndRestartKeepsIt()
	{
		AndroidLogic.Instance.Login();
		string id = PlayerInfo.ID;
		Assert.Equal(id, Record()["userID"].ToString());
		Assert.Equal(id, Saved()["userID"]);
		Assert.True(Shown("NavPanel"));
		Assert.Equal("100", Label("NavPanel/Top/Gold"));
		Assert.Equal("0", Label("NavPanel/Top/Charm"));

		// The gold in the file is changed before the restart. After the second login, the server
		// record, PlayerInfo and the label all read 321, which shows that the login sent the saved
		// file up.
		Save("gold", 321);
		Restart();
		AndroidLogic.Instance.Login();
		Assert.Equal(id, PlayerInfo.ID);
		Assert.Equal("321", Record()["gold"].ToString());
		Assert.Equal(321, PlayerInfo.Gold);
		Assert.Equal("321", Label("NavPanel/Top/Gold"));
	}

	[Fact]
	public void FirstLoginOfflineThenOnlineUploadsTheOfflinePlay()
	{
		Offline();
		// Offline, exactly one "respond:" line reaches the console, and the player is kept under
		// ID "-1" with NewPlay set to 1.
		Assert.Single(Regex.Matches(Output(AndroidLogic.Instance.Login), "respond:"));
		Assert.Equal("-1", PlayerPrefs.GetString("ID"));
		Assert.Equal(1, PlayerPrefs.GetInt("NewPlay"));
		Assert.Equal(100, SavedInt("gold"));
		Assert.Equal("100", Label("NavPanel/Top/Gold"));

		Save("gold", 150);
		Save("charm", 7);
		// Restart makes the network reachable again, so this second login runs online and replaces
		// the "-1" ID.
		Restart();
		AndroidLogic.Instance.Login();
		Assert.NotEqual("-1", PlayerInfo.ID);
		Assert.Equal("150", Record()["gold"].ToString());
		Assert.Equal("7", Record()["charm"].ToString());
		Assert.Equal("150", Label("NavPanel/Top/Gold"));
	}

	[Fact]
	public void OfflineWithoutLocalDataForAKnownIDShowsSaveErr()
	{
		// The data folder is still the empty one made by GameTest's constructor, so there is no
		// DataStr.txt for user 10001.
		PlayerInfo.SetID("10001");
		HTTPSend.IsLogin = true;
		Offline();
		AndroidLogic.Instance.ForceLogin = true;
		AndroidLogic.Instance.UserID = "10001";
		AndroidLogic.Instance.Login();
		Assert.True(Shown("MsgBox"));
		Assert.Equal("没有本地存档，请连接网络后重新登录", Label("MsgBox/Label"));
	}

	[Fact]
	public void ForceLoginLogsInAsThatUserOrShowsTheServersError()
	{
		AndroidLogic.Instance.Login();
		string id = PlayerInfo.ID;
		Record()["gold"] = 77;
		// The new data folder holds nothing, so the 77 gold can only come from the server record
		// changed above.
		Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
		AndroidLogic.Instance.ForceLogin = true;
		AndroidLogic.Instance.UserID = id;
		AndroidLogic.Instance.Login();
		Assert.Equal(id, PlayerInfo.ID);
		Assert.Equal("77", Label("NavPanel/Top/Gold"));

		AndroidLogic.Instance.UserID = "999";
		AndroidLogic.Instance.Login();
		Assert.True(Shown("MsgBox"));
		// The failed forced login keeps the earlier ID and leaves the saved gold as it was.
		Assert.Equal("用户不存在：999", Label("MsgBox/Label"));
		Assert.Equal(id, PlayerInfo.ID);
		Assert.Equal(77, SavedInt("gold"));
	}

	[Fact]
	public void SynchronizeAllUploadsTheSavedData()
	{
		AndroidLogic.Instance.Login();
		Save("girlStr", "{\"1\":3}");
		Save("plotStr", "{\"1\":{\"pass\":1}}");
		Save("achvStr", "{\"101\":1}");
		Save("charm", 12);
		Save("gold", 34);
		Save("isSign", 1);
		MsgSend.Instance.SynchronizeAll();
		Assert.Equal("{\"1\":3}", Record()["girlStr"].ToString());
		Assert.Equal("{\"1\":{\"pass\":1}}", Record()["plotStr"].ToString());
		Assert.Equal("{\"101\":1}", Record()["achvStr"].ToString());
		Assert.Equal("12", Record()["charm"].ToString());
		Assert.Equal("34", Record()["gold"].ToString());
		Assert.Equal("1", Record()["isSign"].ToString());
	}
}
