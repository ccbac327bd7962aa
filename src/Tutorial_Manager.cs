/*
 * Runs a scripted tutorial battle in which each tap, card play, reward and stat change is a fixed
 * sequence of animations, sounds and literal text values. Each public TutStep method is the entry
 * point for one player action: it hides the current hint window, removes the pointing hand, and
 * usually starts a matching StepTutor coroutine that animates the outcome, writes the next hint,
 * spawns a new hand on the next target and makes that target's Button interactable. The public
 * tutSteps counter is the shared progress marker: the coroutines and step methods advance it, and
 * TurnOffInfo and OffTutorWindow branch on it. Coin, gem, life and TP counters are written as
 * literal strings that follow one running total, so the steps only make sense in their designed
 * order. Scene objects are looked up by name each time they are needed, so renaming one in the
 * scene breaks every step that looks it up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System;

/// <summary>
/// Expects a CameraShake component on the same GameObject, because TutStep27 fetches it with a
/// plain GetComponent. Also expects each tutbox to hold a Text child for NewTutorText to write
/// into.
/// </summary>
public class Tutorial_Manager : MonoBehaviour
{
    /// <summary>
    /// Step07Tutor activates boss, but the boss's Spine animations are afterwards reached through
    /// the "boss" tag, so that tag must be on an object that is active once boss is switched on.
    /// </summary>
    public GameObject boss;
    /// <summary>
    /// Step20Tutor switches attack01 on at the same moment it points the hand at the flag mark.
    /// </summary>
    public GameObject attack01;
    public GameObject flames01;
    /// <summary>
    /// The window that OffTutorWindow hides. Every place that opens a window assigns it here first
    /// and then activates it, so the next OffTutorWindow call hides the window currently on screen.
    /// </summary>
    public GameObject currentTutorWindow;
    /// <summary>
    /// OffTutorWindow deactivates this on every call, and no method in this class activates it
    /// again.
    /// </summary>
    public GameObject blockingButton;
    /// <summary>
    /// Four hint windows. Only Start shows tutbox01; later steps choose between tutbox02, tutbox03
    /// and tutbox04, and NewTutorText writes into the first Text found among the chosen window's
    /// children.
    /// </summary>
    public GameObject tutbox01;
    public GameObject tutbox02;
    public GameObject tutbox03;
    public GameObject tutbox04;
    public SFX_Manager sfxManager;
    /// <summary>
    /// These labels receive literal values at each step. For example, playerLife goes "2/8", "3/8",
    /// "2/8", "3/8", "2/8" across Step05Tutor, Step08Tutor, Step11Tutor, TutStep26 and TutStep27.
    /// </summary>
    public Text playerLife;
    public Text playerAttack;
    public Text playerDeffense;
    /// <summary>
    /// Spawned under "Player Ico" when the boss hits the hero's defence in Step11Tutor, and under
    /// "Boss Ico" when the hero hits the boss in Step22Tutor.
    /// </summary>
    public GameObject shieldCrack;

    /// <summary>
    /// Each one is spawned at the matching counter icon when that resource is spent: blue in
    /// Step03Tutor, green in Step08Tutor, red in Step13Tutor and Step20Tutor, yellow in
    /// Step29Tutor, and coins in the later card plays. gemFalling is used once, in TutStep16, for
    /// the level-up cost.
    /// </summary>
    public GameObject redTPfalling;
    public GameObject greenTPfalling;
    public GameObject blueTPfalling;
    public GameObject yellowTPfalling;
    public GameObject coinFalling;
    public GameObject gemFalling;

    public GameObject mainCamera;
    /// <summary>
    /// Each instance needs the "tutorhand" tag, because the step methods remove the previous hand
    /// with FindGameObjectWithTag. A hand without that tag would stay on screen.
    /// </summary>
    public GameObject tutorHand;
    /// <summary>
    /// Spawned as a child of the object it marks, such as a counter icon, card or tile, or moved
    /// onto it. This class never destroys it.
    /// </summary>
    public GameObject plopParticle;
    /// <summary>
    /// Each instance is placed over a card price and destroyed three seconds later through Destroy
    /// with a delay.
    /// </summary>
    public GameObject okMark;
    /// <summary>
    /// Instantiated at each tile the hero steps on. This class never removes it, so the highlight
    /// stays for the rest of the scene.
    /// </summary>
    public GameObject tileLight;
    /// <summary>
    /// Prefabs for a single coin and a single gem, which fly from the board to the CoinIco and
    /// GemsIco counters.
    /// </summary>
    public GameObject coin;
    public GameObject gem;

    /// <summary>
    /// Scene objects tied to particular steps, mostly named after the step that first uses them.
    /// itemStep02 and itemStep07 are used again much later, by Step29Tutor and TutStep31.
    /// </summary>
    public GameObject tileStep01;
    public GameObject tileStep02;
    public GameObject tpStep02;
    public GameObject itemStep02;
    public GameObject itemStep03;

    public GameObject tpStep07;
    public GameObject itemStep07;
    public GameObject tileStep07;
    public GameObject tileStep09;
    public GameObject itemStep09;

    /// <summary>
    /// Info panels opened by TutStep15 and TutStep17. TurnOffInfo hides such a panel, and when
    /// tutSteps is 15 or 17 it also moves the tutorial on.
    /// </summary>
    public GameObject fireballCardL1info;
    public GameObject fireballCardL2info;

    public GameObject tileStep24;
    public GameObject itemStep24;

    public GameObject itemStep26;
    public GameObject itemStep27;
    /// <summary>
    /// Activated in TutStep31 once the item is taken. Its Button is made interactable there,
    /// together with a hand pointing at it.
    /// </summary>
    public GameObject openedDoor;
    /// <summary>
    /// Progress counter for the whole tutorial, starting at 1. The step methods and coroutines
    /// write fixed values to it, and TurnOffInfo and OffTutorWindow branch on it. The values are
    /// not strictly rising: TutStep10 writes 9 after Step08Tutor has already reached 10.
    /// </summary>
    public int tutSteps = 1;


    /// <summary>
    /// Opens the tutorial by placing a hand on the red TP tile and fading the first hint into
    /// tutbox01.
    /// </summary>
    private void Start()
    {
        // Stores 0 under "Tutorial" at every scene start. Completion is recorded separately, under
        // "TutorialDone", by TutStep32.
        PlayerPrefs.SetInt("Tutorial", 0);
        // Replaces any Inspector-assigned SFX_Manager. An object named "SFX Manager" carrying that
        // component must exist; otherwise Find returns null and this line throws.
        sfxManager = GameObject.Find("SFX Manager").GetComponent<SFX_Manager>();
        // The hand is parented to the "Tutorial" object but moved onto "TP Red", the tile that
        // TutStep01 handles.
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = GameObject.Find("TP Red").transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        SoundsFX.Instance.Play("monsterlaugh01");
        currentTutorWindow = tutbox01; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext001"], currentTutorWindow));
    }

    /// <summary>
    /// Handles the tap on the red TP tile. tutSteps is raised to 2 before OffTutorWindow runs, so
    /// OffTutorWindow's step-1 branch, which opens tutbox02 with the second hint, is skipped on
    /// this path.
    /// </summary>
    public void TutStep01(GameObject tp)
    {
        tutSteps = 2;
        OffTutorWindow();
        // Disabling the tile's Button stops a second tap from starting Step01Tutor again while the
        // first run is still animating.
        tp.GetComponent<Button>().interactable = false;
        print("Tutorial Step 01");
        SoundsFX.Instance.Play("steps01");
        GameObject light01 = Instantiate(tileLight, GameObject.Find("Tutorial").transform);
        light01.transform.position = tp.transform.position;
        // White is the neutral SpriteRenderer tint, so tileStep01 shows its sprite in its own
        // colours, marking it as visited.
        tileStep01.GetComponent<SpriteRenderer>().color = Color.white;
        // Removes the hand pointing at the tile. Step01Tutor later spawns a new one on tpStep02.
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        // tp serves both as the coin's start point and as the icon that flies to the counter.
        // Step01Tutor destroys it when the flight ends.
        StartCoroutine(Step01Tutor(tp.transform.position, tp, "TP Red"));
    }

    /// <summary>
    /// Handles the blue TP tile. Only the passed object's Button is disabled. The light, tint,
    /// flight start and flying icon all come from tileStep02 and tpStep02, so the visual result is
    /// the same whichever object triggers this.
    /// </summary>
    public void TutStep02(GameObject tp)
    {
        tp.GetComponent<Button>().interactable = false;
        OffTutorWindow();
        tutSteps = 2;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("steps01");
        GameObject light01b = Instantiate(tileLight, GameObject.Find("Tutorial").transform);
        light01b.transform.position = tileStep02.transform.position;
        tileStep02.GetComponent<SpriteRenderer>().color = Color.white;
        // itemStep02 stays in place until TutStep31 destroys it and opens the door.
        itemStep02.SetActive(true);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step02Tutor(tileStep02.transform.position, tpStep02, "TP Blue"));
    }

    /// <summary>
    /// Plays the first card. tutSteps stays at 3, as Step02Tutor left it; Step03Tutor moves it to 4
    /// once the card has been used.
    /// </summary>
    public void TutStep03(GameObject card, Vector3 originalSize)
    {
        print("Tutorial Step " + tutSteps);
        OffTutorWindow();
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        // originalSize is the card's scale before the play. Step03Tutor restores it, because that
        // routine keeps the card instead of destroying it.
        StartCoroutine(Step03Tutor(card, originalSize));
    }

    /// <summary>
    /// Handles discarding a card for its coin price. Step05Tutor counts the price into the coin
    /// counter and then destroys the card.
    /// </summary>
    public void TutStep05(GameObject card, Vector3 originalSize)
    {
        OffTutorWindow();
        tutSteps = 5;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step05Tutor(card, originalSize));
    }

    /// <summary>
    /// Handles the green TP tile. Besides lighting tp, it tints tileStep07 and tileStep01 white and
    /// shows itemStep07, which Step29Tutor and TutStep31 later use as a tap target.
    /// </summary>
    public void TutStep07(GameObject tp)
    {
        OffTutorWindow();
        tutSteps = 7;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("steps01");
        GameObject light07 = Instantiate(tileLight, GameObject.Find("Tutorial").transform);
        light07.transform.position = tp.transform.position;
        itemStep07.SetActive(true);
        tileStep07.GetComponent<SpriteRenderer>().color = Color.white;
        tileStep01.GetComponent<SpriteRenderer>().color = Color.white;
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        // As in TutStep01, tp flies into its counter and is destroyed by Step07Tutor, which maps
        // "TP Green" to GreenTPIco.
        StartCoroutine(Step07Tutor(tp.transform.position, tp, "TP Green"));
    }

    /// <summary>
    /// Plays the card that Step07Tutor pointed at. Step08Tutor spends one green TP and 20 coins and
    /// heals one life.
    /// </summary>
    public void TutStep08(GameObject card, Vector3 originalSize)
    {
        OffTutorWindow();
        tutSteps = 8;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step08Tutor(card, originalSize));
    }

    /// <summary>
    /// Handles the tap on Tile01 (23). The counter is set to 9 here and raised to 12 only at the
    /// end of Step11Tutor, so anything reading tutSteps in between sees 9.
    /// </summary>
    public void TutStep10()
    {
        OffTutorWindow();
        tutSteps = 9;
        print("Tutorial Step " + tutSteps);
        // Disables the tile itself. From here on the tap target is itemStep09, which Step11Tutor
        // makes interactable on the same spot.
        GameObject.Find("Tile01 (23)").GetComponent<Button>().interactable = false;
        SoundsFX.Instance.Play("steps01");
        GameObject light10 = Instantiate(tileLight, GameObject.Find("Tutorial").transform);
        light10.transform.position = tileStep09.transform.position;
        tileStep09.GetComponent<SpriteRenderer>().color = Color.white;
        itemStep09.SetActive(true);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step11Tutor());
    }

    /// <summary>
    /// Collects the gem item shown in TutStep10. The item's Button is disabled at once, and
    /// Step12Tutor destroys the item after the three gems have flown.
    /// </summary>
    public void TutStep12(GameObject item)
    {
        OffTutorWindow();
        tutSteps = 12;
        print("Tutorial Step " + tutSteps);
        item.GetComponent<Button>().interactable = false;
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step12Tutor(item));
    }

    /// <summary>
    /// Plays the card that Step12Tutor pointed at (ATTACK). Step13Tutor spends one red TP and 20
    /// coins and raises attack to 3.
    /// </summary>
    public void TutStep13(GameObject card, Vector3 originalSize)
    {
        OffTutorWindow();
        tutSteps = 13;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step13Tutor(card, originalSize));
    }

    /// <summary>
    /// Opens the level-1 info panel without starting a coroutine. The flow resumes when TurnOffInfo
    /// hides the panel while tutSteps is still 15.
    /// </summary>
    public void TutStep15()
    {
        OffTutorWindow();
        tutSteps = 15;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("hm01");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        fireballCardL1info.SetActive(true);
    }

    /// <summary>
    /// Performs the card level-up. It spawns the fireworks and level-1 prefabs held by FIREBALL's
    /// Card_Script as children of that card, and charges 100 gems.
    /// </summary>
    public void TutStep16()
    {
        OffTutorWindow();
        tutSteps = 16;
        print("Tutorial Step " + tutSteps);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        SoundsFX.Instance.Play("collect01");
        SoundsFX.Instance.Play("magic01");
        Instantiate(GameObject.Find("Card FIREBALL").GetComponent<Card_Script>().fireworks01, GameObject.Find("Card FIREBALL").transform);
        Instantiate(GameObject.Find("Card FIREBALL").GetComponent<Card_Script>().cardLevel1, GameObject.Find("Card FIREBALL").transform);
        // Step12Tutor left the gem counter at "101", so writing "1" alongside the "-100" label
        // keeps the shown total consistent.
        GameObject.Find("Gems Text").GetComponent<Text>().text = "1";
        GameObject gemFallingBonus = Instantiate(gemFalling, GameObject.Find("Tutorial").transform);
        gemFallingBonus.transform.position = GameObject.Find("GemsIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-100", GameObject.Find("Gems Text").transform.position);

        // Hides the level-up card object that Step12Tutor switched on.
        GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().levelUpCard.SetActive(false);
        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext013"], currentTutorWindow));
        // tutSteps goes from 16 to 17 within this one call. TutStep17 writes 17 again, and
        // TurnOffInfo then moves it to 18.
        tutSteps = 17;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card FIREBALL").transform);
        instruction.transform.position = GameObject.Find("Card Position 1").transform.position;
        // The new hand is parented to the fireball card and placed at Card Position 1 for the
        // "info" gesture.
        instruction.GetComponent<Tutorhand>().ShiftCardIE("info");
    }

    /// <summary>
    /// Opens the level-2 info panel. Like TutStep15, it only shows the panel and leaves the next
    /// step to TurnOffInfo at tutSteps 17.
    /// </summary>
    public void TutStep17()
    {
        OffTutorWindow();
        tutSteps = 17;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("hm01");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        fireballCardL2info.SetActive(true);
    }

    /// <summary>
    /// Plays the card that TurnOffInfo pointed at (REDUP). tutSteps is not changed here;
    /// Step18Tutor sets 19 and then 20.
    /// </summary>
    public void TutStep18(GameObject card, Vector3 originalSize)
    {
        OffTutorWindow();
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step18Tutor(card, originalSize));
    }

    /// <summary>
    /// Plays the card that Step18Tutor pointed at (FIREBALL). Step20Tutor spends one red TP and 25
    /// coins and deals two damage to the boss.
    /// </summary>
    public void TutStep20(GameObject card, Vector3 originalSize)
    {
        OffTutorWindow();
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step20Tutor(card, originalSize));
    }

    /// <summary>
    /// Handles the attack button. The passed object is deactivated instead of being made
    /// non-interactable, so it disappears from view.
    /// </summary>
    public void TutStep22(GameObject button)
    {
        OffTutorWindow();
        button.SetActive(false);
        tutSteps = 22;
        print("Tutorial Step " + tutSteps);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step22Tutor());
    }

    /// <summary>
    /// Handles the tap on the tile enabled at the end of Step22Tutor. It lights tileStep24 and
    /// shows itemStep24, which Step24Tutor then marks with a long-tap hand.
    /// </summary>
    public void TutStep24(GameObject button)
    {
        OffTutorWindow();
        button.GetComponent<Button>().interactable = false;
        tutSteps = 24;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("steps01");
        GameObject light24 = Instantiate(tileLight, GameObject.Find("Tutorial").transform);
        light24.transform.position = tileStep24.transform.position;
        tileStep24.GetComponent<SpriteRenderer>().color = Color.white;
        itemStep24.SetActive(true);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step24Tutor());
    }

    /// <summary>
    /// Shows itemStep26 and points a hand at it, without starting a coroutine. The next hint goes
    /// into tutbox04.
    /// </summary>
    public void TutStep25()
    {
        OffTutorWindow();
        tutSteps = 25;
        print("Tutorial Step " + tutSteps);
        GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().itemStep26.SetActive(true);
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = itemStep26.transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext019"], currentTutorWindow));
    }

    /// <summary>
    /// Uses the item shown by TutStep25: destroys it, heals one life with an effect at Tile01 (13),
    /// and sets up Tile01 (31), the yellow TP tile, as the next tap.
    /// </summary>
    public void TutStep26()
    {
        OffTutorWindow();
        tutSteps = 26;
        print("Tutorial Step " + tutSteps);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        Destroy(itemStep26);
        Instantiate(plopParticle, GameObject.Find("Tile01 (13)").transform);
        StartCoroutine(sfxManager.HADeffects("H", GameObject.Find("Player Guy"), 1, GameObject.Find("Tile01 (13)").transform.position));
        GameObject.Find("Life").GetComponent<Image>().fillAmount = 0.4f;
        playerLife.text = "3/8";
        BattlefieldInfoManager.Instance.CreateBigText("+1", playerLife.transform.position);
        SoundsFX.Instance.Play("heal01");
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext020"], currentTutorWindow));
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = GameObject.Find("TP Yellow").transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        GameObject.Find("Tile01 (31)").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Handles the yellow TP tile, which also springs a trap. The shake, flash and trap sound start
    /// immediately. The life loss to "2/8" is applied only when the hero's Defend animation
    /// completes, by which time Step27Tutor is already running.
    /// </summary>
    public void TutStep27()
    {
        OffTutorWindow();
        tutSteps = 27;
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("steps01");
        GameObject light27 = Instantiate(tileLight, GameObject.Find("Tutorial").transform);
        light27.transform.position = GameObject.Find("Tile01 (31)").transform.position;
        itemStep27.SetActive(true);
        // CameraShake is taken from this GameObject rather than from the mainCamera field, so it
        // must be attached next to this component.
        GetComponent<CameraShake>().Shake(0.05f, 0.1f, 1f);
        StartCoroutine(sfxManager.FlashRoutine("hero"));
        SoundsFX.Instance.Play("trap01");
        // Spine's SetAnimation returns the track entry, and the Complete handler is attached to
        // that entry, so it runs when this Defend playback finishes.
        GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Defend", loop: false).Complete += delegate
        {
            playerLife.text = "2/8";
            BattlefieldInfoManager.Instance.CreateBigText("-1", playerLife.transform.position);
            GameObject.Find("Life").GetComponent<Image>().fillAmount = 0.1f;
            SoundsFX.Instance.Play("ouch01");
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
        };
        // Tints white the "Tile Training 1" child, which must exist under "Tile01 (31)".
        GameObject.Find("Tile01 (31)").gameObject.transform.Find("Tile Training 1").GetComponent<SpriteRenderer>().color = Color.white;
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step27Tutor());
    }

    /// <summary>
    /// Handles the skill tap. The passed skill object is destroyed with a plop, and Step28Tutor
    /// reshuffles the cards.
    /// </summary>
    public void TutStep28(GameObject skill)
    {
        OffTutorWindow();
        tutSteps = 28;
        print("Tutorial Step " + tutSteps);
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        SoundsFX.Instance.Play("magic01");
        GameObject plopHit = Instantiate(plopParticle, GameObject.Find("Tutorial").transform);
        plopHit.transform.position = skill.transform.position;
        Destroy(skill);
        StartCoroutine(Step28Tutor());
    }

    /// <summary>
    /// Plays the card that Step28Tutor pointed at (MAGIC SHIELD). tutSteps stays at 29 until
    /// Step29Tutor sets 30 and then 31.
    /// </summary>
    public void TutStep29(GameObject card, Vector3 originalSize)
    {
        OffTutorWindow();
        print("Tutorial Step " + tutSteps);
        SoundsFX.Instance.Play("magic02");
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        StartCoroutine(Step29Tutor(card, originalSize));
    }

    /// <summary>
    /// Takes the item that Step29Tutor pointed at, opens the door, and makes the door the final
    /// target.
    /// </summary>
    public void TutStep31(GameObject item)
    {
        OffTutorWindow();
        tutSteps = 31;
        print("Tutorial Step " + tutSteps);
        item.GetComponent<Button>().interactable = false;
        Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
        GameObject plopHit = Instantiate(plopParticle, GameObject.Find("Tutorial").transform);
        plopHit.transform.position = item.transform.position;
        Destroy(item);
        // Removes itemStep02, which has been visible since TutStep02, and shows openedDoor
        // instead.
        Destroy(itemStep02); openedDoor.SetActive(true);
        SoundsFX.Instance.Play("dooropen02");
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext024"], currentTutorWindow));
        // Set to 32 after the hint starts. TutStep32 does not change it again.
        tutSteps = 32;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = openedDoor.transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        itemStep07.GetComponent<Button>().interactable = true;
        openedDoor.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Ends the tutorial. The "TutorialDone" flag is set in PlayerPrefs immediately, before the
    /// Spell animation.
    /// </summary>
    public void TutStep32(GameObject item)
    {
        OffTutorWindow();
        item.GetComponent<Button>().interactable = false;
        SoundsFX.Instance.Play("celebration01");
        PlayerPrefs.SetString("TutorialDone", "yes");
        GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Spell", loop: false).Complete += delegate
        {
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
            // The change to the "Menu" scene waits for the Spell animation to complete, and the
            // hero is put back to Idle1 just before it.
            GameObject.Find("Buttons Manager").GetComponent<Buttons_Manager>().LoadScene("Menu");
        };
    }

    /// <summary>
    /// Animates the reward for the first TP tile in two phases: a coin flies from from to CoinIco,
    /// then icon flies to the counter chosen by whichTP. The last part is fixed for this step: it
    /// writes the red counter, marks the attack card's red price and points at tpStep02.
    /// </summary>
    public IEnumerator Step01Tutor(Vector3 from, GameObject icon, string whichTP)
    {
        SoundsFX.Instance.Play("coin01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = from;
        float t = 0;
        // Each frame the coin covers 6% of its remaining distance. Over one second at 60 fps,
        // 0.94^60 ≈ 0.024 of the gap is left, so it ends almost on the icon. At lower frame rates
        // more of the gap remains, because the fraction applies per frame.
        float speed = 0.06f;
        do
        {
            // CoinIco is looked up again every frame, so the coin follows the icon if it moves.
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(coinStep);
        // The coin counter shows "1" after this first pickup. Later steps continue the same
        // sequence of literal values.
        GameObject.Find("Coins Text").GetComponent<Text>().text = "1";

        // Defaults to the red icon, so any whichTP other than the four listed also lands on
        // RedTPIco.
        GameObject where = GameObject.Find("RedTPIco");
        if (whichTP == "TP Red")
        {
            where = GameObject.Find("RedTPIco");
        }
        else if (whichTP == "TP Green")
        {
            where = GameObject.Find("GreenTPIco");
        }
        else if (whichTP == "TP Blue")
        {
            where = GameObject.Find("BlueTPIco");
        }
        else if (whichTP == "TP Yellow")
        {
            where = GameObject.Find("YellowTPIco");
        }
        // At 10% per frame the icon is within 0.9^60 ≈ 0.002 of its target after a second at 60
        // fps. The if (icon) test skips moving once Unity reports the icon destroyed.
        t = 0; do { if (icon) { icon.transform.position = Vector3.Lerp(icon.transform.position, where.transform.position, 0.1f); } t += Time.deltaTime; yield return null; } while (t < 1);
        // Snaps the icon exactly onto the counter, closing the last gap the per-frame Lerp leaves.
        if (where && icon) { icon.transform.position = where.transform.position; }
        Instantiate(plopParticle, where.transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(icon);
        // Writes the red counter whatever whichTP names. Step02Tutor and Step07Tutor repeat this
        // routine for the blue and green counters.
        GameObject.Find("RedTP Text").GetComponent<Text>().text = "1";

        GameObject ok1 = Instantiate(okMark, GameObject.Find("Tutorial").transform);
        // Relies on a child named "Red TP Price(Clone)" under "Card ATTACK". If that child is
        // missing, Find returns null and this line throws.
        ok1.transform.position = GameObject.Find("Card ATTACK").gameObject.transform.Find("Red TP Price(Clone)").transform.position;
        SoundsFX.Instance.Play("confirm01");
        Destroy(ok1, 3);

        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext003"], currentTutorWindow));

        GameObject instruction02 = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction02.transform.position = tpStep02.transform.position;
        instruction02.GetComponent<Tutorhand>().SimpleTapIE();
        // The blue tile becomes tappable here, after the reward has finished.
        tpStep02.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Same two-phase flight as Step01Tutor, for the blue tile. It ends by making the detection
    /// card playable after a two-second pause.
    /// </summary>
    public IEnumerator Step02Tutor(Vector3 from, GameObject icon, string whichTP)
    {
        SoundsFX.Instance.Play("coin01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = from;
        float t = 0;
        float speed = 0.06f;
        do
        {
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(coinStep);
        // Second coin pickup, so the counter goes from "1" to "2".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "2";

        GameObject where = GameObject.Find("RedTPIco");
        if (whichTP == "TP Red")
        {
            where = GameObject.Find("RedTPIco");
        }
        else if (whichTP == "TP Green")
        {
            where = GameObject.Find("GreenTPIco");
        }
        else if (whichTP == "TP Blue")
        {
            where = GameObject.Find("BlueTPIco");
        }
        else if (whichTP == "TP Yellow")
        {
            where = GameObject.Find("YellowTPIco");
        }
        t = 0; do { if (icon) { icon.transform.position = Vector3.Lerp(icon.transform.position, where.transform.position, 0.1f); } t += Time.deltaTime; yield return null; } while (t < 1);
        if (where && icon) { icon.transform.position = where.transform.position; }
        Instantiate(plopParticle, where.transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(icon);
        GameObject.Find("BlueTP Text").GetComponent<Text>().text = "1";

        GameObject ok = Instantiate(okMark, GameObject.Find("Tutorial").transform);
        // Marks the blue price badge on "Card DETECTION", which must have a "Blue TP Price(Clone)"
        // child.
        ok.transform.position = GameObject.Find("Card DETECTION").gameObject.transform.Find("Blue TP Price(Clone)").transform.position;
        SoundsFX.Instance.Play("confirm01");
        Destroy(ok, 3);

        // The pause lets the ok mark and plop play before the card is enabled and the next hint
        // appears.
        yield return new WaitForSeconds(2f);
        GameObject.Find("Card DETECTION").GetComponent<Button>().interactable = true;
        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext004"], currentTutorWindow));
        GameObject instruction02 = Instantiate(tutorHand, GameObject.Find("Card DETECTION").transform);
        instruction02.transform.position = GameObject.Find("Card Position 2").transform.position;
        // The counter becomes 3 just before the hand starts its "play" gesture at Card Position 2.
        tutSteps = 3;
        instruction02.GetComponent<Tutorhand>().ShiftCardIE("play");
    }

    /// <summary>
    /// Animates a card play: the card flies to the show position, the blue TP is spent, and
    /// itemStep03 appears on Tile01 (23) for four seconds. The card is then parked at "Cards Mid
    /// Hideout" with its transform restored, BOSSDEFF slides into slot 2, and the hand switches to
    /// the discard gesture.
    /// </summary>
    public IEnumerator Step03Tutor(GameObject card, Vector3 originalSize)
    {
        Quaternion originalRotation = card.transform.rotation;
        // Starts from a random tilt of up to 100 degrees either way. The loop below turns it back
        // toward originalRotation by 30% of the remaining angle each frame.
        card.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f));
        SoundsFX.Instance.Play("card01");
        float t = 0;
        do
        {
            // At 0.5 per frame the card reaches the show position within a few frames. The rest of
            // the second just holds it there while the rotation settles.
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Show Position").transform.position, 0.5f);
            card.transform.rotation = Quaternion.Lerp(card.transform.rotation, originalRotation, 0.3f);
            // Both ends of this Lerp are fixed, so the result never changes between frames: the
            // card sits at 0.65 of originalSize. For example, a scale of 1 becomes 0.65 on the
            // first frame and stays there.
            card.transform.localScale = Vector3.Lerp(originalSize, originalSize * 0.3f, 0.5f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        // The single blue TP collected in Step02Tutor is spent, so the counter goes from "1" to
        // "0".
        GameObject.Find("BlueTP Text").GetComponent<Text>().text = "0";
        GameObject fallingTP = Instantiate(blueTPfalling, GameObject.Find("Tutorial").transform);
        fallingTP.transform.position = GameObject.Find("BlueTPIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("BlueTPIco").transform.position);
        card.GetComponent<Button>().interactable = false;

        Instantiate(plopParticle, GameObject.Find("Tile01 (23)").transform);
        SoundsFX.Instance.Play("plop01");
        itemStep03.SetActive(true);
        // itemStep03 is visible for these four seconds only. The plop that follows marks its
        // removal.
        yield return new WaitForSeconds(4f);

        Instantiate(plopParticle, GameObject.Find("Tile01 (23)").transform);
        SoundsFX.Instance.Play("plop01");
        itemStep03.SetActive(false);

        // The card is kept rather than destroyed, and its position, rotation and scale are reset
        // to the hideout point and their values from before the play.
        card.transform.position = GameObject.Find("Cards Mid Hideout").transform.position;
        card.transform.rotation = originalRotation;
        card.transform.localScale = originalSize;

        t = 0;
        card = GameObject.Find("Card BOSSDEFF");
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 2").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        SoundsFX.Instance.Play("card01");

        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext005"], currentTutorWindow));
        // tutSteps 4 is the state in which the discard gesture is shown. TutStep05 advances it to
        // 5.
        tutSteps = 4;
        // The hand is parented to "Card BASE" but placed at Card Position 4.
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card BASE").transform);
        instruction.transform.position = GameObject.Find("Card Position 4").transform.position;
        instruction.GetComponent<Tutorhand>().ShiftCardIE("discard");
    }

    /// <summary>
    /// Animates discarding a card for coins: the card's price label counts down from 80 to 0 while
    /// the main coin counter counts up. The card is then destroyed, the trashcan bites, and the
    /// hero takes one damage. The damage and the next hint run from animation callbacks, so the
    /// coroutine moves straight on to REGENERATION's slide-in without waiting for them.
    /// </summary>
    public IEnumerator Step05Tutor(GameObject card, Vector3 originalSize)
    {
        // Starts one below the current counter value of "2". It is incremented before each
        // display, so the first value shown is 2 and the last, after 81 passes, is 82.
        int tutorCoins = 1;
        // There are 81 passes, from 80 down to 0, each waiting 0.025 seconds. Since a wait lasts
        // at least one frame, the countdown takes at least two seconds and longer when frames are
        // slow.
        for (int i = 80; i >= 0; i--)
        {
            // Depends on the card having a "Price in Coins(Clone)" child, which in turn has "Coin
            // Text" and "Coin Ico" children.
            card.transform.Find("Price in Coins(Clone)").gameObject.transform.Find("Coin Text").GetComponent<Text>().text = i + string.Empty;
            // Every fifth value (80, 75, …, 0) launches a CoinUp flight, 17 in all. They run
            // alongside the countdown.
            if (i % 5 == 0) { StartCoroutine(CoinUp(card.transform.Find("Price in Coins(Clone)").gameObject.transform.Find("Coin Ico").transform.position)); }
            yield return new WaitForSeconds(0.025f);
            tutorCoins++;
            // tutorCoins reaches 20 on the pass where i is 62. From then on the attack card is
            // enabled; playing it costs 20 coins later, in Step13Tutor.
            if (tutorCoins == 20)
            {
                GameObject.Find("Card ATTACK").GetComponent<Button>().interactable = true;
                Instantiate(plopParticle, GameObject.Find("Card ATTACK").transform);
                SoundsFX.Instance.Play("plop01");
            }
            GameObject.Find("Coins Text").GetComponent<Text>().text = "" + tutorCoins;
        }

        SoundsFX.Instance.Play("bite01");
        // Destroyed before the trashcan animation starts; the callbacks below do not use card.
        Destroy(card);
        // The outer handler runs when Bite1 finishes and the inner one when the hero's Hit
        // finishes, so the "-1" life text and tutotext006 appear only after both animations.
        GameObject.Find("Trashcan").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Bite1", loop: false).Complete += delegate
        {
            // Once the discard resolves, hides the drop card and drop zone objects held by
            // TutorElementDragger on the main camera.
            GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().dropCard.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().dropZone.SetActive(false);
            StartCoroutine(sfxManager.FlashRoutine("hero"));
            SoundsFX.Instance.Play("ouch01");
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Hit", loop: false).Complete += delegate
            {
                GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
                playerLife.text = "2/8";
                BattlefieldInfoManager.Instance.CreateBigText("-1", GameObject.Find("Life").transform.position);
                GameObject.Find("Life").GetComponent<Image>().fillAmount = 0.1f;
                currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
                StartCoroutine(NewTutorText(I18n.Fields["tutotext006"], currentTutorWindow));
            };
        };

        // Runs right after the callbacks are attached, not after they fire.
        float t = 0;
        card = GameObject.Find("Card REGENERATION");
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 4").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        SoundsFX.Instance.Play("card01");

        // tutSteps 6 marks that tpStep07, the green TP tile, is now the tap target.
        tutSteps = 6;
        GameObject instruction06 = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction06.transform.position = tpStep07.transform.position;
        instruction06.GetComponent<Tutorhand>().SimpleTapIE();
        tpStep07.GetComponent<Button>().interactable = true;

        // Three ok marks over the coin price icons of ATTACK, BOSSDEFF and REGENERATION, each
        // removed after three seconds.
        GameObject ok1 = Instantiate(okMark, GameObject.Find("Tutorial").transform);
        ok1.transform.position = GameObject.Find("Card ATTACK").transform.Find("Price in Coins(Clone)").gameObject.transform.Find("Coin Ico").transform.position;
        SoundsFX.Instance.Play("confirm01");
        Destroy(ok1, 3);
        GameObject ok2 = Instantiate(okMark, GameObject.Find("Tutorial").transform);
        ok2.transform.position = GameObject.Find("Card BOSSDEFF").transform.Find("Price in Coins(Clone)").gameObject.transform.Find("Coin Ico").transform.position;
        SoundsFX.Instance.Play("confirm01");
        Destroy(ok2, 3);
        GameObject ok3 = Instantiate(okMark, GameObject.Find("Tutorial").transform);
        ok3.transform.position = GameObject.Find("Card REGENERATION").transform.Find("Price in Coins(Clone)").gameObject.transform.Find("Coin Ico").transform.position;
        SoundsFX.Instance.Play("confirm01");
        Destroy(ok3, 3);
    }

    /// <summary>
    /// Reward routine for the green tile, using the same flight as Step01Tutor. Afterwards it
    /// enables REGENERATION and GREENDOWN, brings in the boss with its Jump animation, lowers the
    /// battle flag, and after two seconds points at REGENERATION.
    /// </summary>
    public IEnumerator Step07Tutor(Vector3 from, GameObject icon, string whichTP)
    {
        SoundsFX.Instance.Play("coin01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = from;
        float t = 0;
        float speed = 0.06f;
        do
        {
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(coinStep);
        // The 82 from the discard plus this coin gives "83".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "83";
        GameObject where = GameObject.Find("RedTPIco");
        if (whichTP == "TP Red")
        {
            where = GameObject.Find("RedTPIco");
        }
        else if (whichTP == "TP Green")
        {
            where = GameObject.Find("GreenTPIco");
        }
        else if (whichTP == "TP Blue")
        {
            where = GameObject.Find("BlueTPIco");
        }
        else if (whichTP == "TP Yellow")
        {
            where = GameObject.Find("YellowTPIco");
        }
        t = 0; do { if (icon) { icon.transform.position = Vector3.Lerp(icon.transform.position, where.transform.position, 0.1f); } t += Time.deltaTime; yield return null; } while (t < 1);
        if (where && icon) { icon.transform.position = where.transform.position; }
        Instantiate(plopParticle, where.transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(icon);
        GameObject.Find("GreenTP Text").GetComponent<Text>().text = "1";


        GameObject.Find("Card REGENERATION").GetComponent<Button>().interactable = true;
        Instantiate(plopParticle, GameObject.Find("Card REGENERATION").transform);
        SoundsFX.Instance.Play("plop01");
        GameObject.Find("Card GREENDOWN").GetComponent<Button>().interactable = true;
        Instantiate(plopParticle, GameObject.Find("Card GREENDOWN").transform);
        SoundsFX.Instance.Play("plop01");
        // boss must be activated here before FindGameObjectWithTag("boss") can find it, since that
        // lookup returns only active objects.
        boss.SetActive(true);
        GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Jump", loop: false).Complete += delegate
        {
            GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
            SoundsFX.Instance.Play("spider01");
        };

        // On both Spine objects, the handler switches to a looping idle only after the one-shot
        // animation completes.
        GameObject.Find("Battleflag").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "flag down", loop: false).Complete += delegate
        {
            GameObject.Find("Battleflag").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "flag idle", loop: true);
        };

        yield return new WaitForSeconds(2f);

        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext007"], currentTutorWindow));
        GameObject instruction02 = Instantiate(tutorHand, GameObject.Find("Card REGENERATION").transform);
        instruction02.transform.position = GameObject.Find("Card Position 4").transform.position;
        // Sets 8 before the gesture starts; TutStep08 writes 8 again.
        tutSteps = 8;
        instruction02.GetComponent<Tutorhand>().ShiftCardIE("play");
    }

    /// <summary>
    /// Resolves the played card: one green TP and 20 coins are spent, GREENDOWN is switched off,
    /// and one life is healed. The card is destroyed a second later, REDUP slides into slot 4 as
    /// the next playable card, and the hand points at Tile01 (23).
    /// </summary>
    public IEnumerator Step08Tutor(GameObject card, Vector3 originalSize)
    {
        Quaternion originalRotation = card.transform.rotation;
        card.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f));
        SoundsFX.Instance.Play("card01");
        float t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Show Position").transform.position, 0.5f);
            card.transform.rotation = Quaternion.Lerp(card.transform.rotation, originalRotation, 0.3f);
            card.transform.localScale = Vector3.Lerp(originalSize, originalSize * 0.3f, 0.5f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);

        GameObject.Find("GreenTP Text").GetComponent<Text>().text = "0";
        GameObject fallingTP = Instantiate(greenTPfalling, GameObject.Find("Tutorial").transform);
        fallingTP.transform.position = GameObject.Find("GreenTPIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("GreenTPIco").transform.position);
        // GREENDOWN was enabled in Step07Tutor. With the green TP spent, it is disabled again.
        GameObject.Find("Card GREENDOWN").GetComponent<Button>().interactable = false;
        Instantiate(plopParticle, GameObject.Find("Card GREENDOWN").transform);
        SoundsFX.Instance.Play("plop01");
        // 83 minus 20 gives "63".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "63";
        GameObject fallingCoin = Instantiate(coinFalling, GameObject.Find("Tutorial").transform);
        fallingCoin.transform.position = GameObject.Find("CoinIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-20", GameObject.Find("CoinIco").transform.position);
        card.GetComponent<Button>().interactable = false;
        StartCoroutine(sfxManager.HADeffects("H", GameObject.Find("Player Guy"), 1, card.transform.position));
        playerLife.text = "3/8";
        BattlefieldInfoManager.Instance.CreateBigText("+1", GameObject.Find("Life").transform.position);
        // Here a fill of 0.3 goes with "3/8".
        GameObject.Find("Life").GetComponent<Image>().fillAmount = 0.3f;
        yield return new WaitForSeconds(1f);
        Destroy(card);

        // This coroutine writes 9 and then 10; 9 is held only while REDUP slides in.
        tutSteps = 9;
        t = 0;
        card = GameObject.Find("Card REDUP");
        card.GetComponent<Button>().interactable = true;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 4").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        SoundsFX.Instance.Play("card01");
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext008"], currentTutorWindow));

        tutSteps = 10;
        GameObject instruction09 = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction09.transform.position = GameObject.Find("Tile01 (23)").transform.position;
        instruction09.GetComponent<Tutorhand>().SimpleTapIE();
        // Re-enables Tile01 (23) for TutStep10. This is the same tile where itemStep03 briefly
        // appeared in Step03Tutor.
        GameObject.Find("Tile01 (23)").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Coin reward and boss turn for Tile01 (23). The boss's attack chains through Attack and
    /// Defend callbacks, while the coroutine waits a fixed two seconds before showing the next hint
    /// and enabling itemStep09.
    /// </summary>
    public IEnumerator Step11Tutor()
    {
        SoundsFX.Instance.Play("coin01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = GameObject.Find("Tile01 (23)").transform.position;
        float t = 0;
        float speed = 0.06f;
        do
        {
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(coinStep);
        // 63 plus one gives "64".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "64";

        SoundsFX.Instance.Play("spider01");
        GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Attack", loop: false).Complete += delegate
        {
            SoundsFX.Instance.Play("sword01");
            // Sets the boss attack label to "2" with a "-1" text. When the hero's Defend then
            // completes, the hero loses one life and all defence.
            GameObject.Find("Attack Boss").gameObject.transform.Find("Text").GetComponent<Text>().text = "2";
            BattlefieldInfoManager.Instance.CreateBigText("-1", GameObject.Find("Attack Boss").gameObject.transform.Find("Image").transform.position);
            GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);

            StartCoroutine(sfxManager.FlashRoutine("hero"));
            SoundsFX.Instance.Play("shield01");
            Instantiate(shieldCrack, GameObject.Find("Player Ico").transform);
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Defend", loop: false).Complete += delegate
            {
                playerLife.text = "2/8";
                BattlefieldInfoManager.Instance.CreateBigText("-1", playerLife.transform.position);
                GameObject.Find("Life").GetComponent<Image>().fillAmount = 0.1f;
                playerDeffense.text = "0";
                BattlefieldInfoManager.Instance.CreateBigText("-2", playerDeffense.transform.position);
                SoundsFX.Instance.Play("ouch01");
                GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
            };
        };

        // This wait is not tied to the callbacks. If the animations run longer, the hint can
        // appear before the damage text.
        yield return new WaitForSeconds(2f);
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext009"], currentTutorWindow));

        // Jumps straight from 9 to 12.
        tutSteps = 12;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = GameObject.Find("Tile01 (23)").transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        itemStep09.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Collects three gems one after another, each flying from Tile01 (23) to GemsIco. It then sets
    /// the gem total and turns on the level-up card.
    /// </summary>
    public IEnumerator Step12Tutor(GameObject item)
    {
        SoundsFX.Instance.Play("collect01");
        Instantiate(plopParticle, GameObject.Find("Tile01 (23)").transform);

        // Starts at 98, and each finished flight adds one: 99, 100, 101.
        int gemsTotal = 98;
        for (int i = 3; i > 0; i--)
        {
            GameObject gemStep = Instantiate(gem, GameObject.Find("Tutorial").transform);
            gemStep.transform.position = GameObject.Find("Tile01 (23)").transform.position;
            // Gems fly at half their prefab scale.
            gemStep.transform.localScale = gemStep.transform.localScale / 2;
            float t = 0;
            // At 10% per frame for about a second per gem, the three sequential flights take about
            // three seconds.
            float speed = 0.1f;
            do
            {
                gemStep.transform.position = Vector3.Lerp(gemStep.transform.position, GameObject.Find("GemsIco").transform.position, speed);
                t += Time.deltaTime;
                yield return null;
            } while (t < 1);
            Instantiate(plopParticle, GameObject.Find("GemsIco").transform);
            gemsTotal++;
            GameObject.Find("Gems Text").GetComponent<Text>().text = "" + gemsTotal;
            SoundsFX.Instance.Play("plop01");
            Destroy(gemStep);
        }
        Instantiate(plopParticle, GameObject.Find("Tile01 (23)").transform);
        Destroy(item);
        BattlefieldInfoManager.Instance.CreateBigText("+3", GameObject.Find("Tile01 (23)").transform.position);
        BattlefieldInfoManager.Instance.CreateInfoText("+3", GameObject.Find("Gems Text").transform.position);
        // Writes "101" again, the same value the loop has already shown.
        GameObject.Find("Gems Text").GetComponent<Text>().text = "101";

        // Enables the level-up card object, which TutStep16 hides again.
        GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().levelUpCard.SetActive(true);
        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext010"], currentTutorWindow));

        tutSteps = 13;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card ATTACK").transform);
        instruction.transform.position = GameObject.Find("Card Position 1").transform.position;
        instruction.GetComponent<Tutorhand>().ShiftCardIE("play");
    }

    /// <summary>
    /// Resolves the played card: one red TP and 20 coins are spent, and attack rises to 3. FIREBALL
    /// then slides to slot 1, and after another second the hand shows the "info" gesture on it.
    /// </summary>
    public IEnumerator Step13Tutor(GameObject card, Vector3 originalSize)
    {
        Quaternion originalRotation = card.transform.rotation;
        card.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f));
        SoundsFX.Instance.Play("card01");
        float t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Show Position").transform.position, 0.5f);
            card.transform.rotation = Quaternion.Lerp(card.transform.rotation, originalRotation, 0.3f);
            card.transform.localScale = Vector3.Lerp(originalSize, originalSize * 0.3f, 0.5f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);

        GameObject.Find("RedTP Text").GetComponent<Text>().text = "0";
        GameObject fallingTP = Instantiate(redTPfalling, GameObject.Find("Tutorial").transform);
        fallingTP.transform.position = GameObject.Find("RedTPIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("RedTPIco").transform.position);
        // 64 minus 20 gives "44".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "44";
        GameObject fallingCoin = Instantiate(coinFalling, GameObject.Find("Tutorial").transform);
        fallingCoin.transform.position = GameObject.Find("CoinIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-20", GameObject.Find("CoinIco").transform.position);
        card.GetComponent<Button>().interactable = false;
        StartCoroutine(sfxManager.HADeffects("A", GameObject.Find("Player Guy"), 1, card.transform.position));
        // Writes the literal "3" with a "+1" label.
        playerAttack.text = "3";
        BattlefieldInfoManager.Instance.CreateBigText("+1", playerAttack.transform.position);
        SoundsFX.Instance.Play("collect01");
        yield return new WaitForSeconds(1f);
        Destroy(card);

        t = 0;
        card = GameObject.Find("Card FIREBALL");
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 1").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        // An extra second after the slide, before tutSteps becomes 14 and the hint appears.
        yield return new WaitForSeconds(1f);

        tutSteps = 14;
        SoundsFX.Instance.Play("card01");
        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext011"], currentTutorWindow));
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card FIREBALL").transform);
        instruction.transform.position = GameObject.Find("Card Position 1").transform.position;
        instruction.GetComponent<Tutorhand>().ShiftCardIE("info");
    }

    /// <summary>
    /// Resolves the played card: one coin is spent, red TP goes back to one, and FIREBALL is
    /// enabled. After the card is destroyed, VAMPIRISE slides into slot 4 and the hand shows the
    /// play gesture on FIREBALL.
    /// </summary>
    public IEnumerator Step18Tutor(GameObject card, Vector3 originalSize)
    {
        Quaternion originalRotation = card.transform.rotation;
        card.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f));
        SoundsFX.Instance.Play("card01");
        float t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Show Position").transform.position, 0.5f);
            card.transform.rotation = Quaternion.Lerp(card.transform.rotation, originalRotation, 0.3f);
            card.transform.localScale = Vector3.Lerp(originalSize, originalSize * 0.3f, 0.5f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        // 44 minus 1 gives "43".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "43";
        GameObject fallingIco = Instantiate(coinFalling, GameObject.Find("Tutorial").transform);
        fallingIco.transform.position = GameObject.Find("CoinIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("CoinIco").transform.position);
        card.GetComponent<Button>().interactable = false;
        StartCoroutine(sfxManager.TPupEffects("R", 1, card.transform.position));
        // Refills the red TP that Step13Tutor spent; Step20Tutor spends it again.
        GameObject.Find("RedTP Text").GetComponent<Text>().text = "1";
        BattlefieldInfoManager.Instance.CreateBigText("+1", GameObject.Find("RedTPIco").transform.position);
        GameObject.Find("Card FIREBALL").GetComponent<Button>().interactable = true;
        Instantiate(plopParticle, GameObject.Find("Card FIREBALL").transform);
        SoundsFX.Instance.Play("plop01");
        yield return new WaitForSeconds(1f);
        Destroy(card);

        tutSteps = 19;
        t = 0;
        card = GameObject.Find("Card VAMPIRISE");
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 4").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        SoundsFX.Instance.Play("card01");
        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext015"], currentTutorWindow));

        tutSteps = 20;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card FIREBALL").transform);
        instruction.transform.position = GameObject.Find("Card Position 1").transform.position;
        instruction.GetComponent<Tutorhand>().ShiftCardIE("play");
    }

    /// <summary>
    /// Resolves the fireball: one red TP and 25 coins are spent, then the hero's Spell leads to
    /// flames on the boss and two damage. MAGNET slides into slot 1, attack01 appears, and the hand
    /// points at the flag mark.
    /// </summary>
    public IEnumerator Step20Tutor(GameObject card, Vector3 originalSize)
    {
        Quaternion originalRotation = card.transform.rotation;
        card.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f));

        float t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Show Position").transform.position, 0.5f);
            card.transform.rotation = Quaternion.Lerp(card.transform.rotation, originalRotation, 0.3f);
            card.transform.localScale = Vector3.Lerp(originalSize, originalSize * 0.3f, 0.5f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        GameObject.Find("RedTP Text").GetComponent<Text>().text = "0";
        GameObject fallingTP = Instantiate(redTPfalling, GameObject.Find("Tutorial").transform);
        fallingTP.transform.position = GameObject.Find("RedTPIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("RedTPIco").transform.position);
        // 43 minus 25 gives "18".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "18";
        GameObject fallingIco = Instantiate(coinFalling, GameObject.Find("Tutorial").transform);
        fallingIco.transform.position = GameObject.Find("CoinIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-25", GameObject.Find("CoinIco").transform.position);

        SoundsFX.Instance.Play("incantation01");
        // These callbacks are nested: the flames start when Spell completes, and the boss life
        // drops to "2/4" with fill 0.5 when the boss's Hit completes.
        GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Spell", loop: false).Complete += delegate
        {
            SoundsFX.Instance.Play("fireball01");
            StartCoroutine(sfxManager.Flames(GameObject.Find("Boss Ico").transform));

            StartCoroutine(sfxManager.FlashRoutine("boss"));
            GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Hit", loop: false).Complete += delegate
            {
                SoundsFX.Instance.Play("monsterhit01");
                GameObject.Find("BossLife").GetComponent<Image>().fillAmount = 0.5f;
                GameObject.Find("BossLife").GetComponentInChildren<Text>().text = "2/4";
                BattlefieldInfoManager.Instance.CreateBigText("-2", GameObject.Find("BossLife").transform.position);
                GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
            };
            // Runs inside the outer handler right after the inner one is attached, so the hero
            // returns to Idle1 without waiting for the boss.
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
        };

        // The card is destroyed after one second, independent of the spell callbacks.
        yield return new WaitForSeconds(1f);
        Destroy(card);

        tutSteps = 21;
        t = 0;
        card = GameObject.Find("Card MAGNET");
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 1").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        SoundsFX.Instance.Play("card01");
        currentTutorWindow = tutbox03; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext016"], currentTutorWindow));

        // Written after 21 once MAGNET is in place; TutStep22 writes 22 again.
        tutSteps = 22;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        attack01.SetActive(true);
        instruction.transform.position = GameObject.Find("Flag Mark").transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();

        StartCoroutine(sfxManager.FlashRoutine("flag"));
    }

    /// <summary>
    /// Resolves the hero's attack on the boss. Attack completion shows the damage, boss life "0/4"
    /// and boss defence "0". The boss's Death completion raises the flag and adds 10 gems. The
    /// coroutine itself waits six seconds, then removes "TP Blue", shows the next hint and enables
    /// Tile01 (13).
    /// </summary>
    public IEnumerator Step22Tutor()
    {
        GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Attack", loop: false).Complete += delegate
        {
            SoundsFX.Instance.Play("sword01");
            playerAttack.text = "2";
            BattlefieldInfoManager.Instance.CreateBigText("-2", playerAttack.transform.position);
            // The boss Hit animation is started as a loop. It is replaced when Death is set on the
            // same track 0 further down in this handler.
            GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Hit", loop: true);

            StartCoroutine(sfxManager.FlashRoutine("boss"));
            SoundsFX.Instance.Play("shield01");
            Instantiate(shieldCrack, GameObject.Find("Boss Ico").transform);
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", loop: true);
            GameObject.Find("BossLife").gameObject.transform.Find("Text").GetComponent<Text>().text = "0/4";
            BattlefieldInfoManager.Instance.CreateBigText("-2", GameObject.Find("BossLife").transform.position);
            GameObject.Find("BossLife").GetComponent<Image>().fillAmount = 0f;
            GameObject.Find("Deffense Boss").gameObject.transform.Find("Text").GetComponent<Text>().text = "0";
            BattlefieldInfoManager.Instance.CreateBigText("-1", GameObject.Find("Deffense Boss").gameObject.transform.Find("Text").transform.position);
            SoundsFX.Instance.Play("monsterhit01");
            GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Death", loop: false).Complete += delegate
            {
                SoundsFX.Instance.Play("confirm01");
                GameObject.Find("Battleflag").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "flag up", loop: false);
                SoundsFX.Instance.Play("magic01");
                StartCoroutine(sfxManager.BossGemsBonus(1, 10));
                BattlefieldInfoManager.Instance.CreateBigText("+10", GameObject.Find("Gems Text").transform.position);
                // The level-up left "1", so ten more gems give "11".
                GameObject.Find("Gems Text").GetComponent<Text>().text = "11";
            };
        };

        // The six seconds are not tied to the callbacks, so if the Death animation finishes later,
        // the gem bonus appears after the next hint.
        yield return new WaitForSeconds(6f);

        tutSteps = 23;
        // Removes the object named "TP Blue" and marks Tile01 (34) with a plop.
        Destroy(GameObject.Find("TP Blue"));
        Instantiate(plopParticle, GameObject.Find("Tile01 (34)").transform);
        SoundsFX.Instance.Play("plop01");
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext017"], currentTutorWindow));

        // The counter stays at 23 for this second before the next target is enabled.
        yield return new WaitForSeconds(1f);

        tutSteps = 24;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = GameObject.Find("Tile01 (13)").transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        GameObject.Find("Tile01 (13)").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Coin pickup for Tile01 (13), then after one second the hint and a long-tap hand on
    /// itemStep24.
    /// </summary>
    public IEnumerator Step24Tutor()
    {
        SoundsFX.Instance.Play("coin01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = GameObject.Find("Tile01 (13)").transform.position;
        float t = 0;
        float speed = 0.06f;
        do
        {
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(coinStep);
        // 18 plus one gives "19".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "19";

        yield return new WaitForSeconds(1f);
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext018"], currentTutorWindow));

        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = itemStep24.transform.position;
        // Uses the long-tap gesture, unlike the simple taps used on tiles elsewhere.
        instruction.GetComponent<Tutorhand>().LongTapIE();
    }

    /// <summary>
    /// Coin and yellow TP pickup for Tile01 (31). Afterwards BOSSDEFF is enabled and "Sorcerer
    /// Skill" becomes the tap target.
    /// </summary>
    public IEnumerator Step27Tutor()
    {
        SoundsFX.Instance.Play("coin01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = GameObject.Find("Tile01 (31)").transform.position;
        float t = 0;
        float speed = 0.06f;
        do
        {
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(coinStep);
        // 19 plus one gives "20".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "20";
        GameObject where = GameObject.Find("YellowTPIco");
        // Finds the yellow icon by name instead of taking it as a parameter, so there is no
        // whichTP mapping here.
        GameObject icon = GameObject.Find("TP Yellow");
        t = 0; do { if (icon) { icon.transform.position = Vector3.Lerp(icon.transform.position, where.transform.position, 0.1f); } t += Time.deltaTime; yield return null; } while (t < 1);
        if (where && icon) { icon.transform.position = where.transform.position; }
        Instantiate(plopParticle, where.transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(icon);
        GameObject.Find("YellowTP Text").GetComponent<Text>().text = "1";

        yield return new WaitForSeconds(1f);
        // Step28Tutor later disables BOSSDEFF while re-dealing it and then enables it again.
        GameObject.Find("Card BOSSDEFF").GetComponent<Button>().interactable = true;
        Instantiate(plopParticle, GameObject.Find("Card BOSSDEFF").transform);
        SoundsFX.Instance.Play("magic01");
        currentTutorWindow = tutbox03; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext021"], currentTutorWindow));
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = GameObject.Find("Sorcerer Skill").transform.position;
        GameObject.Find("Sorcerer Skill").GetComponent<Button>().interactable = true;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
    }

    /// <summary>
    /// Reshuffles the cards after the skill: MAGNET, BOSSDEFF, GREENDOWN and VAMPIRISE move to
    /// "Cards Hideout", then MAGIC SHIELD, MERCENARY, SLEEP and BOSSDEFF are dealt to positions 1
    /// to 4.
    /// </summary>
    public IEnumerator Step28Tutor()
    {
        GameObject card = GameObject.Find("Card MAGNET");
        SoundsFX.Instance.Play("card01");
        // Each discard move lasts 0.3 seconds at 10% per frame. At 60 fps that is about 18 frames,
        // leaving 0.9^18 ≈ 0.15 of the distance, so the card stops short of the hideout point.
        float t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Hideout").transform.position, 0.1f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        card = GameObject.Find("Card BOSSDEFF");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Hideout").transform.position, 0.1f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        card = GameObject.Find("Card GREENDOWN");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Hideout").transform.position, 0.1f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        card = GameObject.Find("Card VAMPIRISE");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Hideout").transform.position, 0.1f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        SoundsFX.Instance.Play("shuffle01");
        yield return new WaitForSeconds(1f);
        // BOSSDEFF is disabled while it is dealt again to slot 4, then re-enabled together with
        // MAGIC SHIELD at the end.
        GameObject.Find("Card BOSSDEFF").GetComponent<Button>().interactable = false;
        card = GameObject.Find("Card MAGIC SHIELD");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            // Dealing uses 40% per frame. In about 18 frames the gap shrinks to 0.6^18 ≈ 0.0001 of
            // its size, which is effectively exact.
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 1").transform.position, 0.4f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        card = GameObject.Find("Card MERCENARY");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 2").transform.position, 0.4f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        card = GameObject.Find("Card SLEEP");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 3").transform.position, 0.4f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        card = GameObject.Find("Card BOSSDEFF");
        SoundsFX.Instance.Play("card01");
        t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 4").transform.position, 0.4f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 0.3f);
        GameObject.Find("Card MAGIC SHIELD").GetComponent<Button>().interactable = true;
        SoundsFX.Instance.Play("magic01");
        Instantiate(plopParticle, GameObject.Find("Card MAGIC SHIELD").transform);
        GameObject.Find("Card BOSSDEFF").GetComponent<Button>().interactable = true;
        SoundsFX.Instance.Play("magic01");
        Instantiate(plopParticle, GameObject.Find("Card BOSSDEFF").transform);
        yield return new WaitForSeconds(2f);

        currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext022"], currentTutorWindow));
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card MAGIC SHIELD").transform);
        instruction.transform.position = GameObject.Find("Card Position 1").transform.position;
        instruction.GetComponent<Tutorhand>().ShiftCardIE("play");
        // Set last, after the hand is spawned, so tutSteps stays at 28 throughout the reshuffle
        // and the two-second wait.
        tutSteps = 29;
    }

    /// <summary>
    /// Resolves the played card: one yellow TP and the last 20 coins are spent, and defence rises
    /// to 1. SORCERER01 is then enabled and dealt to slot 1, and the hand points at itemStep07.
    /// </summary>
    public IEnumerator Step29Tutor(GameObject card, Vector3 originalSize)
    {
        Quaternion originalRotation = card.transform.rotation;
        card.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f));
        SoundsFX.Instance.Play("card01");
        float t = 0;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Cards Show Position").transform.position, 0.5f);
            card.transform.rotation = Quaternion.Lerp(card.transform.rotation, originalRotation, 0.3f);
            card.transform.localScale = Vector3.Lerp(originalSize, originalSize * 0.3f, 0.5f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);

        GameObject.Find("YellowTP Text").GetComponent<Text>().text = "0";
        GameObject fallingTP = Instantiate(yellowTPfalling, GameObject.Find("Tutorial").transform);
        fallingTP.transform.position = GameObject.Find("YellowTPIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("YellowTPIco").transform.position);
        // 20 minus 20 gives "0".
        GameObject.Find("Coins Text").GetComponent<Text>().text = "0";
        GameObject fallingCoin = Instantiate(coinFalling, GameObject.Find("Tutorial").transform);
        fallingCoin.transform.position = GameObject.Find("CoinIco").transform.position;
        BattlefieldInfoManager.Instance.CreateTopRowMinusText("-20", GameObject.Find("CoinIco").transform.position);
        card.GetComponent<Button>().interactable = false;
        StartCoroutine(sfxManager.HADeffects("D", GameObject.Find("Player Guy"), 1, card.transform.position));
        // Step11Tutor set defence to "0"; this writes "1".
        playerDeffense.text = "1";
        BattlefieldInfoManager.Instance.CreateBigText("+1", GameObject.Find("Deffense").transform.position);
        yield return new WaitForSeconds(1f);
        Destroy(card);

        tutSteps = 30;
        t = 0;
        card = GameObject.Find("Card SORCERER01");
        card.GetComponent<Button>().interactable = true;
        do
        {
            card.transform.position = Vector3.Lerp(card.transform.position, GameObject.Find("Card Position 1").transform.position, 0.2f);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        SoundsFX.Instance.Play("card01");
        currentTutorWindow = tutbox04; currentTutorWindow.SetActive(true);
        StartCoroutine(NewTutorText(I18n.Fields["tutotext023"], currentTutorWindow));

        tutSteps = 31;
        GameObject instruction = Instantiate(tutorHand, GameObject.Find("Tutorial").transform);
        instruction.transform.position = itemStep07.transform.position;
        instruction.GetComponent<Tutorhand>().SimpleTapIE();
        // itemStep07 has been shown since TutStep07, but its Button is enabled only now, for
        // TutStep31.
        itemStep07.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Flies a single coin from from to CoinIco in about a second at 10% per frame, then plays a
    /// plop and destroys the coin. It changes no counter text; Step05Tutor writes the count itself.
    /// </summary>
    public IEnumerator CoinUp(Vector3 from)
    {
        SoundsFX.Instance.Play("plop01");
        GameObject coinStep = Instantiate(coin, GameObject.Find("Tutorial").transform);
        coinStep.transform.position = from;
        float t = 0;
        float speed = 0.1f;
        do
        {
            coinStep.transform.position = Vector3.Lerp(coinStep.transform.position, GameObject.Find("CoinIco").transform.position, speed);
            t += Time.deltaTime;
            yield return null;
        } while (t < 1);
        Instantiate(plopParticle, GameObject.Find("CoinIco").transform);
        SoundsFX.Instance.Play("coin01");
        Destroy(coinStep);
    }

    /// <summary>
    /// Replaces the window's text and fades it in from transparent. Each of the 50 passes adds 0.02
    /// to alpha, so alpha runs 0.02, 0.04, …, 1.0. Each pass waits 0.01 seconds, which in practice
    /// is at least one frame, so the fade lasts about 50 frames.
    /// </summary>
    public IEnumerator NewTutorText(string tutortext, GameObject tutbox)
    {
        // The red, green and blue values are kept from the Text's current colour; only alpha is
        // animated.
        Color barva = tutbox.GetComponentInChildren<Text>().color; barva.a = 0;
        tutbox.GetComponentInChildren<Text>().color = barva;
        tutbox.GetComponentInChildren<Text>().text = tutortext;
        yield return new WaitForSeconds(0.03f);
        for (int i = 50; i > 0; i--)
        {
            barva.a += 0.02f;
            tutbox.GetComponentInChildren<Text>().color = barva;
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Hides an info panel and, depending on tutSteps, moves on. At 15 it advances to 16 and shows
    /// the level-up gesture on FIREBALL. At 17 it advances to 18 and shows the play gesture on
    /// REDUP. For any other value it only hides the panel.
    /// </summary>
    public void TurnOffInfo(GameObject obj)
    {
        obj.SetActive(false);
        // The checks depend on TutStep15 and TutStep17 having written exactly 15 and 17. Closing a
        // panel at any other counter value leaves the flow where it is.
        if (tutSteps == 15)
        {
            SoundsFX.Instance.Play("unfold");
            tutSteps = 16;
            currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
            StartCoroutine(NewTutorText(I18n.Fields["tutotext012"], currentTutorWindow));
            GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card FIREBALL").transform);
            instruction.transform.position = GameObject.Find("Card Position 1").transform.position;
            instruction.GetComponent<Tutorhand>().ShiftCardIE("levelup");
        }
        else if (tutSteps == 17)
        {
            SoundsFX.Instance.Play("unfold");
            tutSteps = 18;
            currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
            StartCoroutine(NewTutorText(I18n.Fields["tutotext014"], currentTutorWindow));
            GameObject instruction = Instantiate(tutorHand, GameObject.Find("Card REDUP").transform);
            instruction.transform.position = GameObject.Find("Card Position 4").transform.position;
            instruction.GetComponent<Tutorhand>().ShiftCardIE("play");
        }
    }

    /// <summary>
    /// Every TutStep method calls this near its start. It hides currentTutorWindow and
    /// blockingButton and plays the unfold sound. It relies on Start having assigned
    /// currentTutorWindow.
    /// </summary>
    public void OffTutorWindow()
    {
        currentTutorWindow.SetActive(false);
        blockingButton.SetActive(false);
        SoundsFX.Instance.Play("unfold");
        // Opens the second hint in tutbox02 only while tutSteps is 1. TutStep01 raises the counter
        // to 2 before calling here, so this branch runs only for a caller that dismisses the first
        // window while the counter is still 1.
        if (tutSteps == 1)
        {
            currentTutorWindow = tutbox02; currentTutorWindow.SetActive(true);
            StartCoroutine(NewTutorText(I18n.Fields["tutotext002"], currentTutorWindow));
        }
    }
}
