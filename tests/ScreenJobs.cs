/*
 * Each test logs in, clicks the nav buttons through GameScene.Click, and reads the panels' labels
 * and active states. It also checks the saved file, the server record and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The screens that the nav opens, driven by clicks as a player makes them.
public class ScreenJobs : GameTest
{
	public ScreenJobs() { AndroidLogic.Instance.Login(); }

	[Fact]
	public void AchievementsShowTheirStateAndPayTheirAward()
	{
		// Both strings are saved before a restart and a new login, so that the achievement rows
		// are built from them.
		Save("plotStr", "{\"1\":{\"pass\":1,\"failCount\":2,\"complete\":40}}");
		Save("achvStr", "{\"301\":1}");
		Restart();
		AndroidLogic.Instance.Login();
		GameScene.Click("NavPanel/Btn_Achv");
		string row = "NavPanel/AchvPanel/Panel/Grid/achv_";
		Assert.Equal("通过第一个故事", Label(row + "0/Label"));
		Assert.Equal("+5", Label(row + "0/Add"));
		Assert.True(Shown(row + "0/Get"));
		Assert.True(Shown(row + "1/Value"));
		Assert.Equal("2/3", Label(row + "1/Value"));
		Assert.True(Shown(row + "2/Complete"));
		Assert.False(Shown(row + "2/Get"));

		// Claiming row 0 pays its +5, so 100 gold becomes 105. Achievement 101 is then written to
		// both the file and the server.
		GameScene.Click(row + "0/Get");
		Assert.Equal("105", Label("NavPanel/Top/Gold"));
		Assert.True(Shown(row + "0/Complete"));
		Assert.False(Shown(row + "0/Get"));
		Assert.Contains("\"101\":1", Saved()["achvStr"].ToString());
		Assert.Contains("\"101\":1", Record()["achvStr"].ToString());
	}

	[Fact]
	public void DisclaimerOpensAndCloses()
	{
		GameScene.Click("NavPanel/Btn_About");
		Assert.True(Shown("Btn_Disclaimer"));
		GameScene.Click("Btn_Disclaimer/Btn_Close");
		Assert.False(Shown("Btn_Disclaimer"));
	}

	[Fact]
	public void BallGameDropsABallAndPaysItsBox()
	{
		GameScene.Click("NavPanel/Btn_Ball");
		Assert.False(Shown("NavPanel"));
		Assert.Equal("sound_smallgame", Playing("BGM"));
		Transform[] boxes = Find("BallPanel/boxes").Cast<Transform>().ToArray();
		Assert.Equal("1 1 2 3 5", string.Join(" ", boxes.Select(box => box.Find("price").GetComponent<UILabel>().text)));
		Assert.Equal("10", Label("BallPanel/Top/Num"));
		// After one frame the boxes' x positions match boxPositions. Both lists are sorted before
		// they are compared, so the boxes may sit in any order.
		Engine.Frame();
		Assert.Equal(ViewBall.boxPositions.Select(v => v.x).OrderBy(x => x), boxes.Select(box => box.localPosition.x).OrderBy(x => x));

		// A drop sets the ball's gravity to 0.3, spends one of the 10 balls and stores the new
		// count under the BallGame pref.
		GameScene.Click("BallPanel/Btn");
		Assert.Equal(0.3f, Find("BallPanel/ball").GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal("9", Label("BallPanel/Top/Num"));
		Assert.Equal(9, PlayerPrefs.GetInt("BallGame"));
		Assert.False(Shown("BallPanel/Btn"));
		ViewBall.GetGold(boxes[4].gameObject, "5");
		Assert.Equal("+5", Label("BallPanel/prop/value"));
		Assert.Equal(103, SavedInt("gold"));
		Assert.Equal("103", Record()["gold"].ToString());
		Assert.Equal("103", Label("NavPanel/Top/Gold"));
		Engine.Frame();
		Assert.False(Shown("BallPanel/prop"));

		ViewBall.Reset();
		Assert.Equal(0, Find("BallPanel/Line/ball").GetComponent<Rigidbody2D>().gravityScale);
		// With 1 gold the drop is refused, and the ball count stays at 9.
		PlayerInfo.SetGold(1);
		GameScene.Click("BallPanel/Btn");
		Assert.Equal("啊哦！金砖不够", Label("MsgBox/Label"));
		Assert.Equal("9", Label("BallPanel/Top/Num"));

		// A count of 0 saved before the panel is reopened makes the next drop show the no-balls
		// message.
		PlayerPrefs.SetInt("BallGame", 0);
		GameScene.Click("BallPanel/Btn_Close");
		Assert.True(Shown("NavPanel"));
		GameScene.Click("NavPanel/Btn_Ball");
		GameScene.Click("BallPanel/Btn");
		Assert.Equal("没有多余的球了，明天再来！", Label("MsgBox/Label"));
		GameScene.Click("BallPanel/Btn_Close");
	}
}
