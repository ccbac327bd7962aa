/*
 * Builds the card collection screen from strings stored in PlayerPrefs, and lets the player add
 * cards to or remove them from the current hero's deck and buy card level-ups with gems. The
 * collection string has one character per entry of allCards. Each hero's deck string holds card
 * ids as characters offset by 48, with '0' marking an empty slot. ShowPlayersCards must run before
 * DeckBuilder or ShowCardMenu, because those two find the spawned card copies by their "(Clone)"
 * names. Every stored change goes through ChangeCardStatus, and ShowDeckCount refreshes the
 * counter afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CardCollectionManager : MonoBehaviour
{
    public GameObject cardMenuButton;
    public GameObject backButton;
    public GameObject infoBox;
    public Text coinsCounter;
    public Text cardCounter;
    /// <summary>
    /// Selects the deck key: "barbarian" uses cardsDeck1, "thief" cardsDeck2, "sorcerer" cardsDeck3
    /// and "paladin" cardsDeck4. Methods that preload cardsDeck1 keep reading it for any other
    /// value.
    /// </summary>
    public string hero;

    /*
        1 - 100gem
        2 - 500gem
        3 - 1000gem
        4 - UZ MAX!!!!
    */

    //level up cards prices
    public int level1Price = 100;
    public int level2Price = 500;
    public int level3Price = 1000;


    //cardUI
    public GameObject cardsUI;

    //cards preFabs
    public GameObject cardsList;
    public GameObject deckSign;
    public GameObject emptyCard;
    public GameObject cardBase, cardAttack, cardFireball,
        cardMagicShield, cardBarrier, cardDetection, cardSleep,
        cardRegeneration, cardVampirise, cardMercenary, cardCoinsup,
        cardReflection, cardTPChange, cardBossAttack, cardBossDeff,
        cardBarbar01, cardThief01, cardSorcerer01, cardPaladin01,
        cardPoisonStab, cardDeadArm, cardParalyze, cardSwap,
        cardEvilBlood, cardMercenaryPlus, cardNightShadow,
        cardCardShred, cardMaxLifeUp, cardMinionFatalKill,
        cardWendigo, cardBackup, cardFairPlay, cardHealingSpree, cardBalance, cardGodMode;

    /// <summary>
    /// Index i matches character i of the collection string and card id i + 1. For example,
    /// cardFireball is index 2, collection character 2 and card id 3.
    /// </summary>
    public GameObject[] allCards;

    /// <summary>
    /// allCards stays unset until this runs, so every other method here depends on Start having run
    /// first.
    /// </summary>
    void Start()
    {
        //gettin coins
        coinsCounter.text = "" + PlayerPrefs.GetInt("gems");

        //filling card GameObjects array
        allCards = new GameObject[35];
        // The array holds exactly these 35 entries, so a collection string longer than 35
        // characters would make ShowPlayersCards index past the end.
        allCards[0] = cardBase;
        allCards[1] = cardAttack;
        allCards[2] = cardFireball;
        allCards[3] = cardMagicShield;
        allCards[4] = cardBarrier;
        allCards[5] = cardDetection;
        allCards[6] = cardSleep;
        allCards[7] = cardRegeneration;
        allCards[8] = cardVampirise;
        allCards[9] = cardMercenary;
        allCards[10] = cardCoinsup;
        allCards[11] = cardReflection;
        allCards[12] = cardTPChange;
        allCards[13] = cardBossAttack;
        allCards[14] = cardBossDeff;
        allCards[15] = cardBarbar01;
        allCards[16] = cardThief01;
        allCards[17] = cardSorcerer01;
        allCards[18] = cardPaladin01;
        allCards[19] = cardPoisonStab;
        allCards[20] = cardDeadArm;
        allCards[21] = cardParalyze;
        allCards[22] = cardSwap;
        allCards[23] = cardEvilBlood;
        allCards[24] = cardMercenaryPlus;
        allCards[25] = cardNightShadow;
        allCards[26] = cardCardShred;
        allCards[27] = cardMaxLifeUp;
        allCards[28] = cardMinionFatalKill;
        allCards[29] = cardWendigo;
        allCards[30] = cardBackup;
        allCards[31] = cardFairPlay;
        allCards[32] = cardHealingSpree;
        allCards[33] = cardBalance;
        allCards[34] = cardGodMode;
    }

    public void ShowPlayersCards()
    {
        //gettin coins
        coinsCounter.text = "" + PlayerPrefs.GetInt("gems");

        cardsUI.SetActive(true);
        cardsList.SetActive(true);

        // Removes every card-tagged object left from an earlier call, so rebuilding the list does
        // not duplicate cards.
        GameObject[] cardsAlreadyVisible = GameObject.FindGameObjectsWithTag("card");

        foreach (GameObject carder in cardsAlreadyVisible)
        {
            Destroy(carder);
        }

        // The collection always comes from cardsColl1 whatever the hero; only the deck key depends
        // on hero.
        string poolOfCards = PlayerPrefs.GetString("cardsColl1");
        string playerDeck = PlayerPrefs.GetString("cardsDeck1");

        if (hero == "barbarian")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck1");
        }
        else if (hero == "thief")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck2");
        }
        else if (hero == "sorcerer")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck3");
        }
        else if (hero == "paladin")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck4");
        }

        // Each position yields one slot in the list: a non-'0' character spawns that card's
        // prefab, and a '0' spawns the emptyCard placeholder.
        for (int i = 0; i < poolOfCards.Length; i++)
        {
            if (poolOfCards[i] != '0')
            {
                //nastavim si pocatecni barvu vsech karet na dark
                Color neactive = allCards[i].GetComponent<Image>().color;
                // The prefab itself is tinted grey before cloning, so every copy starts dimmed and
                // only cards found in the deck are brightened below.
                neactive.r = 0.35f;
                neactive.g = 0.35f;
                neactive.b = 0.35f;
                allCards[i].GetComponent<Image>().color = neactive;

                GameObject showThis = null;


                //If hero is barbarian - not showing charachter oriented cards too
                if (hero == "barbarian" && i != 16 && i != 17 && i != 18)
                {
                    //making visible analog of card
                    showThis = Instantiate(allCards[i], cardsList.transform);
                    showThis.GetComponent<Button>().interactable = true;
                }
                else if (hero == "thief" && i != 15 && i != 17 && i != 18)
                {
                    //making visible analog of card
                    showThis = Instantiate(allCards[i], cardsList.transform);
                    showThis.GetComponent<Button>().interactable = true;
                }
                else if (hero == "sorcerer" && i != 16 && i != 15 && i != 18)
                {
                    //making visible analog of card
                    showThis = Instantiate(allCards[i], cardsList.transform);
                    showThis.GetComponent<Button>().interactable = true;
                }
                else if (hero == "paladin" && i != 16 && i != 17 && i != 15)
                {
                    //making visible analog of card
                    showThis = Instantiate(allCards[i], cardsList.transform);
                    showThis.GetComponent<Button>().interactable = true;
                }

                // Sets the copy's scale to 1 once it sits under cardsList.
                if (showThis)
                {
                    showThis.transform.localScale = new Vector3(1, 1, 1);
                }

                //id in list + 48 = ascii >> 48i is 0
                for (int k = 0; k < playerDeck.Length; k++)
                {
                    // A deck character holds card id + 48, so slot i matches when NumberOfCard
                    // returns i + 1. For example, i = 2 (fireball) matches deck character '3',
                    // since 51 - 48 = 3.
                    if (i + 1 == NumberOfCard(playerDeck[k]))
                    {
                        // A match turns the copy fully white, marking the card as already in the
                        // deck.
                        Color active = showThis.GetComponent<Image>().color;
                        active.r = 255.0f / 255.0f;
                        active.g = 255.0f / 255.0f;
                        active.b = 255.0f / 255.0f;

                        showThis.GetComponent<Image>().color = active;
                    }
                }
            }
            else
            {
                //noting - disable card
                Instantiate(emptyCard, cardsList.transform);
            }
        }

        ShowDeckCount();
    }

    public void OperateWithCard(int cardIdentity)
    {
        print("operuju s kartou");
        // Closes the open card menu before acting on the card.
        Destroy(GameObject.Find("CardMenu(Clone)"));

        string playerDeck = PlayerPrefs.GetString("cardsDeck1");

        if (hero == "barbarian")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck1");
        }
        else if (hero == "thief")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck2");
        }
        else if (hero == "sorcerer")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck3");
        }
        else if (hero == "paladin")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck4");
        }

        //find if card is in thr deck; if is = position in cardsDeck
        bool inDeck = false;

        // Scans the whole hero deck, and one matching character is enough. inDeck is then passed
        // as DeckBuilder's discard flag: a card already in the deck is removed and any other card
        // is added.
        for (int i = 0; i < playerDeck.Length; i++)
        {
            if (NumberOfCard(playerDeck[i]) == cardIdentity)
            {
                inDeck = true;
            }
        }
        //if is = switch, else find position and fill to that position

        DeckBuilder(cardIdentity, inDeck);
    }

    /// <summary>
    /// Card level upgrade.
    /// </summary>
    /// <param name="cardIdentity">This is ID of any card. You want to upgrade cards level.</param>
    public void LevelUpCard(int cardIdentity)
    {
        //zvuk
        SoundsFX.Instance.Play("collect01");
        SoundsFX.Instance.Play("magic01");

        string cardsCollection = PlayerPrefs.GetString("cardsColl1");
        bool secondCollection = false;

        // Ids above 1000 address the second collection string. For example, 1003 becomes card 3,
        // read from cardsColl2 at position 2.
        if (cardIdentity > 1000)
        {
            cardIdentity -= 1000;
            cardsCollection = PlayerPrefs.GetString("cardsColl2");
            secondCollection = true;
        }

        int levelPosition = cardIdentity - 1;
        print("Pozice karty v stringu: " + levelPosition);

        // The character at this position is the card's current level, from '1' to '4'.
        char levelChar = cardsCollection[levelPosition];
        print(levelChar);

        // The price depends on the current level: '1' costs level1Price, '2' level2Price and '3'
        // level3Price, while '4' costs nothing.
        int amountOfGems = PlayerPrefs.GetInt("gems");

        //abaut to price

        if (levelChar == '1')
        {
            amountOfGems -= level1Price;
        }
        else if (levelChar == '2')
        {
            amountOfGems -= level2Price;
        }
        else if (levelChar == '3')
        {
            amountOfGems -= level3Price;
        }
        else if (levelChar == '4')
        {

        }

        // Saves the new gem total and mirrors it in the counter text.
        PlayerPrefs.SetInt("gems", amountOfGems);

        coinsCounter.text = "" + PlayerPrefs.GetInt("gems");
        
        //switching
        int switchTo = levelChar;
        // Adding 1 to the character code raises the level one step. For example, '2' (50) becomes
        // 51, which is stored as '3'.
        switchTo += 1;

        //change value of card in collection
        if (!secondCollection)
        {
            print("menim prvni kopie karet");
            // Writes back to whichever collection the id selected above.
            ChangeCardStatus("cardsColl1", levelPosition, switchTo);
        }
        else
        {
            print("menim DRUHE kopie karet");
            ChangeCardStatus("cardsColl2", levelPosition, switchTo);
        }
    }

    public int NumberOfCard(char pismeno)
    {
        // Subtracts the code of '0'. So '0' gives 0 (an empty slot), '7' gives 7, and ':' (58)
        // gives 10, meaning ids above 9 are stored as the characters after '9'.
        int inNumbers = pismeno;
        return inNumbers - 48;
    }

    /// <summary>
    /// With discard false, places idOfCard in the hero deck's first empty slot and brightens its
    /// copy. With discard true, clears the card's slot and dims the copy. Either way, the deck
    /// counter is refreshed at the end.
    /// </summary>
    public void DeckBuilder(int idOfCard, bool discard)
    {
        string playerDeck = PlayerPrefs.GetString("cardsDeck1");

        if (hero == "barbarian")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck1");
        }
        else if (hero == "thief")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck2");
        }
        else if (hero == "sorcerer")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck3");
        }
        else if (hero == "paladin")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck4");
        }

        bool freeSlotInDeck = false;

        if (!discard)
        {
            // Adding needs at least one '0' slot; a full deck only plays the incorrect sound.
            for (int i = 0; i < playerDeck.Length; i++)
            {
                if (playerDeck[i] == '0')
                {
                    freeSlotInDeck = true;
                }
            }

            if (!freeSlotInDeck)
            {
                SoundsFX.Instance.Play("incorrect01");
            }
            else if (freeSlotInDeck)
            {
                int firstZero = 19;

                //naleznu pozici prvni nuly
                for (int i = playerDeck.Length - 1; i >= 0; i--)
                {
                    // The scan runs backwards, so the last assignment is the lowest index. For
                    // example, deck "30500" sets 4, then 3, then 1, leaving firstZero at 1.
                    if (playerDeck[i] == '0')
                    {
                        firstZero = i;
                    }
                }

                //tu nulu nahradim cislem pro kartu
                ChangeCardStatus("deck", firstZero, idOfCard + 48);
                // The slot now holds idOfCard + 48. The copy is found by its prefab name plus
                // "(Clone)", the name Unity gives instantiated copies.
                string cloneName = allCards[idOfCard - 1].name;
                cloneName += "(Clone)";
                Color active = GameObject.Find(cloneName).GetComponent<Image>().color;
                active.r = 255.0f / 255.0f;
                active.g = 255.0f / 255.0f;
                active.b = 255.0f / 255.0f;
                GameObject.Find(cloneName).GetComponent<Image>().color = active;

                Transform cardClone = GameObject.Find(cloneName).transform;

                // Children tagged artwork get full alpha, so the card picture shows at full
                // opacity.
                for (int i = 0; i < cardClone.childCount; i++)
                {
                    if (cardClone.GetChild(i).gameObject.tag == "artwork")
                    {
                        Color artwork = cardClone.GetChild(i).GetComponent<Image>().color;
                        artwork.a = 1;
                        cardClone.GetChild(i).GetComponent<Image>().color = artwork;
                    }
                }
            }
        }
        else if (discard)//takhle z decku wyhazuju
        {
            int idInDeck = 0;
            for (int i = 0; i < playerDeck.Length; i++)
            {
                // The loop does not stop at the first match, so if the id appears twice the last
                // slot is cleared. idInDeck stays 0 when nothing matches.
                if (NumberOfCard(playerDeck[i]) == idOfCard)
                {
                    idInDeck = i;
                }
            }

            // Writing 48 stores '0' and frees the slot. The copy then goes back to the grey used
            // for cards outside the deck.
            ChangeCardStatus("deck", idInDeck, 48);
            string cloneName = allCards[idOfCard - 1].name;
            cloneName += "(Clone)";
            Color active = GameObject.Find(cloneName).GetComponent<Image>().color;
            active.r = 0.35f;
            active.g = 0.35f;
            active.b = 0.35f;

            GameObject.Find(cloneName).GetComponent<Image>().color = active;
        }
        //load
        ShowDeckCount();
    }

    public void ShowDeckCount()
    {
        string playerDeck = PlayerPrefs.GetString("cardsDeck1");

        if (hero == "barbarian")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck1");
        }
        else if (hero == "thief")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck2");
        }
        else if (hero == "sorcerer")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck3");
        }
        else if (hero == "paladin")
        {
            playerDeck = PlayerPrefs.GetString("cardsDeck4");
        }

        // Counts every non-'0' character as a card. Fewer than 15 shows the counter in red and 15
        // or more in green; for example, "12/15" shows in red.
        int cardsInDeckNow = 0;

        for (int i = 0; i < playerDeck.Length; i++)
        {
            if (playerDeck[i] != '0')
            {
                cardsInDeckNow += 1;
            }
        }

        if (cardsInDeckNow < 15)
        {
            cardCounter.color = Color.red;
        }
        else
        {
            cardCounter.color = Color.green;
        }


        cardCounter.text = cardsInDeckNow + "/15";
    }

    /// <summary>
    /// Change the value of certain id in requested card collection/deck.
    /// </summary>
    /// <param name="kind">What card deck/list we want to manipulate.</param>
    /// <param name="id">ID of the card in requested deck.</param>
    /// <param name="to">Change to.</param>
    public void ChangeCardStatus(string kind, int id, int to)
    {
        // Every stored change, level-ups included, plays this sound.
        SoundsFX.Instance.Play("card01");

        print("Deck: " + kind);
        print("Nove ASCII karty, se kterou se manipuluje: " + to);

        string refChanger = string.Empty;

        // "deck" resolves to the current hero's deck key, while "cardsColl1" and "cardsColl2" are
        // used directly. Any other kind leaves the string empty.
        if (kind == "deck")
        {
            if (hero == "barbarian")
            {
                refChanger = PlayerPrefs.GetString("cardsDeck1");
            }
            else if (hero == "thief")
            {
                refChanger = PlayerPrefs.GetString("cardsDeck2");
            }
            else if (hero == "sorcerer")
            {
                refChanger = PlayerPrefs.GetString("cardsDeck3");
            }
            else if (hero == "paladin")
            {
                refChanger = PlayerPrefs.GetString("cardsDeck4");
            }
        }
        else if (kind == "cardsColl1")
        {
            refChanger = PlayerPrefs.GetString("cardsColl1");
        }
        else if (kind == "cardsColl2")
        {
            refChanger = PlayerPrefs.GetString("cardsColl2");
        }

        print(refChanger + " Deck PRED zmenou.");
        var sb = new System.Text.StringBuilder(refChanger);
        // Replaces only the character at id with the one whose code is to; the StringBuilder
        // indexer throws if id is outside the string.
        sb[id] = (char)to;

        refChanger = sb.ToString();

        // The result is saved under the same key it was read from.
        if (kind == "deck")
        {
            if (hero == "barbarian")
            {
                PlayerPrefs.SetString("cardsDeck1", refChanger);
            }
            else if (hero == "thief")
            {
                PlayerPrefs.SetString("cardsDeck2", refChanger);
            }
            else if (hero == "sorcerer")
            {
                PlayerPrefs.SetString("cardsDeck3", refChanger);
            }
            else if (hero == "paladin")
            {
                PlayerPrefs.SetString("cardsDeck4", refChanger);
            }
            print(refChanger + " Deck PO zmene.");
        }
        else if (kind == "cardsColl1")
        {
            PlayerPrefs.SetString("cardsColl1", refChanger);
            print("cardsColl1 po zmene: " + PlayerPrefs.GetString("cardsColl1"));
        }
        else if (kind == "cardsColl2")
        {
            PlayerPrefs.SetString("cardsColl2", refChanger);
        }
    }

    public void ShowCardMenu(int cardIdentity)
    {
        // Only one menu exists at a time: the old one is removed before a new one is created under
        // the card copy found by name.
        Destroy(GameObject.Find("CardMenu(Clone)"));
        
        string toCard = allCards[cardIdentity - 1].name + "(Clone)";
        print("Card Menu Instantion to "+toCard);

        GameObject cardmenu = Instantiate(cardMenuButton, GameObject.Find(toCard).transform);
        // SetCDButtons wires the menu's buttons, and they read cardID from the menu's parent, so
        // the menu must sit under the card copy.
        cardmenu.GetComponent<CardMenu>().SetCDButtons();
    }
}
