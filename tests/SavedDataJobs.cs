/*
 * Each test reads DataStr.txt before and after one HTTPSend call, checks the Hashtable passed to
 * that call's callback, and compares the result with GameServer's record for the logged-in ID.
 */
using System;
using System.Collections;
using Xunit;

// HTTPSend's calls on DataStr.txt, each made after a login as the game's screens make them.
public class SavedDataJobs : GameTest
{
	public SavedDataJobs() { AndroidLogic.Instance.Login(); }

	[Fact]
	public void SignGivesThePrizeOfTheDrawnProp()
	{
		// The array is indexed by the drawn propID, so every draw must fall in 0 to 7. A draw of
		// 4, for example, must add 20 gold.
		int[] goldPrize = { 30, 0, 10, 0, 20, 0, 10, 0 };
		for (int i = 0; i < 30; i++)
		{
			int gold = SavedInt("gold"), charm = SavedInt("charm");
			Hashtable answer = null;
			HTTPSend.Sign(table => answer = table);
			int propID = (int)answer["propID"];
			Assert.Equal(gold + goldPrize[propID], SavedInt("gold"));
			// Only prop 3 adds charm (10) and only prop 7 adds charm (20); every other prop leaves
			// charm unchanged.
			Assert.Equal(charm + (propID == 3 ? 10 : propID == 7 ? 20 : 0), SavedInt("charm"));
			Assert.Equal(propID == 1 || propID == 5 ? 5 : 0, answer["phyAdd"]);
			Assert.Equal(SavedInt("gold"), Convert.ToInt32(answer["gold"]));
			Assert.Equal(1, SavedInt("isSign"));
			Assert.Equal(SavedInt("gold").ToString(), Record()["gold"].ToString());
		}
	}

	[Fact]
	public void DataSaveWritesOfflineAndSendsOnline()
	{
		GirlManage.Instance.SetGirlStr("{\"2\":1}");
		PlotManage.Instance.SetPlotStr("{\"2\":{\"pass\":1}}");
		// Offline, only the file takes the new strings, and the server's girlStr keeps "{}".
		Offline();
		HTTPSend.DataSave();
		Assert.Equal("{\"2\":1}", Saved()["girlStr"]);
		Assert.Equal("{\"2\":{\"pass\":1}}", Saved()["plotStr"]);
		Assert.Equal("{}", Record()["girlStr"].ToString());

		Restart();
		GirlManage.Instance.SetGirlStr("{\"3\":1}");
		HTTPSend.DataSave();
		Assert.Equal("{\"3\":1}", Record()["girlStr"].ToString());
		// The plot string saved offline reaches the server on the next online DataSave, along with
		// the girl string set after the restart.
		Assert.Equal("{\"2\":{\"pass\":1}}", Record()["plotStr"].ToString());
	}

	[Fact]
	public void PlotEndRaisesCharmByTheResult()
	{
		PlotManage.Instance.SetPlotStr("{\"1\":{\"complete\":40}}");
		// Each tuple holds a result, a first-pass flag and the range the charm gain must fall in.
		// Result "1" on a first pass gives exactly 30, result "1" otherwise gives 2 to 4, and
		// result "0" gives 1 to 2.
		foreach (var (result, firstPass, min, max) in new[] { ("1", "1", 30, 30), ("1", "0", 2, 4), ("0", "0", 1, 2) })
		{
			int gold = SavedInt("gold"), charm = SavedInt("charm");
			Hashtable answer = null;
			HTTPSend.PlotEnd(result, firstPass, table => answer = table);
			Assert.InRange(SavedInt("charm") - charm, min, max);
			Assert.InRange(SavedInt("gold") - gold, 0, 9);
			Assert.Equal(SavedInt("charm"), Convert.ToInt32(answer["charm"]));
			Assert.Equal("{\"1\":{\"complete\":40}}", Saved()["plotStr"]);
			Assert.Equal(SavedInt("charm").ToString(), Record()["charm"].ToString());
		}
	}

	[Fact]
	public void FAQEndPaysOneGoldAnAnswer()
	{
		Hashtable answer = null;
		HTTPSend.FAQEnd(3, table => answer = table);
		// Three answers pay 3 gold: 100 becomes 103.
		Assert.Equal(103, SavedInt("gold"));
		Assert.Equal(103, Convert.ToInt32(answer["gold"]));
		Assert.Equal("103", Record()["gold"].ToString());
	}

	[Fact]
	public void FullPhyAndPlotCoolCostFiveGold()
	{
		Hashtable answer = null;
		HTTPSend.GirlFullPhy(table => answer = table);
		Assert.Equal("success", answer["result"]);
		Assert.Equal(95, SavedInt("gold"));
		HTTPSend.PlotCool(table => answer = table);
		Assert.Equal("success", answer["result"]);
		Assert.Equal(90, SavedInt("gold"));
		// With 3 gold, below the price of 5, both calls answer "error" and leave the gold at 3.
		Save("gold", 3);
		HTTPSend.PlotCool(table => answer = table);
		Assert.Equal("error", answer["result"]);
		Assert.Equal(3, SavedInt("gold"));
		HTTPSend.GirlFullPhy(table => answer = table);
		Assert.Equal("error", answer["result"]);
		Assert.Equal(3, SavedInt("gold"));
	}

	[Fact]
	public void BuyPropTakesItsPriceOrNothing()
	{
		Hashtable answer = null;
		HTTPSend.BuyProp("3", table => answer = table);
		Assert.Equal("success", answer["result"]);
		Assert.Equal(50, SavedInt("gold"));
		Assert.Equal(50, SavedInt("charm"));
		Assert.Equal("50", Record()["gold"].ToString());

		// With 50 gold left, prop 1 is refused and maxChicken stays 0.
		HTTPSend.BuyProp("1", table => answer = table);
		Assert.Equal("error", answer["result"]);
		Assert.Equal(50, SavedInt("gold"));
		Assert.Equal(0, SavedInt("maxChicken"));
	}
}
