/*
 * Each test builds a lone game object with one component, runs Engine.Frame to move time forward,
 * and checks what that component has done to its object. The components covered are Channel's
 * start, Role's blink, SceneFadeInOut's fade and AutoDel's removal.
 */
using UnityEngine;
using Xunit;

public class EngineJobs : GameTest
{
	[Fact]
	public void ChannelStartSetsTheCurrentChannel()
	{
		GameObject go = new GameObject("channel");
		go.AddComponent<Channel>().channel = Channel.ChannelCode.XIAOMI;
		// One frame runs Channel's start, which copies the field into the static CurChannel.
		Engine.Frame();
		Assert.Equal(Channel.ChannelCode.XIAOMI, Channel.CurChannel);
		Object.Destroy(go);
	}

	[Fact]
	public void RoleBlinksUntilStopped()
	{
		GameObject go = new GameObject("role");
		new GameObject("curFace").transform.SetParent(go.transform);
		new GameObject("preFace").transform.SetParent(go.transform);
		go.transform.Find("curFace").gameObject.AddComponent<UISprite>().color = Color.black;
		go.transform.Find("preFace").gameObject.AddComponent<UISprite>();
		Role role = go.AddComponent<Role>();
		Engine.Frame();
		role.StartBlink();
		UISprite face = go.transform.Find("curFace").GetComponent<UISprite>();
		Assert.Equal("2", face.spriteName);
		Assert.Equal(1f, face.color.b);
		Assert.Equal("1", go.transform.Find("preFace").GetComponent<UISprite>().spriteName);
		bool hidden = false, shownAgain = false;
		// 100 frames of 0.1 cover ten seconds. The face must be hidden in some frame and active
		// again in a later one.
		for (int i = 0; i < 100; i++)
		{
			Engine.Frame(0.1f);
			hidden |= !face.gameObject.activeSelf;
			shownAgain |= hidden && face.gameObject.activeSelf;
		}
		Assert.True(hidden && shownAgain);
		role.StopBlink();
		Assert.True(face.gameObject.activeSelf);
		Object.Destroy(go);
	}

	[Fact]
	public void SceneFadesInThenOut()
	{
		GameObject go = new GameObject("fade");
		GUITexture texture = go.AddComponent<GUITexture>();
		go.AddComponent<SceneFadeInOut>();
		SceneFadeInOut.FadeIn();
		Assert.Equal(1f, texture.color.a);
		Engine.Frame(0.1f);
		// A single 0.1 frame must move alpha only part of the way from 1 toward 0.
		Assert.InRange(texture.color.a, 0.1f, 0.9f);
		for (int i = 0; i < 100; i++) Engine.Frame(0.1f);
		Assert.Equal(0f, texture.color.a);
		Assert.False(texture.enabled);
		// FadeOut enables the disabled texture again and ends on opaque black, as the r check
		// shows.
		SceneFadeInOut.FadeOut();
		Assert.True(texture.enabled);
		for (int i = 0; i < 100; i++) Engine.Frame(0.1f);
		Assert.Equal(1f, texture.color.a);
		Assert.Equal(0f, texture.color.r);
		Object.Destroy(go);
	}

	[Fact]
	public void AutoDelRemovesTheEffectAfterItsDuration()
	{
		GameObject go = new GameObject("effect");
		go.AddComponent<ParticleSystem>().duration = 1;
		go.AddComponent<AutoDel>();
		// Four frames of 0.2 add up to 0.8, which is under the 1 second duration, so the object is
		// still there. Two more frames make 1.2, and by then it is gone.
		for (int i = 0; i < 4; i++) Engine.Frame(0.2f);
		Assert.NotNull(GameObject.Find("effect"));
		for (int i = 0; i < 2; i++) Engine.Frame(0.2f);
		Assert.Null(GameObject.Find("effect"));
	}
}
