/*
 * Shows one boss trophy in the Menu scene and handles its one-time gem bonus, using PlayerPrefs
 * "gems" and "bosses", a string with one state character per boss. Start builds a bonus button
 * when the bonus is open. A click runs AddBonusTeeth, which stores the gems, marks the bonus taken
 * and starts flying icons, and then RemoveButton swaps the button for a stamp. Update then counts
 * the shown total up to the stored one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;

public class Trophy_Script : MonoBehaviour
{
    /// <summary>
    /// One-based: bossID 1 reads the first character of "bosses".
    /// </summary>
    public int bossID;
    public int bonus;
    public GameObject gemIco;
    /// <summary>
    /// Gem count on screen; Update raises it by one per step until it matches the stored total.
    /// </summary>
    public int gems;
    

    float timer;

    public GameObject container;
    public GameObject shadow;
    public GameObject bonusButton;
    public GameObject canvasForButt;
    public GameObject stamp;


     void Start()
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            timer = Time.time;
            timer += 0.1f;

            int inGems = PlayerPrefs.GetInt("gems");
            gems = inGems;

            GameObject.Find("Gems Counter").GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("gems");


            string bosses = PlayerPrefs.GetString("bosses");
            print(bosses);

            StringBuilder sb = new StringBuilder(bosses);

            print(sb[bossID - 1]);

            // Characters compare by code: below '2' means not won, '2' means won with the bonus
            // open, and above '2' means the bonus is taken. For "3210" and bossID 2 the character
            // is '2', so the button is built.
            if (sb[bossID - 1] < '2')
            {
                print("trofej c. " + bossID + "jeste nemas");
                container.SetActive(false);
                shadow.SetActive(false);
            }
            else if (sb[bossID - 1] == '2')
            {
                print("trofej c. " + bossID + "jiz vlastnis a muzes vybrat bonus");
                container.SetActive(true);
                shadow.SetActive(true);
                GameObject button = Instantiate(bonusButton, canvasForButt.transform);
                button.transform.Find("Bonus Text").gameObject.GetComponent<Text>().text = "+" + bonus;
                // Listeners run in the order added, so the bonus is saved before the button is
                // destroyed.
                button.GetComponent<Button>().onClick.AddListener(delegate { AddBonusTeeth(bonus); });
                button.GetComponent<Button>().onClick.AddListener(delegate { RemoveButton(button); });
            }
            else if (sb[bossID - 1] > '2')
            {
                print("trofej c. " + bossID + "jiz vlastnis a bonus uz jis vybral");
                container.SetActive(true);
                shadow.SetActive(true);
            }
        }
    }
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            // Example: after a bonus raises stored gems from 10 to 13, the counter shows 11, 12
            // and 13, at least 0.2 s apart.
            if (Time.time > timer && gems < PlayerPrefs.GetInt("gems"))
            {
                gems++;
                GameObject.Find("Gems Counter").GetComponent<Text>().text = string.Empty + gems;
                timer = Time.time + 0.2f;
            }
        }

    }

void TakeYourBonus()
    {
        string bosses = PlayerPrefs.GetString("bosses");

        StringBuilder sb = new StringBuilder(bosses);

        // Only a not-won entry is raised to '2'; an entry at '2' or '3' is left as is.
        if (sb[bossID - 1] < '2')
        {
            print("ZISKANA TROFEJ!");
            SoundsFX.Instance.Play("celebration01");

            //stamp - zmena na 2
            sb[bossID - 1] = '2';
            bosses = sb.ToString();
            PlayerPrefs.SetString("bosses", bosses);
        }
    }

    public void AddBonusTeeth (int howmuch)
    {

        int gemsTotal = PlayerPrefs.GetInt("gems");
        gemsTotal += howmuch;
        PlayerPrefs.SetInt("gems", gemsTotal);

        string bosses = PlayerPrefs.GetString("bosses");

        StringBuilder sb = new StringBuilder(bosses);
        print("BONUS VYBRAN! Boss c." + sb[bossID  - 1 ]);
        SoundsFX.Instance.Play("celebration01");

        //stamp - zmena na 3
        sb[bossID - 1] = '3';
        // The entry now holds '3', meaning taken, so the next Start shows the trophy with no
        // button.
        bosses = sb.ToString();
        PlayerPrefs.SetString("bosses", bosses);

        StartCoroutine(GemsUpEffects(howmuch));
    }

    public void RemoveButton(GameObject removeThis)
    {
        SoundsFX.Instance.Play("confirm01");
        GameObject st = Instantiate(stamp, removeThis.transform);
        // Reparenting keeps the stamp's world position at the button while letting it outlive the
        // button.
        st.transform.SetParent(this.transform);
        Destroy(removeThis);
    }

    public IEnumerator GemsUpEffects(int howmuch)
    {

        print("Pridavam " + howmuch + " zubu.");
        GameObject where = GameObject.Find("GemsIco");

        yield return new WaitForSeconds(.5f);
        // For howmuch 5, five icons leave the trophy 0.1 to 0.2 s apart after a half-second wait,
        // each aimed at the GemsIco position read when it spawns.
        for (int i = 0; i < howmuch; i++)
        {
            GameObject signal = Instantiate(gemIco, GameObject.Find("Trophies").transform);
            signal.transform.position = transform.position;

            signal.GetComponent<SpriteRenderer>().sortingLayerName = "Top UI";
            signal.GetComponent<SpriteRenderer>().sortingOrder = 15;

            Vector3 wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlusTrophies());

            yield return new WaitForSeconds(Random.Range(.1f, .2f));
        }

        yield return null;
    }

}
