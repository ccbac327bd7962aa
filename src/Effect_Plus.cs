/*
 * Flies an icon from its current position to where over flightTime seconds, then destroys it.
 * EffectPlus and EffectMinus first write "+n" or "-n" into the first Text on the icon or its
 * children; the other three fly it unchanged. Callers start the returned enumerator as a
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Effect_Plus : MonoBehaviour
{
	public Vector3 where;
	public float flightTime = 0.5f;

	public IEnumerator EffectPlus(int howmuch)
	{
		return Fly("+" + howmuch);
	}

	public IEnumerator EffectMinus(int howmuch)
	{
		return Fly("-" + howmuch);
	}

	public IEnumerator EffectGemsFromEnemy()
	{
		return Fly(null);
	}

	public IEnumerator EffectPlusTrophies()
	{
		return Fly(null);
	}

	public IEnumerator EffectPlusStatistics()
	{
		return Fly(null);
	}

	// Shows the amount on the icon's Text, if it has one, and flies it to where.
	IEnumerator Fly(string amount)
	{
		Text amountText = GetComponentInChildren<Text>();
		if (amountText && amount != null)
		{
			amountText.text = amount;
		}
		Vector3 from = transform.position;
		for (float t = 0; t < 1; t += Time.deltaTime / flightTime)
		{
			transform.position = Vector3.Lerp(from, where, t);
			yield return null;
		}
		Destroy(gameObject);
	}
}
