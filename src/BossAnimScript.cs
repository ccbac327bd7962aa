/*
 * Drives the boss's Spine skeleton on track 0, where every SetAnimation call replaces whatever
 * clip is playing. One-shot clips are chained through their track entry's Complete callback, so
 * each reaction ends in the looping "Idle1". BombExploded chooses a shield reaction or a hit
 * reaction from gControl.bDValue, and it changes the boss's life only after that clip finishes.
 * Start must run before any other method, because the skeleton and controller references are
 * fetched there.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class BossAnimScript : MonoBehaviour {

	[SpineAnimation]
	SkeletonAnimation skeletonAnimation;
	/// <summary>
	/// Overwritten in Start by a lookup of the object named "Game Controller", so an inspector
	/// value is not kept.
	/// </summary>
	public Game_Controller gControl;

	[SpineEvent]
	public string spineEventName = "Attack";
	void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
		gControl = GameObject.Find ("Game Controller").GetComponent<Game_Controller> ();
	}
	/// <summary>
	/// Names that match none of the branches do nothing. "Defend" and "Hit" each play their clip,
	/// then "Attack", then looping "Idle1": three clips chained through two Complete callbacks.
	/// </summary>
	public void StartBossAnim(string animName) {

		if (animName == "Sleep") {
			skeletonAnimation.state.SetAnimation (0, "Sleep", true);
		} else if (animName == "Idle1") {
			skeletonAnimation.state.SetAnimation (0, "Idle1", true);
		} else if (animName == "Attack") {
			// Non-looping "Attack" returns to looping "Idle1" when its Complete callback runs.
			skeletonAnimation.state.SetAnimation (0, "Attack", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Idle1", true);
			};
		} else if (animName == "Defend") {
			skeletonAnimation.state.SetAnimation (0, "Defend", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Attack", false).Complete += delegate {
					skeletonAnimation.state.SetAnimation (0, "Idle1", true);
				};
			};
		} else if (animName == "Death") {
			// The Complete handler is empty, so nothing follows "Death" on the track.
			skeletonAnimation.state.SetAnimation (0, "Death", false).Complete += delegate {
			};
		} else if (animName == "Hit") {
			skeletonAnimation.state.SetAnimation (0, "Hit", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Attack", false).Complete += delegate {
					skeletonAnimation.state.SetAnimation (0, "Idle1", true);
				};
			};
		}
	}
	/// <summary>
	/// If bDValue is above 0, for example 2, the shield sound plays with "Defend"; at 0 or below,
	/// the hit sound plays with "Hit". Both branches end in "Idle1" and call ChangeBossLife(-1,
	/// "bomb"), so the life change waits for the clip's length.
	/// </summary>
	public void BombExploded() {
		if (gControl.bDValue > 0) {
			SoundsFX.Instance.Play ("shield01");
			skeletonAnimation.state.SetAnimation (0, "Defend", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Idle1", true);
				gControl.ChangeBossLife (-1, "bomb");
			};
		} else {
			SoundsFX.Instance.Play ("monsterhit01");
			skeletonAnimation.state.SetAnimation (0, "Hit", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Idle1", true);
				gControl.ChangeBossLife (-1, "bomb");
			};
		}
    }
    /// <summary>
    /// Plays "Death" with no follow-up clip.
    /// </summary>
    public void CharacterDeath() {
		SoundsFX.Instance.Play ("monsterhit01");
		skeletonAnimation.state.SetAnimation (0, "Death", false);
    }
    /// <summary>
    /// Also plays the hit sound before switching to looping "Idle1".
    /// </summary>
    public void CharacterIdle() {
		SoundsFX.Instance.Play ("monsterhit01");
		skeletonAnimation.state.SetAnimation (0, "Idle1", true);
    }
	public void CharacterDefense() {
		skeletonAnimation.state.SetAnimation (0, "Defend", false).Complete += delegate {
			skeletonAnimation.state.SetAnimation (0, "Idle1", true);
		};
	}
	public void CharacterHit() {
		skeletonAnimation.state.SetAnimation (0, "Hit", false).Complete += delegate {
			skeletonAnimation.state.SetAnimation (0, "Idle1", true);
		};
	}
}
