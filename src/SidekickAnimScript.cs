using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SidekickAnimScript : MonoBehaviour
{
	private void Start()
	{
		this.skeletonAnimation = base.GetComponent<SkeletonAnimation>();
		this.gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
	}

	public void StartBossAnim(string animName)
	{
		bool flag = animName == "Sleep";
		if (flag)
		{
			this.skeletonAnimation.state.SetAnimation(0, "Sleep", true);
		}
		else
		{
			bool flag2 = animName == "Idle1";
			if (flag2)
			{
				this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
			}
			else
			{
				bool flag3 = animName == "Attack";
				if (flag3)
				{
					this.skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry a)
					{
						this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
					};
				}
				else
				{
					bool flag4 = animName == "Defend";
					if (flag4)
					{
						this.skeletonAnimation.state.SetAnimation(0, "Defend", false).Complete += delegate(TrackEntry a)
						{
							this.skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry b)
							{
								this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
							};
						};
					}
					else
					{
						bool flag5 = animName == "Death";
						if (flag5)
						{
							this.skeletonAnimation.state.SetAnimation(0, "Death", false).Complete += delegate(TrackEntry a)
							{
							};
						}
						else
						{
							bool flag6 = animName == "Hit";
							if (flag6)
							{
								this.skeletonAnimation.state.SetAnimation(0, "Hit", false).Complete += delegate(TrackEntry a)
								{
									this.skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry b)
									{
										this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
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
		bool flag = this.gControl.merDValue > 0;
		if (flag)
		{
			SoundsFX.Instance.Play("shield01");
			this.skeletonAnimation.state.SetAnimation(0, "Defend", false).Complete += delegate(TrackEntry a)
			{
				this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
				this.gControl.ChangeMercenaryLife(-1, "bomb");
			};
		}
		else
		{
			SoundsFX.Instance.Play("monsterhit01");
			this.skeletonAnimation.state.SetAnimation(0, "Hit", false).Complete += delegate(TrackEntry a)
			{
				this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
				this.gControl.ChangeMercenaryLife(-1, "bomb");
			};
		}
	}

	public void CharacterDeath()
	{
		SoundsFX.Instance.Play("monsterhit01");
		this.skeletonAnimation.state.SetAnimation(0, "Death", false);
	}

	public void CharacterIdle()
	{
		SoundsFX.Instance.Play("monsterhit01");
		this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
	}

	public void AttackFirst(bool bossSleep)
	{
		bool minion = this.gControl.minion;
		if (minion)
		{
			bool flag = this.gControl.minionDValue > 0;
			if (flag)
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
			bool flag2 = this.gControl.bDValue > 0;
			if (flag2)
			{
				GameObject.FindGameObjectWithTag("boss").GetComponent<BossAnimScript>().CharacterDefense();
			}
			else
			{
				GameObject.FindGameObjectWithTag("boss").GetComponent<BossAnimScript>().CharacterHit();
			}
		}
		this.skeletonAnimation.state.SetAnimation(0, "Attack", false).Complete += delegate(TrackEntry a)
		{
			this.gControl.MercenaryAttack();
			this.skeletonAnimation.state.SetAnimation(0, "Idle1", true);
			GameObject.FindGameObjectWithTag("hero").GetComponent<HeroAnimScript>().AttackFirst(bossSleep);
		};
	}

	[SpineAnimation("", "", true, false)]
	private SkeletonAnimation skeletonAnimation;

	public Game_Controller gControl;

	[SpineEvent("", "", true, false, false)]
	public string spineEventName = "Attack";
}
