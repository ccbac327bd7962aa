using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Thief : MonoBehaviour
{
	public void ThiefAction(Vector3[] positions)
	{
		SoundsFX.Instance.Play("funnylaugh01");
		Vector3 startPosition = base.transform.position;
		base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft2", false).Complete += delegate(TrackEntry a)
		{
			bool flag = positions.Length > 0;
			if (flag)
			{
				base.transform.position = positions[0];
				GameObject firstDust = UnityEngine.Object.Instantiate<GameObject>(this.dust, base.transform);
				firstDust.transform.position = positions[0];
				SoundsFX.Instance.Play("funnylaugh02");
				base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft1", false).Complete += delegate(TrackEntry g)
				{
					bool flag2 = positions.Length > 1;
					if (flag2)
					{
						base.transform.position = positions[1];
						GameObject secondDust = UnityEngine.Object.Instantiate<GameObject>(this.dust, base.transform);
						secondDust.transform.position = positions[1];
						SoundsFX.Instance.Play("funnylaugh01");
						base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft2", false).Complete += delegate(TrackEntry e)
						{
							bool flag3 = positions.Length > 2;
							if (flag3)
							{
								base.transform.position = positions[2];
								GameObject thirdDust = UnityEngine.Object.Instantiate<GameObject>(this.dust, base.transform);
								thirdDust.transform.position = positions[2];
								SoundsFX.Instance.Play("funnylaugh02");
								base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Theft3", false).Complete += delegate(TrackEntry c)
								{
									base.transform.position = startPosition;
									base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
								};
							}
							else
							{
								base.transform.position = startPosition;
								base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
							}
						};
					}
					else
					{
						base.transform.position = startPosition;
						base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
					}
				};
			}
			else
			{
				base.transform.position = startPosition;
				base.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
			}
		};
	}

	public GameObject dust;
}
