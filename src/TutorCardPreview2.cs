/*
 * Fills a tutorial preview of the upgrade levels of the card object named Card FIREBALL when the
 * scene starts. Start reads that card's Card_Script and asks it for each level's six prices. It
 * places a price icon under the matching Level0 to Level3 object for every nonzero price. It then
 * shows Level0 and Level1 as open and dims Level2 and Level3 behind cover prefabs, using
 * ArtworkAlpha to fade each level's artwork children. Every object is located by its scene name,
 * so those five objects must exist or Find returns null and Start throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorCardPreview2 : MonoBehaviour
{
    /// <summary>
    /// Prefabs assigned in the Inspector: fireWorks is spawned once under Level1, and levelCover
    /// once under each of Level2 and Level3.
    /// </summary>
    public GameObject levelCover, fireWorks;
    /// <summary>
    /// Looked up by name in Start; it supplies both the price table and the icon prefabs, so
    /// nothing here works before Start has run.
    /// </summary>
    Card_Script cardScript;

    /// <summary>
    /// Prefab whose child Text is set to cardScript.level1Price; one copy is placed under Level2
    /// after the covers.
    /// </summary>
    public GameObject levelText;

    /// <summary>
    /// Runs once, in a fixed order: price icons, then tints, then covers. Covers must be created
    /// after the icons so they become later siblings and, by Unity UI draw order, sit on top of
    /// them.
    /// </summary>
    void Start()
    {
        // Throws if no object of that name exists or if it has no Card_Script.
        cardScript = GameObject.Find("Card FIREBALL").GetComponent<Card_Script>();

        // Each DifferentPriceByLevels(level) result is read by slot, matching the prefab each
        // block clones: 0 gem, 1 coins, 2 red, 3 green, 4 blue, 5 yellow. A slot is shown only
        // when its price is above zero, so a result of {0, 50, 0, 0, 0, 0} gives Level0 a single
        // coins icon reading 50. The method is called again to fill the text, so it must return
        // the same values on each call.
        if (cardScript.DifferentPriceByLevels(0)[0] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGemPrice, GameObject.Find("Level0").transform);
            // Concatenating with an empty string turns the number into its text; the prefab must
            // hold a Text somewhere below it.
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[0];
        }

        if (cardScript.DifferentPriceByLevels(0)[1] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level0").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[1];
        }

        if (cardScript.DifferentPriceByLevels(0)[2] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goRedPrice, GameObject.Find("Level0").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[2];
        }

        if (cardScript.DifferentPriceByLevels(0)[3] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level0").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[3];
        }

        if (cardScript.DifferentPriceByLevels(0)[4] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goBluePrice, GameObject.Find("Level0").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[4];
        }

        if (cardScript.DifferentPriceByLevels(0)[5] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level0").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[5];
        }

        // The same six checks for level 1, placing icons under Level1.
        if (cardScript.DifferentPriceByLevels(1)[0] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGemPrice, GameObject.Find("Level1").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[0];
        }

        if (cardScript.DifferentPriceByLevels(1)[1] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level1").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[1];
        }

        if (cardScript.DifferentPriceByLevels(1)[2] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goRedPrice, GameObject.Find("Level1").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[2];
        }

        if (cardScript.DifferentPriceByLevels(1)[3] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level1").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[3];
        }

        if (cardScript.DifferentPriceByLevels(1)[4] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goBluePrice, GameObject.Find("Level1").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[4];
        }

        if (cardScript.DifferentPriceByLevels(1)[5] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level1").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[5];
        }

        // Level 2 prices go under Level2.
        if (cardScript.DifferentPriceByLevels(2)[0] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGemPrice, GameObject.Find("Level2").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[0];
        }

        if (cardScript.DifferentPriceByLevels(2)[1] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level2").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[1];
        }

        if (cardScript.DifferentPriceByLevels(2)[2] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goRedPrice, GameObject.Find("Level2").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[2];
        }

        if (cardScript.DifferentPriceByLevels(2)[3] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level2").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[3];
        }

        if (cardScript.DifferentPriceByLevels(2)[4] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goBluePrice, GameObject.Find("Level2").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[4];
        }

        if (cardScript.DifferentPriceByLevels(2)[5] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level2").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[5];
        }

        // Level 3 prices go under Level3.
        if (cardScript.DifferentPriceByLevels(3)[0] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGemPrice, GameObject.Find("Level3").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[0];
        }

        if (cardScript.DifferentPriceByLevels(3)[1] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level3").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[1];
        }

        if (cardScript.DifferentPriceByLevels(3)[2] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goRedPrice, GameObject.Find("Level3").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[2];
        }

        if (cardScript.DifferentPriceByLevels(3)[3] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level3").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[3];
        }

        if (cardScript.DifferentPriceByLevels(3)[4] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goBluePrice, GameObject.Find("Level3").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[4];
        }

        if (cardScript.DifferentPriceByLevels(3)[5] > 0)
        {
            GameObject _priceIcon = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level3").transform);
            _priceIcon.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[5];
        }

        // All four channels are overwritten, so the value read here only supplies the struct;
        // Level0 ends up plain opaque white.
        Color cardSheetColor = GameObject.Find("Level0").GetComponent<Image>().color;
        cardSheetColor.r = 1f;
        cardSheetColor.g = 1f;
        cardSheetColor.b = 1f;
        cardSheetColor.a = 1f;
        ArtworkAlpha(GameObject.Find("Level0"), 1f);
        GameObject.Find("Level0").GetComponent<Image>().color = cardSheetColor;

        // Level1 is shown open exactly like Level0.
        cardSheetColor = GameObject.Find("Level1").GetComponent<Image>().color;
        cardSheetColor.r = 1f;
        cardSheetColor.g = 1f;
        cardSheetColor.b = 1f;
        cardSheetColor.a = 1f;
        ArtworkAlpha(GameObject.Find("Level1"), 1f);
        GameObject.Find("Level1").GetComponent<Image>().color = cardSheetColor;

        // Level2 and Level3 are dimmed to a quarter grey at quarter opacity, with their artwork at
        // half opacity, so they read as not yet reached.
        cardSheetColor = GameObject.Find("Level2").GetComponent<Image>().color;
        cardSheetColor.r = 0.25f;
        cardSheetColor.g = 0.25f;
        cardSheetColor.b = 0.25f;
        cardSheetColor.a = 0.25f;
        ArtworkAlpha(GameObject.Find("Level2"), 0.5f);
        GameObject.Find("Level2").GetComponent<Image>().color = cardSheetColor;

        cardSheetColor = GameObject.Find("Level3").GetComponent<Image>().color;
        cardSheetColor.r = 0.25f;
        cardSheetColor.g = 0.25f;
        cardSheetColor.b = 0.25f;
        cardSheetColor.a = 0.25f;
        ArtworkAlpha(GameObject.Find("Level3"), 0.5f);
        GameObject.Find("Level3").GetComponent<Image>().color = cardSheetColor;

        // SoundsFX.Instance must already exist when this Start runs.
        SoundsFX.Instance.Play("celebration01");

        // Fireworks are spawned under Level1 only.
        Instantiate(fireWorks, GameObject.Find("Level1").transform);

        // Added after the icons, so each cover draws above its level's prices.
        Instantiate(levelCover, GameObject.Find("Level2").transform);
        Instantiate(levelCover, GameObject.Find("Level3").transform);

        // Created after the cover, so this label draws on top of Level2's cover. It shows
        // level1Price rather than a value from DifferentPriceByLevels.
        GameObject _levelTextIcon = Instantiate(levelText, GameObject.Find("Level2").transform);
        _levelTextIcon.GetComponentInChildren<Text>().text = "" + cardScript.level1Price;
    }

    /// <summary>
    /// Sets the alpha of every direct child of cardObject tagged artwork and keeps its RGB;
    /// grandchildren are not visited. A tagged child without an Image throws.
    /// </summary>
    public void ArtworkAlpha(GameObject cardObject, float artworkAlpha)
    {
        Transform cardTransform = cardObject.transform;
        for (int i = 0; i < cardTransform.childCount; i++)
        {
            if (cardTransform.GetChild(i).gameObject.tag == "artwork")
            {
                Color artworkColor = cardTransform.GetChild(i).GetComponent<Image>().color;
                artworkColor.a = artworkAlpha;
                cardTransform.GetChild(i).GetComponent<Image>().color = artworkColor;
            }
        }
    }
}
