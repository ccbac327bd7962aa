/*
 * Plays the hero's Spine animations on track 0 and starts each next clip from the Complete event
 * of the one before. Damage, poison and turn flow are passed to Game_Controller only when a clip
 * finishes, so game state changes follow the animation.
 */
using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;
using Spine;

public class HeroAnimScript : MonoBehaviour {

	[SpineAnimation] SkeletonAnimation skeletonAnimation;
	public Game_Controller gControl;
	[SpineEvent] public string spineEventName = "Attack";

	// Use this for initialization
	void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		// Found by object name. Every method below uses gControl or skeletonAnimation, so none of
		// them may run before Start.
		gControl = GameObject.Find ("Game Controller").GetComponent<Game_Controller> ();
	}
	
	/// <summary>
	/// Unknown names change nothing. Defend and Hit play through Attack before the looping Idle1.
	/// </summary>
	public void StartBossAnim(string animName){
		if (animName == "Sleep") {
			skeletonAnimation.state.SetAnimation (0, "Sleep", true);
		} else if (animName == "Idle1") {
			skeletonAnimation.state.SetAnimation (0, "Idle1", true);
		} else if (animName == "Attack") {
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

	public void BombExploded (int nrOfButton)
	{
		// A positive pDValue plays the defend clip instead of the hit clip. Both branches then
		// apply the same -1 bomb life change and the poison check for nrOfButton.
		if (gControl.pDValue > 0) {
			SoundsFX.Instance.Play("shield01");
			skeletonAnimation.state.SetAnimation (0, "Defend", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Idle1", true);
	
				gControl.ChangePlayerLife (-1, "bomb");
				gControl.PoisonCheck (nrOfButton);
			};
		} else {
			SoundsFX.Instance.Play("ouch01");
			skeletonAnimation.state.SetAnimation (0, "Hit", false).Complete += delegate {
				skeletonAnimation.state.SetAnimation (0, "Idle1", true);
	
				gControl.ChangePlayerLife (-1, "bomb");
				gControl.PoisonCheck (nrOfButton);
			};
		}
	}

	public void CharacterDeath()
	{
		SoundsFX.Instance.Play ("ouch01");
		skeletonAnimation.state.SetAnimation (0, "Death", false);
	}
	
	public void CharacterPoisoned()
	{
		// After the hit clip, the poison counter drops by one and its text updates. At zero or
		// below the text shows 0 and the counter is hidden. The turn then resumes by turnBy:
		// "button" starts the heroes' attack, and any other value starts the enemies' attack.
		skeletonAnimation.state.SetAnimation (0, "Hit", false).Complete += delegate {
			skeletonAnimation.state.SetAnimation (0, "Idle1", true);

			gControl.pPoisoned--;
			gControl.ChangePlayerLife (-1, "poison");
			gControl.poisonCounterText.text = string.Empty + gControl.pPoisoned;
			if (gControl.pPoisoned <= 0) {
				gControl.poisonCounterText.text = "0";
				gControl.poisonCounter.SetActive (false);
			}
			if (gControl.turnBy == "button") {
				gControl.HeroesAttackingFirst ();
			} else {
				gControl.EnemiesAttackingFirst ();
			}
		};
	}

	public void AttackFirst(bool bossSleep){
		//anim hero attack first
		skeletonAnimation.state.SetAnimation (0, "Attack", false).Complete += delegate {
			//anim hit for enemy and change enemy life if he is not defending
			if (gControl.minion) {
				// A minion target takes precedence over the boss. A positive defence value makes
				// the target play its defence instead of taking the hit.
				if (gControl.minionDValue > 0) {
					GameObject.FindGameObjectWithTag ("minion").GetComponent<MinionAnimScript> ().CharacterDefense ();
				} else {
					GameObject.FindGameObjectWithTag ("minion").GetComponent<MinionAnimScript> ().CharacterHit ();
				}
			} else {
				if (gControl.bDValue > 0) {
					GameObject.FindGameObjectWithTag ("boss").GetComponent<BossAnimScript> ().CharacterDefense ();
				} else {
					GameObject.FindGameObjectWithTag ("boss").GetComponent<BossAnimScript> ().CharacterHit ();
				}
			}
			
			gControl.PlayerAttack ();
			print ("AttackButton zde");

			gControl.attackButton.SetActive (true);
			// The attack button comes back with a one-shot flag down clip, and the looping flag
			// idle is queued after it with zero delay.
			gControl.attackButtonAnimation.GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "flag down", false).Complete += delegate {
				gControl.attackButtonAnimation.GetComponent<SkeletonAnimation> ().state.AddAnimation (0, "flag idle", true, 0);
			};

			//start idle anim in the end for hero
			skeletonAnimation.state.SetAnimation (0, "Idle1", true);
		};
	}

}
