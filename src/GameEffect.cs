/*
 * Declares static effect-play calls that take an id, a position and an optional transform; both
 * bodies are empty.
 */
using UnityEngine;

public class GameEffect : MonoBehaviour {
	public static void EffectPlay(byte id,Vector3 pos)
	{

	}

	public static void EffectPlay(byte id,Vector3 pos,Transform tra)
	{

	}

}
