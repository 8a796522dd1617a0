/*
 * Shakes this object by moving its local position each frame to a random point at distance radius
 * for duration seconds, then returns it to the origin. Static calls go through the first instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ScreenShakeEffect : MonoBehaviour
{

	public static ScreenShakeEffect instance;

	private void Start()
	{
		if (instance != null && instance != this)
		{
			Destroy(this);
			return;
		}

		instance = this;

	
	}

	public static void Shake(float duration, float radius)
	{
		instance.StartCoroutine(instance.ShakeEffect(duration, radius));
	}

	public IEnumerator ShakeEffect(float duration, float radius)
	{
		float time;

		for (time = 0.0f; time < duration; time += Time.deltaTime)
		{
			transform.localPosition = Random.onUnitSphere * radius;

			yield return null;
		}

		transform.localPosition = Vector3.zero;
	}

}
