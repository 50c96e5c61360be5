/*
 * Drives the choice panel as a player would. ViewChoose.Open fills the panel for one choice, and a
 * click on one of its buttons closes the panel and moves the dialog to that button's step. The
 * test then reads the panel, the dialog label, the effect objects and the clips on Logic's audio
 * sources.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChooseJob : GameTest
{
	/// <summary>
	/// Only active buttons count, so any button left over from an earlier choice must be hidden for
	/// the name checks to pass.
	/// </summary>
	private static Transform[] ShownButtons() { return Find("GamePanel/ChoosePanel/Btns").Cast<Transform>().Where(b => b.gameObject.activeSelf).ToArray(); }

	[Fact]
	public void ChoiceShowsItsButtonsShuffledAndJumpsToTheChosenStep()
	{
		// Choice 2 is opened first to show that Open(1) hides the other choice's buttons:
		// afterwards exactly 101, 102 and 103 are active.
		ViewChoose.Open(2);
		ViewChoose.Open(1);
		Assert.Equal("music_1", Playing("BGM"));
		Assert.Equal(new[] { "101", "102", "103" }, ShownButtons().Select(b => b.name).OrderBy(n => n));
		Assert.Equal(new[] { -140f, -70f, 0f }, ShownButtons().Select(b => b.localPosition.y).OrderBy(y => y));
		Assert.Equal("陪她去看海", Label("GamePanel/ChoosePanel/Btns/101/Label"));
		Assert.Equal("说自己很忙", Label("GamePanel/ChoosePanel/Btns/102/Label"));
		// If the order never changed, all 20 joined strings would be equal and Distinct would
		// count 1.
		Assert.True(Enumerable.Range(0, 20).Select(i => { ViewChoose.Open(1); return string.Join(",", ShownButtons().OrderBy(b => b.localPosition.y).Select(b => b.name)); }).Distinct().Count() > 1);

		GameScene.Click("GamePanel/ChoosePanel/Btns/101");
		Assert.False(Shown("GamePanel/ChoosePanel"));
		Assert.Equal(101, DialogControl.Instance.curStep);
		Assert.Equal("陪她去看海", Label("GamePanel/Dialog/Label"));
		Assert.NotNull(GameObject.Find("Effect_Great"));
		Assert.Equal("sound_great", Playing("Sound"));

		ViewChoose.Open(1);
		GameScene.Click("GamePanel/ChoosePanel/Btns/102");
		Assert.NotNull(GameObject.Find("Effect_Bad"));
		Assert.Equal("sound_bad", Playing("Sound"));

		// Time passes here so that the effects from the earlier clicks are gone before the Null
		// checks after button 103.
		Engine.Frame(6);
		ViewChoose.Open(1);
		GameScene.Click("GamePanel/ChoosePanel/Btns/103");
		Assert.Equal("什么也不说", Label("GamePanel/Dialog/Label"));
		Assert.Null(GameObject.Find("Effect_Great"));
		Assert.Null(GameObject.Find("Effect_Bad"));
		Assert.Equal("sound_bad", Playing("Sound"));
	}
}
