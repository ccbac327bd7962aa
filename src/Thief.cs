/*
 * Plays a theft sequence in which the thief teleports through up to three given points and then
 * returns home. Each step runs in the Complete handler of the previous Spine clip, so the hops
 * happen one after another. Each hop moves the thief, spawns dust at the point, plays a laugh and
 * plays the next Theft clip.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Thief : MonoBehaviour
{
	public void ThiefAction(Vector3[] positions)
	{
		SoundsFX.Instance.Play("funnylaugh01");
		// Captured before any hop so that every branch can restore it.
		Vector3 startPosition = transform.position;
		GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft2", false).Complete += delegate(TrackEntry a)
		{
			// Example: two positions give Theft2, then a hop to positions[0] with Theft1, then a
			// hop to positions[1] with Theft2, then home and Idle1. An empty array returns home
			// right after the first clip, and points past the third are ignored.
			if (positions.Length > 0)
			{
				transform.position = positions[0];
				GameObject firstDust = Instantiate(dust, transform);
				firstDust.transform.position = positions[0];
				SoundsFX.Instance.Play("funnylaugh02");
				GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft1", false).Complete += delegate(TrackEntry g)
				{
					if (positions.Length > 1)
					{
						transform.position = positions[1];
						GameObject secondDust = Instantiate(dust, transform);
						secondDust.transform.position = positions[1];
						SoundsFX.Instance.Play("funnylaugh01");
						GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft2", false).Complete += delegate(TrackEntry e)
						{
							if (positions.Length > 2)
							{
								transform.position = positions[2];
								GameObject thirdDust = Instantiate(dust, transform);
								thirdDust.transform.position = positions[2];
								SoundsFX.Instance.Play("funnylaugh02");
								GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft3", false).Complete += delegate(TrackEntry c)
								{
									transform.position = startPosition;
									GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
								};
							}
							else
							{
								transform.position = startPosition;
								GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
							}
						};
					}
					else
					{
						transform.position = startPosition;
						GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
					}
				};
			}
			else
			{
				transform.position = startPosition;
				GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
			}
		};
	}

	public GameObject dust;
}
