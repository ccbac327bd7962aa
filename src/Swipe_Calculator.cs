using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Swipe_Calculator : MonoBehaviour
{
	private void Update()
	{
		bool mouseButtonDown = Input.GetMouseButtonDown(0) && !this.calculating;
		if (mouseButtonDown)
		{
			this.calculating = true;
			this.timeStart = Time.time;
			this.screenPointA = Input.mousePosition;
		}
		bool flag = this.calculating && Time.time > this.timeStart + this.timeStop;
		if (flag)
		{
			this.calculating = false;
			this.screenPointB = Input.mousePosition;
			this.CalculateForce();
		}
	}

	private void CalculateForce()
	{
		Vector3 worldPointA = Camera.main.ScreenToWorldPoint(this.screenPointA);
		worldPointA.z = 0f;
		Vector3 worldPointB = Camera.main.ScreenToWorldPoint(this.screenPointB);
		worldPointB.z = 0f;
		LineRenderer lineRenderer = base.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, worldPointA);
		lineRenderer.SetPosition(1, worldPointB);
	}

	private IEnumerator DrawLine(Vector2 a, Vector2 b, float speed)
	{
		LineRenderer lr = base.GetComponent<LineRenderer>();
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
