/*
 * Plays music and sounds on two AudioSources under Logic, making each source on first use.
 */
using UnityEngine;

//声音在Logic下的BGM和Sound上播放，声音文件在Resources/Sound，没有的不播放
public class SoundManage {
	public static void PlayBGM(string name)
	{
		Play("BGM",name,true);
	}

	public static void MusicPlay(int musicId)
	{
		// musicId 3 plays Sound/music_3.
		PlayBGM("music_"+musicId);
	}

	public static void SoundPlay(string name)
	{
		Play("Sound",name,false);
	}

	/// <summary>
	/// BGM loops and Sound plays once; each new clip replaces the one its source was playing.
	/// </summary>
	private static void Play(string sourceName,string clipName,bool loop)
	{
		AudioClip clip=Resources.Load<AudioClip>("Sound/"+clipName);
		if(clip==null)
		{
			return;
		}
		Transform tra=ViewGlobal.Logic.transform.Find(sourceName);
		if(tra==null)
		{
			tra=new GameObject(sourceName).transform;
			tra.SetParent(ViewGlobal.Logic.transform);
			tra.gameObject.AddComponent<AudioSource>();
		}
		AudioSource source=tra.GetComponent<AudioSource>();
		source.clip=clip;
		source.loop=loop;
		source.Play();
	}
}
