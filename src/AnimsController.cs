/*
 * Fires the hero attack and hit triggers on an assigned Animator.
 */
using UnityEngine;

public class AnimsController : MonoBehaviour
{
    public Animator playerAnim;

    public void PlayerAttack()
    {
        playerAnim.SetTrigger("HeroAttack");
    }

    public void PlayerHit()
    {
        playerAnim.SetTrigger("HeroHit");
    }
}
