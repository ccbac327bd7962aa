/*
 * Drifts a floating text along its slightly tilted down axis by a small random step each frame,
 * then after three to five seconds fades it out and destroys it about a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopRowMinusText : MonoBehaviour
{
    private float timeToFade;
    private float speed;
    private void Start()
    {
        speed = Random.Range(-0.0005f, -0.001f);
        timeToFade = Time.time + Random.Range(3f, 5f);
        transform.Rotate(0,0,Random.Range(-5f, 5f));

        transform.localScale = new Vector3(1,1,1);
        
    }
    void Update()
    {
        transform.Translate(0,speed,0);
        if(Time.time > timeToFade)
        {
            GetComponent<Text>().CrossFadeAlpha(0, 0.1f, false);
            transform.Translate(0, speed, 0);
            Destroy(gameObject, 1f);
        }
    }
}
