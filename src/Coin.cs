/*
 * Flies a coin each frame toward the object named CoinIco, moving at most 0.6 units per frame; on
 * arrival it spawns a particle under the icon, plays a sound and asks the game controller to
 * update coins.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    public Game_Controller gControl;
    public GameObject plopParticle;
    private bool plop = true;


    void Start () {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }
    

    void Update () {
        transform.position = Vector3.MoveTowards(transform.position, GameObject.Find("CoinIco").transform.position, 0.6f);


        if (transform.position == GameObject.Find("CoinIco").transform.position && plop)
        {
            Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
            SoundsFX.Instance.Play("plop01");
            // plop stays false afterwards, so the arrival effects fire only once while the coin
            // keeps sitting on the icon.
            plop = false;

            gControl.UpdateCoins();
        }
	}
}
