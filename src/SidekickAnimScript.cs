/*
 * Drives the sidekick's Spine skeleton on track 0 and links its clips to state in the scene's
 * Game_Controller. Each one-shot clip attaches a Complete handler to its track entry to queue the
 * next clip, so a chain like Hit, Attack, Idle1 runs without polling. The game-state calls (life
 * loss, MercenaryAttack, the hero's turn) wait for the clip to finish. Start must run before any
 * public method, because those methods use skeletonAnimation.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SidekickAnimScript : MonoBehaviour
{
	private void Start()
	{
		// gControl is replaced here by a lookup by name, so a value set in the Inspector does not
		// survive Start.
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
	}

	/// <summary>
	/// A name that matches no branch leaves the current animation playing.
	/// </summary>
	public void StartBossAnim(string animName)
	{
		if (animName == "Sleep")
		{
			skeletonAnimation.state.SetAnimation(0, "Sleep", true);
		}
		else
		{
			if (animName == "Idle1")
			{
				skeletonAnimation.state.SetAnimation(0, "Idle1", true);
			}
			else
			{
				if (animName == "Attack")
				{
					skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry a)
					{
						skeletonAnimation.state.SetAnimation(0, "Idle1", true);
					};
				}
				else
				{
					// Defend and Hit both chain into a counter-attack: the reaction clip, then
					// Attack, then a looping Idle1.
					if (animName == "Defend")
					{
						skeletonAnimation.state.SetAnimation(0, "Defend", false).Complete += delegate(TrackEntry a)
						{
							skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry b)
							{
								skeletonAnimation.state.SetAnimation(0, "Idle1", true);
							};
						};
					}
					else
					{
						if (animName == "Death")
						{
							skeletonAnimation.state.SetAnimation(0, "Death", false).Complete += delegate(TrackEntry a)
							{
							};
						}
						else
						{
							if (animName == "Hit")
							{
								skeletonAnimation.state.SetAnimation(0, "Hit", false).Complete += delegate(TrackEntry a)
								{
									skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry b)
									{
										skeletonAnimation.state.SetAnimation(0, "Idle1", true);
									};
								};
							}
						}
					}
				}
			}
		}
	}

	public void BombExploded()
	{
		// A positive merDValue means the sidekick blocks, so it plays the shield sound and Defend
		// instead of Hit. In both cases the -1 life change lands only when the clip completes.
		if (gControl.merDValue > 0)
		{
			SoundsFX.Instance.Play("shield01");
			skeletonAnimation.state.SetAnimation(0, "Defend", false).Complete += delegate(TrackEntry a)
			{
				skeletonAnimation.state.SetAnimation(0, "Idle1", true);
				gControl.ChangeMercenaryLife(-1, "bomb");
			};
		}
		else
		{
			SoundsFX.Instance.Play("monsterhit01");
			skeletonAnimation.state.SetAnimation(0, "Hit", false).Complete += delegate(TrackEntry a)
			{
				skeletonAnimation.state.SetAnimation(0, "Idle1", true);
				gControl.ChangeMercenaryLife(-1, "bomb");
			};
		}
	}

	public void CharacterDeath()
	{
		SoundsFX.Instance.Play("monsterhit01");
		skeletonAnimation.state.SetAnimation(0, "Death", false);
	}

	public void CharacterIdle()
	{
		SoundsFX.Instance.Play("monsterhit01");
		skeletonAnimation.state.SetAnimation(0, "Idle1", true);
	}

	public void AttackFirst(bool bossSleep)
	{
		// The target reacts at once, alongside the sidekick's Attack. It is the minion if
		// gControl.minion is set, otherwise the boss, and it defends when minionDValue or bDValue
		// is above zero.
		if (gControl.minion)
		{
			if (gControl.minionDValue > 0)
			{
				GameObject.FindGameObjectWithTag("minion").GetComponent<MinionAnimScript>().CharacterDefense();
			}
			else
			{
				GameObject.FindGameObjectWithTag("minion").GetComponent<MinionAnimScript>().CharacterHit();
			}
		}
		else
		{
			if (gControl.bDValue > 0)
			{
				GameObject.FindGameObjectWithTag("boss").GetComponent<BossAnimScript>().CharacterDefense();
			}
			else
			{
				GameObject.FindGameObjectWithTag("boss").GetComponent<BossAnimScript>().CharacterHit();
			}
		}
		// After Attack completes, damage is applied, the sidekick idles and the hero's AttackFirst
		// runs with the same bossSleep flag.
		skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry a)
		{
			gControl.MercenaryAttack();
			skeletonAnimation.state.SetAnimation(0, "Idle1", true);
			GameObject.FindGameObjectWithTag("hero").GetComponent<HeroAnimScript>().AttackFirst(bossSleep);
		};
	}

	[SpineAnimation("", "", true, false)]
	private SkeletonAnimation skeletonAnimation;

	public Game_Controller gControl;

	[SpineEvent("", "", true, false, false)]
	public string spineEventName = "Attack";
}
