/*
 * Wires a card menu's two buttons to the object named "Card Collection Manager". The deck button
 * passes the parent card's cardID to OperateWithCard, and the info button opens the manager's
 * infoBox for that id and hides its back button.
 */
using UnityEngine;
using UnityEngine.UI;




public class CardMenu : MonoBehaviour
{
    public GameObject deckButt;
    public GameObject infoButt;

    public void SetCDButtons()
    {
        infoButt.GetComponent<Button>().onClick.AddListener(() => InfoListener());
        deckButt.GetComponent<Button>().onClick.AddListener(() => GameObject.Find("Card Collection Manager").GetComponent<CardCollectionManager>().OperateWithCard(transform.parent.GetComponent<Card_Script>().cardID));
    }

    void InfoListener()
    {
        GameObject.Find("Card Collection Manager").GetComponent<CardCollectionManager>().infoBox.SetActive(true);
        GameObject.Find("Card Collection Manager").GetComponent<CardCollectionManager>().infoBox.GetComponent<Infobox>().ShowInfo("card", transform.parent.GetComponent<Card_Script>().cardID);
        GameObject.Find("Card Collection Manager").GetComponent<CardCollectionManager>().backButton.SetActive(false);
    }
}
