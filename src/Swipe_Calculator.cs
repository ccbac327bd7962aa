/*
 * Samples a pointer drag. On a press it records the screen point and the time; 0.1 s later it
 * takes the current pointer position and draws a line between the two points, in world space, on
 * the LineRenderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Swipe_Calculator : MonoBehaviour
{
	private void Update()
	{
		// Presses that come during the 0.1 s window are ignored until the sample completes.
		if (Input.GetMouseButtonDown(0) && !calculating)
		{
			calculating = true;
			timeStart = Time.time;
			screenPointA = Input.mousePosition;
		}
		if (calculating && Time.time > timeStart + timeStop)
		{
			calculating = false;
			screenPointB = Input.mousePosition;
			CalculateForce();
		}
	}

	private void CalculateForce()
	{
		Vector3 worldPointA = Camera.main.ScreenToWorldPoint(screenPointA);
		// z is zeroed so both ends of the line lie on the z = 0 plane.
		worldPointA.z = 0f;
		Vector3 worldPointB = Camera.main.ScreenToWorldPoint(screenPointB);
		worldPointB.z = 0f;
		LineRenderer lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, worldPointA);
		lineRenderer.SetPosition(1, worldPointB);
	}

	private IEnumerator DrawLine(Vector2 a, Vector2 b, float speed)
	{
		LineRenderer lr = GetComponent<LineRenderer>();
		lr.SetPosition(0, a);
		lr.SetPosition(1, b);
		return null;
	}

	public GameObject sprite;

	private bool calculating;

	private Vector3 screenPointA;

	private Vector3 screenPointB;

	private float timeStart;

	private float timeStop = 0.1f;
}
