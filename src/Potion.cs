/*
 * Uses a health potion on the Game Controller's state. While the player is alive, it heals one
 * point if life is below the maximum and cures any poison, then destroys the potion. If neither
 * applies, it only plays a sound and the potion stays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;

public class Potion : MonoBehaviour
{
    public void HealthPotion()
    {
        Game_Controller gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        // At zero life or below, the potion does nothing and is not used up.
        if (gControl.playerLifeAmount > 0)
        {
            if (gControl.playerLifeAmount < gControl.playerLifeAmountMax || gControl.pPoisoned > 0)
            {
                if (gControl.playerLifeAmount < gControl.playerLifeAmountMax)
                    gControl.ChangePlayerLife(1, "potion");
                if(gControl.pPoisoned > 0)
                {
                    SoundsFX.Instance.Play("heal01");
                    gControl.pPoisoned = 0;
                    gControl.poisonCounterText.text = "" + gControl.pPoisoned;
                    gControl.poisonCounter.SetActive(false);
                }
                Destroy(this.gameObject);
            }
            else
            {
                SoundsFX.Instance.Play("fart01");
            }
        }
    }
}
