/*
 * Spawns floating text labels on the battlefield canvas for other scripts, through a lazily found
 * shared instance. Each Create method instantiates one of the prefab fields at the given position
 * with no rotation and writes the string into its Text component. It optionally recolours the
 * label and parents it under canvasTransform. The methods differ only in prefab and colour.
 */
using UnityEngine;
using UnityEngine.UI;


public class BattlefieldInfoManager : MonoBehaviour
{
    public GameObject floatInfoText;
    public GameObject floatInfoText2;
    public GameObject floatInfoText3;
    public GameObject floatSmallText;
    public GameObject floatBigText;
    public GameObject topRowMinusText;

    public RectTransform canvasTransform;
    private RectTransform canvasUI;

    static BattlefieldInfoManager instance;

    /// <summary>
    /// Searches the scene on first access and caches the result. If no BattlefieldInfoManager
    /// exists it returns null, and the search repeats on the next access.
    /// </summary>
    public static BattlefieldInfoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<BattlefieldInfoManager>();
            }
            return instance;
        }
    }

    public void CreateInfoText(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(floatInfoText, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.GetComponent<Text>().color = Color.white;
        // SetParent with one argument keeps world position, so the label stays at textPosition
        // after moving under the canvas.
        text.transform.SetParent(canvasTransform);
    }

    /// <summary>
    /// Leaves the colour set on the floatInfoText2 prefab, as do CreateInfoText3 and
    /// CreateTopRowMinusText.
    /// </summary>
    public void CreateInfoText2(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(floatInfoText2, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.transform.SetParent(canvasTransform);
    }

    public void CreateInfoText3(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(floatInfoText3, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.transform.SetParent(canvasTransform);
    }

    public void CreateSmallText(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(floatSmallText, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.GetComponent<Text>().color = Color.yellow;
        text.transform.SetParent(canvasTransform);
    }

    /// <summary>
    /// Uses the same small prefab as CreateSmallText; only the red colour differs.
    /// </summary>
    public void CreateRedText(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(floatSmallText, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.GetComponent<Text>().color = Color.red;
        text.transform.SetParent(canvasTransform);
    }

    public void CreateTopRowMinusText(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(topRowMinusText, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.transform.SetParent(canvasTransform);
    }

    public void CreateBigText(string infoText, Vector3 textPosition)
    {
        GameObject text = Instantiate(floatBigText, textPosition, Quaternion.identity);
        text.GetComponent<Text>().text = infoText;
        text.GetComponent<Text>().color = Color.yellow;
        text.transform.SetParent(canvasTransform);
    }
}
