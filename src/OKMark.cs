using UnityEngine;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;

public class OKMark : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
