/*
 * Plays Spine animations on track 0 of this minion's skeleton. One-shot clips are chained through
 * TrackEntry.Complete callbacks, so each sequence except Death ends in the looping Idle1.
 * StartBossAnim picks a sequence by name. BombExploded plays Defend when the Game_Controller's
 * minionDValue is positive and Hit otherwise, and it applies the one point of bomb damage only
 * when that clip completes. Start must run before any of these methods, because it fetches the
 * SkeletonAnimation and the Game Controller.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class MinionAnimScript : MonoBehaviour
{
    [SpineAnimation]
    private SkeletonAnimation skeletonAnimation;

    [SpineEvent]
    public string spineEventName = "Attack";

    public Game_Controller gControl;

    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }

    public void StartBossAnim(string animName)
    {
        // An unknown name changes nothing, so the current animation keeps playing.
        if(animName == "Sleep")
        {
            skeletonAnimation.state.SetAnimation(0, "Sleep", true);
        }
        else if(animName == "Idle1")
        {
            skeletonAnimation.state.SetAnimation(0, "Idle1", true);
        }
        else if (animName == "Attack")
        {
            TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Attack", false);
            // SetAnimation replaces whatever is on track 0. The Complete handler therefore puts
            // Idle1 back as a loop after a single play of Attack.
            trackEntry.Complete += delegate
            {
                skeletonAnimation.state.SetAnimation(0, "Idle1", true);
            };
        }
        else if (animName == "Defend")
        {
            TrackEntry trackEntry1 = skeletonAnimation.state.SetAnimation(0, "Defend", false);
            // Defend and Hit both play as a counterattack: the clip, then Attack, then Idle1. Each
            // step is started from the Complete handler of the step before it.
            trackEntry1.Complete += delegate
            {
                TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Attack", false);
                trackEntry.Complete += delegate
                {
                    skeletonAnimation.state.SetAnimation(0, "Idle1", true);
                };
            };
        }
        else if(animName == "Death")
        {
            // Nothing is queued after Death, so no idle follows it.
            TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Death", false);
            trackEntry.Complete += delegate
            {
            };
        }
        else if (animName == "Hit")
        {
            TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Hit", false);
            trackEntry.Complete += delegate
            {
                TrackEntry trackEntry1 = skeletonAnimation.state.SetAnimation(0, "Attack", false);
                trackEntry1.Complete += delegate
                {
                    skeletonAnimation.state.SetAnimation(0, "Idle1", true);
                };
            };
        }
    }

    public void BombExploded()
    {
        if (gControl.minionDValue > 0)
        {
            SoundsFX.Instance.Play("shield01");
            TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Defend", false);
            // The life change runs inside the Complete handler, so the minion loses its point only
            // after the Defend clip has finished.
            trackEntry.Complete += delegate
            {
                skeletonAnimation.state.SetAnimation(0, "Idle1", true);
                gControl.ChangeMinionLife(-1, "bomb");
            };
        }
        else
        {
            SoundsFX.Instance.Play("monsterhit01");
            TrackEntry trackEntry1 = skeletonAnimation.state.SetAnimation(0, "Hit", false);
            // Takes the same deferred path as the Defend branch, except that it plays the Hit clip
            // and a different sound.
            trackEntry1.Complete += delegate
            {
                skeletonAnimation.state.SetAnimation(0, "Idle1", true);
                gControl.ChangeMinionLife(-1, "bomb");
            };
        }
    }

    public void CharacterDeath()
    {
        SoundsFX.Instance.Play("monsterhit01");
        // Death is set without a loop or a follow-up, unlike the other Character methods.
        skeletonAnimation.state.SetAnimation(0, "Death", false);
    }

    public void CharacterIdle()
    {
        SoundsFX.Instance.Play("monsterhit01");
        skeletonAnimation.state.SetAnimation(0, "Idle1", true);
    }

    public void CharacterDefense()
    {
        TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Defend", false);
        trackEntry.Complete += delegate
        {
            skeletonAnimation.state.SetAnimation(0, "Idle1", true);
        };
    }

    public void CharacterHit()
    {
        TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, "Hit", false);
        trackEntry.Complete += delegate
        {
            skeletonAnimation.state.SetAnimation(0, "Idle1", true);
        };
    }
}
