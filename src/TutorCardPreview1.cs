/*
 * Fills a four-level card preview for the object named "Card FIREBALL". For each level panel from
 * Level0 to Level3 it spawns one price tag per currency with a positive cost, then highlights
 * Level0 and dims the other three. Prices come from the card's DifferentPriceByLevels, called with
 * a level number and indexed 0 to 5 for six currencies. After dimming, Levels 1 to 3 get a cover,
 * and Level1 also gets a label with the card's level1Price. All of this runs once in Start, with
 * ArtworkAlpha as the only helper.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorCardPreview1 : MonoBehaviour
{
    public GameObject levelCover;
    public GameObject fireWorks;
    /// <summary>
    /// Found by name in Start, so a card with that exact name must exist in the scene when this
    /// starts.
    /// </summary>
    Card_Script cardScript;
    public GameObject levelText;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has that name, and the GetComponent
        // call then throws before any tag is built.
        cardScript = GameObject.Find("Card FIREBALL").GetComponent<Card_Script>();

        // Level 0, slot 0 is the gem cost. Each slot is checked separately, and a zero or negative
        // amount adds no tag, so a level that costs only coins shows a single coin tag.
        if (cardScript.DifferentPriceByLevels(0)[0] > 0)
        {
            // Instantiate with a parent appends the tag as the last child, so tags appear in slot
            // order: gem, coins, red, green, blue, yellow.
            GameObject money1 = Instantiate(cardScript.goGemPrice, GameObject.Find("Level0").transform);
            // The amount is written as plain digits into the first Text found in the new tag.
            money1.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[0];
        }
        if (cardScript.DifferentPriceByLevels(0)[1] > 0)
        {
            GameObject money2 = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level0").transform);
            money2.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[1];
        }
        if (cardScript.DifferentPriceByLevels(0)[2] > 0)
        {
            GameObject money3 = Instantiate(cardScript.goRedPrice, GameObject.Find("Level0").transform);
            money3.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[2];
        }
        if (cardScript.DifferentPriceByLevels(0)[3] > 0)
        {
            GameObject money4 = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level0").transform);
            money4.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[3];
        }
        if (cardScript.DifferentPriceByLevels(0)[4] > 0)
        {
            GameObject money5 = Instantiate(cardScript.goBluePrice, GameObject.Find("Level0").transform);
            money5.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[4];
        }
        // Slot 5 is the last currency, so the returned array needs at least six entries or this
        // index throws.
        if (cardScript.DifferentPriceByLevels(0)[5] > 0)
        {
            GameObject money6 = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level0").transform);
            money6.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[5];
        }
        //P1
        if (cardScript.DifferentPriceByLevels(1)[0] > 0)
        {
            // The same six checks run for level 1, placed under Level1 with the same
            // slot-to-prefab mapping.
            GameObject money1 = Instantiate(cardScript.goGemPrice, GameObject.Find("Level1").transform);
            money1.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[0];
        }
        if (cardScript.DifferentPriceByLevels(1)[1] > 0)
        {
            GameObject money2 = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level1").transform);
            money2.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[1];
        }
        if (cardScript.DifferentPriceByLevels(1)[2] > 0)
        {
            GameObject money3 = Instantiate(cardScript.goRedPrice, GameObject.Find("Level1").transform);
            money3.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[2];
        }
        if (cardScript.DifferentPriceByLevels(1)[3] > 0)
        {
            GameObject money4 = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level1").transform);
            money4.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[3];
        }
        if (cardScript.DifferentPriceByLevels(1)[4] > 0)
        {
            GameObject money5 = Instantiate(cardScript.goBluePrice, GameObject.Find("Level1").transform);
            money5.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[4];
        }
        if (cardScript.DifferentPriceByLevels(1)[5] > 0)
        {
            GameObject money6 = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level1").transform);
            money6.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[5];
        }
        //P2
        if (cardScript.DifferentPriceByLevels(2)[0] > 0)
        {
            // Level 2 repeats the pattern under Level2.
            GameObject money1 = Instantiate(cardScript.goGemPrice, GameObject.Find("Level2").transform);
            money1.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[0];
        }
        if (cardScript.DifferentPriceByLevels(2)[1] > 0)
        {
            GameObject money2 = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level2").transform);
            money2.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[1];
        }
        if (cardScript.DifferentPriceByLevels(2)[2] > 0)
        {
            GameObject money3 = Instantiate(cardScript.goRedPrice, GameObject.Find("Level2").transform);
            money3.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[2];
        }
        if (cardScript.DifferentPriceByLevels(2)[3] > 0)
        {
            GameObject money4 = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level2").transform);
            money4.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[3];
        }
        if (cardScript.DifferentPriceByLevels(2)[4] > 0)
        {
            GameObject money5 = Instantiate(cardScript.goBluePrice, GameObject.Find("Level2").transform);
            money5.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[4];
        }
        if (cardScript.DifferentPriceByLevels(2)[5] > 0)
        {
            GameObject money6 = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level2").transform);
            money6.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[5];
        }
        //P3
        if (cardScript.DifferentPriceByLevels(3)[0] > 0)
        {
            // Level 3 repeats it under Level3; adding a level means another such block and another
            // panel named to match.
            GameObject money1 = Instantiate(cardScript.goGemPrice, GameObject.Find("Level3").transform);
            money1.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[0];
        }
        if (cardScript.DifferentPriceByLevels(3)[1] > 0)
        {
            GameObject money2 = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level3").transform);
            money2.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[1];
        }
        if (cardScript.DifferentPriceByLevels(3)[2] > 0)
        {
            GameObject money3 = Instantiate(cardScript.goRedPrice, GameObject.Find("Level3").transform);
            money3.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[2];
        }
        if (cardScript.DifferentPriceByLevels(3)[3] > 0)
        {
            GameObject money4 = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level3").transform);
            money4.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[3];
        }
        if (cardScript.DifferentPriceByLevels(3)[4] > 0)
        {
            GameObject money5 = Instantiate(cardScript.goBluePrice, GameObject.Find("Level3").transform);
            money5.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[4];
        }
        if (cardScript.DifferentPriceByLevels(3)[5] > 0)
        {
            GameObject money6 = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level3").transform);
            money6.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[5];
        }

        //////////set alpha!!

        //karta 0
        var tempColor = GameObject.Find("Level0").GetComponent<Image>().color;
        // The colour read from the Image is fully overwritten, so Level0 ends up plain white and
        // fully opaque, marking it as the current level.
        tempColor.r = 1f;
        tempColor.g = 1f;
        tempColor.b = 1f;
        tempColor.a = 1f;
        // Artwork children of Level0 keep full opacity.
        ArtworkAlpha(GameObject.Find("Level0"), 1);
        GameObject.Find("Level0").GetComponent<Image>().color = tempColor;

        //karta 1
        tempColor = GameObject.Find("Level1").GetComponent<Image>().color;
        // Levels 1 to 3 get a dark grey tint at quarter opacity; for example, Level1 becomes
        // (0.25, 0.25, 0.25, 0.25).
        tempColor.r = 0.25f;
        tempColor.g = 0.25f;
        tempColor.b = 0.25f;
        tempColor.a = 0.25f;
        // Their artwork is only half faded, so it stays more visible than the panel background.
        ArtworkAlpha(GameObject.Find("Level1"), 0.5f);
        GameObject.Find("Level1").GetComponent<Image>().color = tempColor;

        //karta 2
        tempColor = GameObject.Find("Level2").GetComponent<Image>().color;
        tempColor.r = 0.25f;
        tempColor.g = 0.25f;
        tempColor.b = 0.25f;
        tempColor.a = 0.25f;
        ArtworkAlpha(GameObject.Find("Level2"), 0.5f);
        GameObject.Find("Level2").GetComponent<Image>().color = tempColor;

        //karta 3
        tempColor = GameObject.Find("Level3").GetComponent<Image>().color;
        tempColor.r = 0.25f;
        tempColor.g = 0.25f;
        tempColor.b = 0.25f;
        tempColor.a = 0.25f;
        ArtworkAlpha(GameObject.Find("Level3"), 0.5f);
        GameObject.Find("Level3").GetComponent<Image>().color = tempColor;

        // Covers are added after the alpha pass, so ArtworkAlpha never touches a cover even if the
        // cover is tagged "artwork".
        Instantiate(levelCover, GameObject.Find("Level1").transform);
        Instantiate(levelCover, GameObject.Find("Level2").transform);
        Instantiate(levelCover, GameObject.Find("Level3").transform);

        //uroven + number text
        GameObject textlevel = Instantiate(levelText, GameObject.Find("Level1").transform);
        // Only Level1 gets a label, holding the card's level1Price; Levels 2 and 3 show the cover
        // alone.
        textlevel.GetComponentInChildren<Text>().text = "" + cardScript.level1Price; 
    }


    /// <summary>
    /// Sets the alpha of each direct child of cardObject tagged "artwork" and keeps that child's
    /// RGB. Grandchildren are not visited, and a tagged child with no Image throws when its colour
    /// is read.
    /// </summary>
    public void ArtworkAlpha(GameObject cardObject, float artworkAlpha)
    {
        Transform tr = cardObject.transform;
        // Example: on a panel whose children are a price tag and an artwork image, only the
        // artwork changes; with alpha 0.5, an opaque white artwork becomes (1, 1, 1, 0.5).
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).gameObject.tag == "artwork")
            {
                Color tempColor1 = tr.GetChild(i).GetComponent<Image>().color;
                tempColor1.a = artworkAlpha;
                tr.GetChild(i).GetComponent<Image>().color = tempColor1;
            }
        }
    }
}
