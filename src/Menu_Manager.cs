/*
 * Drives the main menu. On start it sets the music and tutorial buttons from PlayerPrefs; after
 * that it opens the hero selection and trophies panels and loads scenes or dungeons, playing a
 * SoundsFX clip first. Each hero's deck is a PlayerPrefs string ("cardsDeck1" to "cardsDeck4" for
 * barbar, thief, sorcerer and paladin). NonZerosInString counts the characters in that string that
 * are not '0', and that count is the number of cards. HeroMenuOn shows each count against 15.
 * SelectHero starts the game only when the chosen deck has at least 15 cards; otherwise it shakes
 * that hero's button and shows how many cards are missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu_Manager : MonoBehaviour
{
    public GameObject tutorialButton;
    public GameObject TutorialButtonBlock;
    public GameObject buttonManager;
    public GameObject cardsManagerUI;
    public GameObject selectHeroMenu;
    public GameObject trophiesMenu;
    public GameObject mainMenu;
    public GameObject barbarDeckBtn;
    public GameObject thiefDeckBtn;
    public GameObject sorcererDeckBtn;
    public GameObject paladinDeckBtn;
    public Text cardsBarbar;
    public Text cardsThief;
    public Text cardsSorcerer;
    public Text cardsPaladin;
    public string inMenu = "main";
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so the music stays stopped until MusicOn has been
        // stored as 1. The on and off buttons are toggled to match.
        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Play();
            buttonManager.GetComponent<Buttons_Manager>().musicOn.SetActive(true);
            buttonManager.GetComponent<Buttons_Manager>().musicOff.SetActive(false);
        }
        else
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            buttonManager.GetComponent<Buttons_Manager>().musicOn.SetActive(false);
            buttonManager.GetComponent<Buttons_Manager>().musicOff.SetActive(true);
        }

        // While Tutorial is 1, the block object is shown and the tutorial button is hidden;
        // otherwise the reverse.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            TutorialButtonBlock.SetActive(true);
            tutorialButton.SetActive(false);
        }
        else
        {
            TutorialButtonBlock.SetActive(false);
            tutorialButton.SetActive(true);
        }

        // A stored "yes" opens the hero menu once. It is set back to "no" first, so a later return
        // to this scene does not open the menu again.
        if(PlayerPrefs.GetString("TutorialDone") == "yes")
        {
            PlayerPrefs.SetString("TutorialDone", "no");
            HeroMenuOn();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("escape"))
        {
            // Escape returns to the main menu while the cards manager is open and quits from the
            // main menu. In any other state it does nothing.
            if (cardsManagerUI.activeSelf)
            {
                buttonManager.GetComponent<Buttons_Manager>().ToMainMenu();
            }
            else if (inMenu == "main")
            {
                print("QUIT");
                Application.Quit();
            }
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void ResetAll()
    {
        // Deletes every stored key, including decks and the music and tutorial flags, and then
        // restarts from the Initial scene.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Initial");
    }

    public void LoadScene(string scene)
    {
        SoundsFX.Instance.Play("dooropen02");
        SceneManager.LoadScene(scene);
    }

    public void LoadDungeon(string dungeon)
    {
        SoundsFX.Instance.Play("dooropen02");
        PlayerPrefs.SetString("Dungeon", dungeon);
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Works as a toggle: a second call hides the hero menu. While Tutorial is 1, it loads the
    /// Tutorial scene instead and never opens the menu.
    /// </summary>
    public void HeroMenuOn()
    {
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            LoadScene("Tutorial");
        }
        else
        {
            SoundsFX.Instance.Play("dooropen01");
            if (!selectHeroMenu.activeSelf)
            {
                selectHeroMenu.SetActive(true);

                // Each label is red below 15 cards and green at 15 or more. For example, a deck
                // string with 12 non-'0' characters shows a red "12/15".
                if (NonZerosInString(PlayerPrefs.GetString("cardsDeck1")) < 15)
                    cardsBarbar.color = Color.red;
                else
                    cardsBarbar.color = Color.green;

                if (NonZerosInString(PlayerPrefs.GetString("cardsDeck2")) < 15)
                    cardsThief.color = Color.red;
                else
                    cardsThief.color = Color.green;

                if (NonZerosInString(PlayerPrefs.GetString("cardsDeck3")) < 15)
                    cardsSorcerer.color = Color.red;
                else
                    cardsSorcerer.color = Color.green;

                if (NonZerosInString(PlayerPrefs.GetString("cardsDeck4")) < 15)
                    cardsPaladin.color = Color.red;
                else
                    cardsPaladin.color = Color.green;

                cardsBarbar.text = "" + NonZerosInString(PlayerPrefs.GetString("cardsDeck1")) + "/15";
                cardsThief.text = "" + NonZerosInString(PlayerPrefs.GetString("cardsDeck2")) + "/15";
                cardsSorcerer.text = "" + NonZerosInString(PlayerPrefs.GetString("cardsDeck3")) + "/15";
                cardsPaladin.text = "" + NonZerosInString(PlayerPrefs.GetString("cardsDeck4")) + "/15";
            }
            else
                selectHeroMenu.SetActive(false);
        }
    }

    public void SelectHero(string hero)
    {
        PlayerPrefs.SetString("hero", hero);
        // A hero name that matches none of the four leaves cardDeck at 0. The call then takes the
        // failure branch, but no button shakes, and the name is still saved under "hero".
        int cardDeck = 0;
        if (hero == "barbar")
            cardDeck = NonZerosInString(PlayerPrefs.GetString("cardsDeck1"));
        if (hero == "thief")
            cardDeck = NonZerosInString(PlayerPrefs.GetString("cardsDeck2"));
        if (hero == "sorcerer")
            cardDeck = NonZerosInString(PlayerPrefs.GetString("cardsDeck3"));
        if (hero == "paladin")
            cardDeck = NonZerosInString(PlayerPrefs.GetString("cardsDeck4"));

        // The rule "> 14" is the same as the threshold of 15 used in HeroMenuOn. On success, the
        // object named "Select Hero" is flagged as selected and the game always starts at dungeon
        // dng001.
        if (cardDeck > 14)
        {
            GameObject.Find("Select Hero").GetComponent<Select_Hero_Manager>().selected = true;
            SoundsFX.Instance.Play("dooropen02");
            PlayerPrefs.SetString("Dungeon", "dng001");
            SceneManager.LoadScene("Game");
        }
        else
        {
            SoundsFX.Instance.Play("incorrect01");
            if (hero == "barbar")
            {
                StartCoroutine(ItemShake(barbarDeckBtn));
                // The red text shows the shortfall: a deck with 11 cards shows "-4" at the
                // button's position.
                BattlefieldInfoManager.Instance.CreateRedText("-" + (15 - NonZerosInString(PlayerPrefs.GetString("cardsDeck1"))), barbarDeckBtn.transform.position);
            }
            else if (hero == "thief")
            {
                StartCoroutine(ItemShake(thiefDeckBtn));
                BattlefieldInfoManager.Instance.CreateRedText("-" + (15 - NonZerosInString(PlayerPrefs.GetString("cardsDeck2"))), thiefDeckBtn.transform.position);
            }
            else if (hero == "sorcerer")
            {
                StartCoroutine(ItemShake(sorcererDeckBtn));
                BattlefieldInfoManager.Instance.CreateRedText("-" + (15 - NonZerosInString(PlayerPrefs.GetString("cardsDeck3"))), sorcererDeckBtn.transform.position);
            }
            else if (hero == "paladin")
            {
                StartCoroutine(ItemShake(paladinDeckBtn));
                BattlefieldInfoManager.Instance.CreateRedText("-" + (15 - NonZerosInString(PlayerPrefs.GetString("cardsDeck4"))), paladinDeckBtn.transform.position);
            }
        }
    }

    /// <summary>
    /// Every character other than '0' counts as one card, whether it is a digit or not, and empty
    /// text gives 0. For example, "10201" gives 3.
    /// </summary>
    public int NonZerosInString(string text)
    {
        int nonZeros = 0;
        for (int x = 0; x < text.Length; x++)
        {
            if (text[x] != '0')
                nonZeros += 1;
        }
          
        return nonZeros;
    }

    public void ShowTrophiesInMenu()
    {
        print("Showing trophies");
        SoundsFX.Instance.Play("dooropen01");
        mainMenu.SetActive(false);
        trophiesMenu.SetActive(true);
        GameObject[] plussymbols;
        // Every object tagged symbolplus is destroyed whenever the trophies panel opens, so those
        // markers are gone after the panel closes.
        plussymbols = GameObject.FindGameObjectsWithTag("symbolplus");
        for (int i = 0; i < plussymbols.Length; i++)
        {
            Destroy(plussymbols[i]);
        }
    }

    public void CloseTrophiesMenu()
    {
        print("Closing trophies");
        SoundsFX.Instance.Play("dooropen01");
        mainMenu.SetActive(true);
        trophiesMenu.SetActive(false);
    }

    /// <summary>
    /// Shakes the item five times. Each time it rotates the item by a random angle of up to 7
    /// degrees either way around z, then eases it 10% per frame toward the identity rotation for
    /// about 0.2 seconds. At the end it puts back the rotation the item had when the shake began.
    /// </summary>
    public IEnumerator ItemShake(GameObject item)
    {
        Quaternion initialRot = item.transform.rotation;
        Quaternion originalRotation = Quaternion.identity;
        for (int i = 0; i < 5; i++)
        {
            item.transform.Rotate(0, 0, Random.Range(-7f, 7f));
            float t = 0;
            do
            {
                // Skips the easing step on any frame where the item has been destroyed.
                if (item)
                    item.transform.rotation = Quaternion.Lerp(item.transform.rotation, originalRotation, .1f);
                t += Time.deltaTime;
                yield return null;
            } while (t < 0.2f);
        }

        item.transform.rotation = initialRot;
        yield return null;
    }
}
