/*
 * Integer helpers: the largest of three values and an in-place ascending array sort.
 */
using System;
using UnityEngine;

public class SystemTools : MonoBehaviour
{
	public int BiggestNumber(int a, int b, int c)
	{
		int biggest = Math.Max(Math.Max(a, b), c);
		return biggest;
	}

	public int[] SortArray(int[] pole)
	{
		Array.Sort<int>(pole);
		return pole;
	}
}
