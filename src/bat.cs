using Spine.Unity;
using UnityEngine;

public class bat : MonoBehaviour
{
    private Vector2 endpoint;
    public int time = 6;

    public float speed = 0.03f;

    void Start()
    {
        Vector3 yellowTPpos = GameObject.Find("YellowTPIco").transform.position;
        yellowTPpos.x += Random.Range(-3f, 3f);
        transform.position = yellowTPpos; //Random instantiate position for better visual.

        //Rotating the bat a bit
        int side = Random.Range(1, 3);
        Quaternion batRot = transform.rotation;
        if (side == 1)
        {
            batRot.y = 180;
        }
        transform.rotation = batRot;

        //This is where the bat flying, dot at the center of screen for Cards being played.
        endpoint = GameObject.Find("Cards Show Position").transform.position;
        endpoint.x = Random.Range(-2f, 2f);
        endpoint.y += Random.Range(0.1f, -0.1f);

        //Random size for more varible
        Vector3 batScale = transform.localScale;
        batScale.x = Random.Range(0.6f, 0.65f);
        batScale.y = batScale.x;

        transform.localScale = batScale;

        //Starts flying
        GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Flying", false).TimeScale = Random.Range(1.3f, 2f);

        speed = Random.Range(0.05f, 0.1f);
        Destroy(this.gameObject, time);
    }

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, endpoint, speed);        
    }
}
