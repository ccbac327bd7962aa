/*
 * Drives a card's level-upgrade display: it fills four fixed UI panels named Level0 to Level3 with
 * per-level price tags, shades each panel by the card's saved level, and adds covers, a price
 * label or an upgrade button depending on scene and gem balance. ShowPrice must run first, since
 * it resolves the card's Card_Script (and, in the Menu scene, cCManager) that LevelUpCard reads.
 * LevelUpCard takes the price out of the "gems" PlayerPrefs value, hands the next level to the
 * scene's manager, then calls ShowPrice again so the panels rebuild and fireworks play on the
 * panel just reached. The card's level is read as one digit character per card from the
 * "cardsColl1" PlayerPrefs string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CardPreview : MonoBehaviour {

    /// <summary>
    /// One-based card number: cardID - 1 indexes both the manager's allCards array and this card's
    /// character in the "cardsColl1" string, so both must hold at least cardID entries.
    /// </summary>
    public int cardID;
    /// <summary>
    /// Zero-based level derived from the saved character ('1' gives 0, '4' gives 3). As a field it
    /// keeps its previous value whenever ShowPrice skips the lookup (cardID 666) or finds a
    /// character outside '1' to '4'.
    /// </summary>
    int cardLevel;

    /// <summary>
    /// Prefabs spawned under the level panels: levelButton needs a child Text and Button, levelText
    /// a child Text for the price, while levelCover and fireWorks are placed as they are.
    /// </summary>
    public GameObject levelButton;
    public GameObject levelText;
    public GameObject levelCover;
    public GameObject fireWorks;

    /// <summary>
    /// Set only inside ShowPrice from the active scene's card list; LevelUpCard reads it, so
    /// calling LevelUpCard before any ShowPrice leaves it null.
    /// </summary>
    Card_Script cardScript;
    public Cards_Manager cardManager;
    /// <summary>
    /// Looked up by name in ShowPrice when the Menu scene is active; LevelUpCard later writes the
    /// gem count into its coinsCounter.
    /// </summary>
    public CardCollectionManager cCManager;

    /// <summary>
    /// Looked up by name in ShowPrice when the Game scene is active.
    /// </summary>
    public Cards_Manager cManager;

   

    /// <summary>
    /// Rebuilds all four panels from scratch on every call; effectOn 1 to 3 picks the panel that
    /// receives fireworks, and any other value adds none.
    /// </summary>
    public void ShowPrice(int effectOn)
    {
        print(gameObject.name);

        // The scene name decides which manager supplies the card; in a scene other than Menu or
        // Game, cardScript keeps whatever an earlier call set.
        if(SceneManager.GetActiveScene().name == "Menu")
        {
            cCManager = GameObject.Find("Card Collection Manager").GetComponent<CardCollectionManager>();
            cardScript = cCManager.allCards[cardID - 1].GetComponent<Card_Script>();
        }
        else if (SceneManager.GetActiveScene().name == "Game")
        {
            cManager = GameObject.Find("Cards Manager").GetComponent<Cards_Manager>();
            cardScript = cManager.allCards[cardID - 1].GetComponent<Card_Script>();
        }

        // vyprazdneni odmen


        foreach (Transform child in GameObject.Find("Level0").transform)
        {
            // Only children tagged cardlevel are removed, so other children of the panel, such as
            // its artwork, survive the rebuild. Unity's Destroy takes effect at the end of the
            // frame, so the old tags still exist while the new ones are spawned below.
            if (child.tag == "cardlevel")
            { 
                Destroy(child.gameObject);
            }
        }

        foreach (Transform child in GameObject.Find("Level1").transform)
        {
            if (child.tag == "cardlevel")
            { 
                Destroy(child.gameObject);
            }
        }

        foreach (Transform child in GameObject.Find("Level2").transform)
        {
            if (child.tag == "cardlevel")
            { 
                Destroy(child.gameObject);
            }
        }

        foreach (Transform child in GameObject.Find("Level3").transform)
        {
            if (child.tag == "cardlevel")
            { 
                Destroy(child.gameObject);
            }
        }



        // DifferentPriceByLevels(level) yields six amounts per level in the order gem, coins, red,
        // green, blue, yellow; each positive amount spawns the matching tag prefab under the panel
        // and writes the amount into its Text. Zero or negative amounts are skipped, so a level
        // costing only 50 coins shows a single coins tag.
        if(cardScript.DifferentPriceByLevels(0)[0] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGemPrice, GameObject.Find("Level0").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[0];
        }
        if (cardScript.DifferentPriceByLevels(0)[1] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level0").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[1];
            
        }
        if (cardScript.DifferentPriceByLevels(0)[2] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goRedPrice, GameObject.Find("Level0").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[2];
        }
        if (cardScript.DifferentPriceByLevels(0)[3] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level0").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[3];
        }
        if (cardScript.DifferentPriceByLevels(0)[4] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goBluePrice, GameObject.Find("Level0").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[4];
        }
        if (cardScript.DifferentPriceByLevels(0)[5] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level0").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(0)[5];
        }


        //level 1 spawning price tags

        if (cardScript.DifferentPriceByLevels(1)[0] > 0)
        {
            // Same six checks for Level1, then Level2 and Level3 below; each index is read through
            // a fresh DifferentPriceByLevels call.
            GameObject goPrice = Instantiate(cardScript.goGemPrice, GameObject.Find("Level1").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[0];
        }
        if (cardScript.DifferentPriceByLevels(1)[1] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level1").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[1];

        }
        if (cardScript.DifferentPriceByLevels(1)[2] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goRedPrice, GameObject.Find("Level1").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[2];
        }
        if (cardScript.DifferentPriceByLevels(1)[3] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level1").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[3];
        }
        if (cardScript.DifferentPriceByLevels(1)[4] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goBluePrice, GameObject.Find("Level1").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[4];
        }
        if (cardScript.DifferentPriceByLevels(1)[5] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level1").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(1)[5];
        }
        //level 2 spawning price tags
        
        if (cardScript.DifferentPriceByLevels(2)[0] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGemPrice, GameObject.Find("Level2").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[0];
        }
        if (cardScript.DifferentPriceByLevels(2)[1] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level2").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[1];

        }
        if (cardScript.DifferentPriceByLevels(2)[2] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goRedPrice, GameObject.Find("Level2").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[2];
        }
        if (cardScript.DifferentPriceByLevels(2)[3] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level2").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[3];
        }
        if (cardScript.DifferentPriceByLevels(2)[4] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goBluePrice, GameObject.Find("Level2").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[4];
        }
        if (cardScript.DifferentPriceByLevels(2)[5] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level2").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(2)[5];
        }


        if (cardScript.DifferentPriceByLevels(3)[0] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGemPrice, GameObject.Find("Level3").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[0];
        }
        if (cardScript.DifferentPriceByLevels(3)[1] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goCoinsPrice, GameObject.Find("Level3").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[1];

        }
        if (cardScript.DifferentPriceByLevels(3)[2] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goRedPrice, GameObject.Find("Level3").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[2];
        }
        if (cardScript.DifferentPriceByLevels(3)[3] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goGreenPrice, GameObject.Find("Level3").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[3];
        }
        if (cardScript.DifferentPriceByLevels(3)[4] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goBluePrice, GameObject.Find("Level3").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[4];
        }
        if (cardScript.DifferentPriceByLevels(3)[5] > 0)
        {
            GameObject goPrice = Instantiate(cardScript.goYellowPrice, GameObject.Find("Level3").transform);
            goPrice.GetComponentInChildren<Text>().text = "" + cardScript.DifferentPriceByLevels(3)[5];
        }


        // check na aktualni uroven karty
        
        if (cardID != 666)
        {
            // The character at position cardID - 1 holds the saved level as a digit; for example,
            // with "1312" and cardID 3 the character is '1', giving cardLevel 0.
            if (PlayerPrefs.GetString("cardsColl1")[cardID - 1] == '1')
            {
                cardLevel = 0;
            }
            else if (PlayerPrefs.GetString("cardsColl1")[cardID - 1] == '2')
            {
                cardLevel = 1;
            }
            else if (PlayerPrefs.GetString("cardsColl1")[cardID - 1] == '3')
            {
                cardLevel = 2;
            }
            else if (PlayerPrefs.GetString("cardsColl1")[cardID - 1] == '4')
            {
                cardLevel = 3;
            }
        }


        // dynamicke zabarveni levelu

        var tempColor = GameObject.Find("Level0").GetComponent<Image>().color;    
        // Every channel is overwritten, so the panel's existing colour is discarded: Level0 is
        // always drawn at full white and opacity, while Level1 to Level3 start dimmed to 0.25 with
        // their artwork at half alpha.
        tempColor.r = 1;
        tempColor.g = 1;
        tempColor.b = 1;
        tempColor.a = 1;

        // ArtworkAlpha is given the panel itself because it scans only the panel's direct children
        // for the artwork tag.
        ArtworkAlpha(GameObject.Find("Level0"), 1);
        GameObject.Find("Level0").GetComponent<Image>().color = tempColor;

        tempColor = GameObject.Find("Level1").GetComponent<Image>().color;
        tempColor.r = 0.25f;
        tempColor.g = 0.25f;
        tempColor.b = 0.25f;
        tempColor.a = 0.25f;

        ArtworkAlpha(GameObject.Find("Level1"), 0.5f);
        GameObject.Find("Level1").GetComponent<Image>().color = tempColor;

        tempColor = GameObject.Find("Level2").GetComponent<Image>().color;
        tempColor.r = 0.25f;
        tempColor.g = 0.25f;
        tempColor.b = 0.25f;
        tempColor.a = 0.25f;

        ArtworkAlpha(GameObject.Find("Level2"), 0.5f);
        GameObject.Find("Level2").GetComponent<Image>().color = tempColor;

        tempColor = GameObject.Find("Level3").GetComponent<Image>().color;
        tempColor.r = 0.25f;
        tempColor.g = 0.25f;
        tempColor.b = 0.25f;
        tempColor.a = 0.25f;

        ArtworkAlpha(GameObject.Find("Level3"), 0.5f);
        GameObject.Find("Level3").GetComponent<Image>().color = tempColor;

        // The checks are cumulative: cardLevel 2 passes the first two, so Level1 and Level2 return
        // to full colour while Level3 stays dimmed.
        if (cardLevel > 0)
        {
            tempColor = GameObject.Find("Level1").GetComponent<Image>().color;
            tempColor.r = 1;
            tempColor.g = 1;
            tempColor.b = 1;
            tempColor.a = 1;

            ArtworkAlpha(GameObject.Find("Level1"), 1);
            GameObject.Find("Level1").GetComponent<Image>().color = tempColor;
        }
        if (cardLevel > 1)
        {
            tempColor = GameObject.Find("Level2").GetComponent<Image>().color;
            tempColor.r = 1;
            tempColor.g = 1;
            tempColor.b = 1;
            tempColor.a = 1;

            ArtworkAlpha(GameObject.Find("Level2"), 1);
            GameObject.Find("Level2").GetComponent<Image>().color = tempColor;
        }
        if (cardLevel > 2)
        {
            tempColor = GameObject.Find("Level3").GetComponent<Image>().color;
            tempColor.r = 1;
            tempColor.g = 1;
            tempColor.b = 1;
            tempColor.a = 1;

            ArtworkAlpha(GameObject.Find("Level3"), 1);
            GameObject.Find("Level3").GetComponent<Image>().color = tempColor;
        }     
        //kontrola, jestli je karta dostupna k levelu, pokud ma level, odstranit covery od toho levelu
        if (SceneManager.GetActiveScene().name == "Menu")
        {

            // Covers from the previous call are cleared before new ones are added, so repeated
            // calls do not stack covers.
            RemoveCovers();
            
            // At level 0 the next step is Level1: with gems of at least level1Price, Level1 gets
            // an upgrade button showing the price and only Level2 and Level3 are covered. Example:
            // 500 gems against a price of 300 takes this branch; 200 gems takes the next one.
            if (cardLevel == 0 && PlayerPrefs.GetInt("gems") >= cardScript.GetComponent<Card_Script>().level1Price)
            { 
                Instantiate(levelCover, GameObject.Find("Level2").transform);
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelButton, GameObject.Find("Level1").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level1Price;
                // Clicking runs LevelUpCard on this component, which charges the price and then
                // calls ShowPrice again.
                go.GetComponentInChildren<Button>().onClick.AddListener(() => LevelUpCard());                
            }
            else if(cardLevel == 0 && PlayerPrefs.GetInt("gems") < cardScript.GetComponent<Card_Script>().level1Price && cardScript.GetComponent<Card_Script>().level1Price < 100000)
            {
                // Too few gems: all three upper panels are covered and Level1 only shows its price
                // as text. A price of 100000 or more fails this branch's last test as well as the
                // branch above, so nothing is added for that level.
                Instantiate(levelCover, GameObject.Find("Level1").transform);
                Instantiate(levelCover, GameObject.Find("Level2").transform);
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelText, GameObject.Find("Level1").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level1Price;
            }

            // Same pattern one step up: at level 1 only Level3 is covered when the button is
            // offered, and both Level2 and Level3 when gems fall short.
            if (cardLevel == 1 && PlayerPrefs.GetInt("gems") >= cardScript.GetComponent<Card_Script>().level2Price)
            {
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelButton, GameObject.Find("Level2").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level2Price;
                go.GetComponentInChildren<Button>().onClick.AddListener(() => LevelUpCard());     
            }
            else if (cardLevel == 1 && PlayerPrefs.GetInt("gems") < cardScript.GetComponent<Card_Script>().level2Price && cardScript.GetComponent<Card_Script>().level2Price < 100000)
            {
                Instantiate(levelCover, GameObject.Find("Level2").transform);
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelText, GameObject.Find("Level2").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level2Price;
            }

            // At level 2 an affordable upgrade adds no cover at all; at level 3 none of these
            // branches match, so after RemoveCovers every panel stays uncovered.
            if (cardLevel == 2 && PlayerPrefs.GetInt("gems") >= cardScript.GetComponent<Card_Script>().level3Price)
            {
                GameObject go = Instantiate(levelButton, GameObject.Find("Level3").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level3Price;
                go.GetComponentInChildren<Button>().onClick.AddListener(() => LevelUpCard());     
            }
            else if (cardLevel == 2 && PlayerPrefs.GetInt("gems") < cardScript.GetComponent<Card_Script>().level3Price && cardScript.GetComponent<Card_Script>().level3Price < 100000)
            {
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelText, GameObject.Find("Level3").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level3Price;
            }
        }
        else if (SceneManager.GetActiveScene().name == "Game")
        {
            // Here no upgrade button is offered: whatever the gem balance, every level above the
            // current one is covered and the next level's price appears as text only. At cardLevel
            // 3 nothing is added.
            RemoveCovers();

            if (cardLevel == 0)
            {
                Instantiate(levelCover, GameObject.Find("Level1").transform);
                Instantiate(levelCover, GameObject.Find("Level2").transform);
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelText, GameObject.Find("Level1").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level1Price;
            }

            if (cardLevel == 1)
            {
                Instantiate(levelCover, GameObject.Find("Level2").transform);
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelText, GameObject.Find("Level2").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level2Price;
            }            

            if (cardLevel == 2)
            {
                Instantiate(levelCover, GameObject.Find("Level3").transform);

                GameObject go = Instantiate(levelText, GameObject.Find("Level3").transform);
                go.GetComponentInChildren<Text>().text = "" + cardScript.level3Price;
            }            
        };



        // LevelUpCard passes the newly reached level here, so the fireworks land on the panel just
        // unlocked; a value of 0 or 4 adds none.
        if (effectOn == 1)
        {
            print("Udelej efekt na "+effectOn);
            Instantiate(fireWorks, GameObject.Find("Level1").transform);
        }
        else if(effectOn == 2)
        {
            print("Udelej efekt na "+effectOn);
            Instantiate(fireWorks, GameObject.Find("Level2").transform);
        }
        else if (effectOn == 3)
        {
            print("Udelej efekt na "+effectOn);
            Instantiate(fireWorks, GameObject.Find("Level3").transform);
        }

    }

    /// <summary>
    /// Relies on cardScript and, in the Menu scene, cCManager having been set by an earlier
    /// ShowPrice for this card.
    /// </summary>
    public void LevelUpCard()
    {

        SoundsFX.Instance.Play("collect01");
        SoundsFX.Instance.Play("magic01");

        // odecist cenu levlu

        string cardsLv = PlayerPrefs.GetString("cardsColl1");


        int cardPos = cardID - 1;
        print("Pozice karty v stringu: " + cardPos);
        // levelKarty is the saved level as a digit character, one ahead of cardLevel: '1' means
        // level 0, so its next step costs level1Price.
        char levelKarty = cardsLv[cardPos];

        print(levelKarty);

        int currentGems = PlayerPrefs.GetInt("gems");


        // The price taken is the one for the next level. At '4', or at any character outside '1'
        // to '4', nothing is subtracted, yet the unchanged balance is still saved below. In the
        // Menu scene the button only appears when gems cover the price.
        if (levelKarty == '1')
        {
            currentGems -= cardScript.GetComponent<Card_Script>().level1Price;
            //level jedna
        }
        else if (levelKarty == '2')
        {
            currentGems -= cardScript.GetComponent<Card_Script>().level2Price;
            //level  2

        }
        else if (levelKarty == '3')
        {
            currentGems -= cardScript.GetComponent<Card_Script>().level3Price;
            //level 3
        }
        else if (levelKarty == '4')
        {
            //maxlvl
        }





        // ulozit a aktualizovat gemy



        PlayerPrefs.SetInt("gems", currentGems);

        // The display is refreshed through whichever component the scene has: the collection
        // manager's counter text in Menu, Game_Controller.UpdateGems in Game.
        if(SceneManager.GetActiveScene().name == "Menu") //pokud jsme na menu
        {
            cCManager.coinsCounter.text = "" + PlayerPrefs.GetInt("gems");
        }
        else if (SceneManager.GetActiveScene().name == "Game") // pokud jsme ve hre
        {
            GameObject.Find("Game Controller").GetComponent<Game_Controller>().UpdateGems();
        }

        //nastaveni karty novou cenou



        int newLvl = levelKarty;

        // newLvl was assigned from a char, so it holds the character code: '1' becomes 49 and the
        // increment gives 50, the code of '2'. The managers receive this code, not a small level
        // number.
        newLvl++;

        print("menim prvni kopie karet");

        if (SceneManager.GetActiveScene().name == "Menu") //pokud jsme na menu
        {
            // The Menu path passes the "cardsColl1" key to CardCollectionManager and the Game path
            // passes "collection1" to Cards_Manager; both get the same zero-based position and new
            // character code.
            cCManager.ChangeCardStatus("cardsColl1", cardPos, newLvl);
        }
        else if (SceneManager.GetActiveScene().name == "Game") // pokud jsme ve hre
        {
            GameObject.Find("Cards Manager").GetComponent<Cards_Manager>().ChangeCardStatus("collection1", cardPos, newLvl);
        }

        // Subtracting 49, the code of '1', turns the new code back into the level just reached:
        // '1' becomes 50 and then 1, so ShowPrice rebuilds the panels and plays fireworks on
        // Level1. From '4' the result is 4, which plays none.
        ShowPrice(newLvl-49);
    }

    /// <summary>
    /// Removes every active object tagged levelcover in the scene, not only those under this card's
    /// panels; the removal takes effect at the end of the frame.
    /// </summary>
    public void RemoveCovers()
    {
        GameObject[] goCovers = GameObject.FindGameObjectsWithTag("levelcover");

        for (int i = 0; i < goCovers.Length; i++)
        {
            Destroy(goCovers[i]);
        }
    }

    /// <summary>
    /// Sets only the alpha of direct children tagged artwork and keeps their RGB; deeper
    /// descendants are not visited.
    /// </summary>
    public void ArtworkAlpha(GameObject cardObject, float artworkAlpha)
    {
        //checkni deti a najdi artworky
        print("Artwork Alpha Change " + cardObject.transform.parent.gameObject.name);
        // The log line above reads cardObject's parent, so the panel must have one; the loop
        // itself works only on cardObject's own transform.
        Transform parent = cardObject.transform;

        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.tag == "artwork")
            {
                // Color is a struct, so the copy is changed and then written back; changing
                // tempColor.a alone would leave the Image untouched.
                var tempColor = parent.GetChild(i).GetComponent<Image>().color;
                tempColor.a = artworkAlpha;

                parent.GetChild(i).GetComponent<Image>().color = tempColor;
            }
        }
    }

}
