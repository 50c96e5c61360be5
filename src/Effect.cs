/*
 * Spawns an empty effect object at a world position with a particle system and AutoDel.
 */
using UnityEngine;

public class Effect {
	//在pos处放一个特效，粒子播完由AutoDel删除（美术为空白占位）
	public static void Play(string name,Vector3 pos)
	{
		GameObject go=new GameObject(name);
		go.transform.position=pos;
		go.AddComponent<ParticleSystem>();
		go.AddComponent<AutoDel>();
	}
}
