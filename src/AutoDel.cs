/*
 * Destroys its game object once the attached particle system's duration has passed since the
 * component was enabled.
 */
using UnityEngine;

public class AutoDel : MonoBehaviour {
	private ParticleSystem particleSystem;
	private float time;
	private void OnEnable()
	{
		particleSystem=GetComponent<ParticleSystem>();
		time=particleSystem.duration;
	}

	private void Update()
	{
		time-=Time.deltaTime;

		if(time<0)
		{
			Destroy(this.gameObject);
		}
	}
}
