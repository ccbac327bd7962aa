using UnityEngine;

public class Particlekill : MonoBehaviour
{
    public int x = 1;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject , x);
    }

    
}
