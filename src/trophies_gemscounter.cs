/*
 * Shows the saved gem count in this object's Text on start and on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class trophies_gemscounter : MonoBehaviour
{
    void Start()
    {
        RefreshCounter();
    }
    public void RefreshCounter()
    {
        GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("gems");
    }
}
