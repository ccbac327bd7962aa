/*
 * Shakes the main camera by random x and y offsets up to amount, shrinking amount each frame by
 * amount × decrease × frame time, for duration seconds; shaking counts overlapping shakes, the
 * first saving the origin and the last restoring it.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	Vector3 origin;
	int shaking;

	// amount: offset in units, duration: seconds, decrease: how fast the amount fades per second.
	public void Shake(float amount, float duration, float decrease)
	{
		StartCoroutine(ShakeCamera(amount, duration, decrease));
	}

	IEnumerator ShakeCamera(float amount, float duration, float decrease)
	{
		Transform cam = Camera.main.transform;
		if (shaking++ == 0)
		{
			origin = cam.position;
		}
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			cam.position = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			amount -= amount * decrease * Time.deltaTime;
			yield return null;
		}
		if (--shaking == 0)
		{
			cam.position = origin;
		}
	}
}
