/*
 * Handles what happens when a dungeon room tile is revealed and when the icon it leaves behind is
 * clicked. CheckItems reads the tile's itemsID and applies any instant effect for that ID. For
 * most IDs it also spawns the matching icon on the tile and wires the icon's Button to a handler,
 * then zeroes itemsID and calls BombCheck. The handlers roll random outcomes that pay coins, gems
 * or tile powers, change player, boss or minion stats, or cost life, and most finish with
 * DeleteItem, which marks the tile drained and destroys the icon. Coin and gem balances live in
 * PlayerPrefs, while per-run totals and combat state sit on Game_Controller; the coroutines
 * animate previews, shakes and flying icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using System;

public class Items_Manager : MonoBehaviour
{

    /// <summary>
    /// Container panel for item descriptions. ShowInfoAbout activates it on every call, then
    /// enables at most one of the panels below it, because its name checks form a single else-if
    /// chain.
    /// </summary>
    public GameObject itemInfo;
    /// <summary>
    /// Per-item description panels. ShowInfoAbout switches every one of them off before enabling
    /// the one whose name fragment matches, so only one shows at a time.
    /// </summary>
    public GameObject potionHealthInfo;
    public GameObject shield01Info;
    public GameObject chestInfo;
    public GameObject trap01Info;
    public GameObject sword01Info;
    public GameObject poison01Info;
    public GameObject magnet01Info;
    public GameObject bomb01Info;
    public GameObject coconInfo;
    public GameObject webInfo;
    public GameObject purseInfo;
    public GameObject minionInfo;
    public GameObject steroidsInfo;
    public GameObject rainbowHoleInfo;
    public GameObject thiefInfo;
    public GameObject moonstoneInfo;
    public GameObject woodooInfo;
    public GameObject rootInfo;
    public GameObject loteryInfo;
    public GameObject bwireInfo;
    public GameObject whornInfo;
    public GameObject idolInfo;
    public GameObject mirrorInfo;
    public GameObject magicfireInfo;
    public GameObject reflectInfo;
    public GameObject keyInfo;
    public GameObject doorInfo;

    /// <summary>
    /// Cloud effect prefab spawned as a child of a tile or stat display whenever an item appears,
    /// changes, is stolen or is consumed.
    /// </summary>
    public GameObject magicCloud;

    /// <summary>
    /// Scene references. Start overwrites whatever the inspector holds with lookups by object name,
    /// so the named objects must exist when Start runs and before any tile is revealed.
    /// </summary>
    public Game_Controller gControl;
    public Dungeon_Room room;
    public Cards_Manager cardManager;
    public SFX_Manager sfxManager;

    /// <summary>
    /// Pickup visuals. CoinsUp spawns coin and GemsUp spawns gem on a tile, at most three copies
    /// per call. netEffect is the web overlay put on Player Guy and removed after three seconds.
    /// </summary>
    public GameObject coin;
    public GameObject coinDown;
    public GameObject gem;
    public GameObject netEffect;

    /// <summary>
    /// Tile icon prefabs. CheckItems and ItemPreview choose one by item ID, and each copy spawned
    /// by CheckItems gets a click listener on its child Button that calls the matching handler with
    /// the same tile index.
    /// </summary>
    public GameObject bossIcon;
    public GameObject doorIcon;
    public GameObject chestIcon;
    public GameObject trap01Icon;
    public GameObject minion01Icon;
    public GameObject shield01Icon;
    public GameObject sword01Icon;
    public GameObject potionH01Button;
    public GameObject heartIco;
    public GameObject poison01Icon;
    public GameObject magnet01Icon;
    public GameObject bomb01Icon;
    public GameObject cardIcon;
    public GameObject webIcon;
    public GameObject purseIcon;
    public GameObject coconIcon;
    public GameObject steroidsIcon;
    public GameObject holeIcon;
    public GameObject thiefIcon;
    public GameObject moonstoneIcon;
    public GameObject woodooIcon;
    public GameObject rootIcon;
    public GameObject loteryIcon;
    public GameObject wireIcon;
    public GameObject hornIcon;
    public GameObject idolIcon;
    public GameObject mirrorIcon;
    public GameObject fireIcon;
    public GameObject switchIcon;
    public GameObject xCardIcon;

    /// <summary>
    /// Spins left on a lottery icon. This is a single field for the whole manager, so every lottery
    /// icon shares it. Lotery resets it to 5 when it runs out and the icon is removed.
    /// </summary>
    public int loteryRounds = 5;

    /// <summary>
    /// Overwrites the four manager references with objects found by exact name. A renamed scene
    /// object makes Find return null, and the following GetComponent call then throws.
    /// </summary>
    private void Start()
    {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        room = GameObject.Find("Room").GetComponent<Dungeon_Room>();
        cardManager = GameObject.Find("Cards Manager").GetComponent<Cards_Manager>();
        sfxManager = GameObject.Find("SFX Manager").GetComponent<SFX_Manager>();
    }

    /// <summary>
    /// Runs when tile buttNr is revealed. The ifs below are not chained with else, but whichItem
    /// holds one value, so at most one block runs. An ID of 0, or one above 29, skips every block
    /// and goes straight to the reset and BombCheck at the end.
    /// </summary>
    public void CheckItems(int buttNr)
    {
        int whichItem = room.roomArrayV[buttNr].GetComponent<Tile_script>().itemsID;

        // ID 1 (boss icon). A hidden, awake boss is revealed with monsterAhead set, moved to Zero
        // Position and played through Jump. A hidden, sleeping boss is only revealed and moved,
        // without the animation or monsterAhead.
        if (whichItem == 1)
        {

            if (gControl.monsterHidden && !gControl.monsterSleep)
            {
                gControl.monsterHidden = false;
                gControl.monsterAhead = true;

                GameObject.Find("Boss").transform.position = GameObject.Find("Zero Position").transform.position;

                SoundsFX.Instance.Play("monsterhit01");

                // Jump plays once without looping. Its Complete callback then queues Idle1 with
                // looping on, so the boss settles into its idle cycle after landing.
                GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Jump", false).Complete += delegate (TrackEntry nastup)
                {
                    GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Idle1", true, 0f);
                };
            }
            else if (gControl.monsterHidden && gControl.monsterSleep)
            {
                gControl.monsterHidden = false;

                GameObject.Find("Boss").transform.position = GameObject.Find("Zero Position").transform.position;
            }

            // The icon is spawned whether or not the boss was hidden. Clicking it calls Key for
            // this tile.
            GameObject boss = Instantiate(bossIcon, room.roomArrayV[buttNr].transform);
            boss.GetComponentInChildren<Button>().onClick.AddListener(() => Key(boss.gameObject, buttNr));
        }

        // ID 2 (door). The door opens only when the boss has no life left and the key is held.
        // Either condition failing, for example boss life 3 or no key, spawns the closed door
        // instead. doorsDiscovered is set in both cases.
        if (whichItem == 2)
        {
            if (gControl.bossLifeAmount > 0 || !gControl.key)
            {
                SoundsFX.Instance.Play("doorthump01");
                // The parent is looked up again by the tile's name rather than taken from
                // roomArrayV directly. Tile names therefore need to be unique for the door to land
                // on this tile.
                Instantiate(gControl.dDoorClosed, GameObject.Find(room.roomArrayV[buttNr].name).transform);
            }
            else
            {
                SoundsFX.Instance.Play("dooropen01");
                Instantiate(gControl.dDoorOpened, GameObject.Find(room.roomArrayV[buttNr].name).transform);
            }
            gControl.doorsDiscovered = true;
        }

        if (whichItem == 3)
        {
            GameObject chest = Instantiate(chestIcon, room.roomArrayV[buttNr].transform);
            chest.GetComponentInChildren<Button>().onClick.AddListener(() => Chest(chest.gameObject, buttNr));
        }

        // ID 4 (trap). The trap costs one life and shakes the camera as soon as it is revealed.
        // Its icon then offers a second roll through Trap.
        if (whichItem == 4)
        {
            gControl.ChangePlayerLife(-1, "trap");
            SoundsFX.Instance.Play("trap01");
            GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.015f, 0.15f, 0.1f);
            GameObject trap = Instantiate(trap01Icon, room.roomArrayV[buttNr].transform);
            trap.GetComponentInChildren<Button>().onClick.AddListener(() => Trap(trap.gameObject, buttNr));
        }

        if (whichItem == 5)
        {
            GameObject shield = Instantiate(shield01Icon, room.roomArrayV[buttNr].transform);
            shield.GetComponentInChildren<Button>().onClick.AddListener(() => Shield(shield.gameObject, buttNr));
        }

        if (whichItem == 6)
        {
            GameObject sword = Instantiate(sword01Icon, room.roomArrayV[buttNr].transform);
            sword.GetComponentInChildren<Button>().onClick.AddListener(() => Sword(sword.gameObject, buttNr));
        }

        if (whichItem == 7)
        {
            GameObject hPotion = Instantiate(potionH01Button, room.roomArrayV[buttNr].transform);
            hPotion.GetComponentInChildren<Button>().onClick.AddListener(() => HealthPotion(hPotion.gameObject, buttNr));
        }

        // ID 8 (poison). Range with int bounds excludes the upper one, so 2 to 5 turns are added
        // to any poison already present. A second poison stacks onto the first rather than
        // resetting it.
        if (whichItem == 8)
        {
            SoundsFX.Instance.Play("poison01");
            gControl.poisonCounter.SetActive(true);
            gControl.pPoisoned = gControl.pPoisoned + UnityEngine.Random.Range(2, 6);
            print("Otrava na " + gControl.pPoisoned + " kola.");
            GameObject poison = Instantiate(poison01Icon, room.roomArrayV[buttNr].transform);
            Instantiate(gControl.poisoning, room.roomArrayV[buttNr].transform);
            poison.GetComponentInChildren<Button>().onClick.AddListener(() => Poison(poison.gameObject, buttNr));
        }

        // ID 9 (magnet) moves roughly 30 percent of the player's attack and defense to the boss.
        // The share is floored by the int cast and raised to at least 1. Attack 7 gives 2.1, which
        // is cast to 2; attack 2 gives 0.6, which is cast to 0 and raised to 1.
        if (whichItem == 9)
        {
            bool bossLoseAttack = false;
            bool bossLoseDefense = false;

            int playerATC33 = (int)(gControl.pAValue * 0.3f);
            if (playerATC33 < 1) playerATC33 = 1;

            int playerDFF33 = (int)(gControl.pDValue * 0.3f);
            if (playerDFF33 < 1) playerDFF33 = 1;

            print("Mecu muze byt odecteno " + playerATC33);
            print("Stitu muze byt odecteno " + playerDFF33);

            // Attack moves only when it is above 1. For any value of 2 or more, the floored 30
            // percent share is at most the value minus 1, so the player always keeps at least 1
            // attack.
            if (gControl.pAValue > 1)
            {
                bossLoseAttack = true;
                gControl.UpdatePlayerAttack(-playerATC33);
                gControl.UpdateBossAttack(playerATC33);
                SoundsFX.Instance.Play("shield01");
            }

            // Defense only needs to be above 0. Defense 1 therefore loses its clamped share of 1
            // and drops to 0.
            if (gControl.pDValue > 0)
            {
                bossLoseDefense = true;
                gControl.UpdatePlayerDeffense(-playerDFF33);
                gControl.UpdateBossDeffense(playerDFF33);
                SoundsFX.Instance.Play("shield01");
            }

            // MagnetVisual receives both flags, so it animates only the stats that actually moved.
            // If neither moved, no animation runs.
            if (bossLoseDefense || bossLoseAttack)
            {
                StartCoroutine(MagnetVisual(bossLoseDefense, bossLoseAttack, "boss"));
            }

            GameObject magnet = Instantiate(magnet01Icon, room.roomArrayV[buttNr].transform);
            magnet.GetComponentInChildren<Button>().onClick.AddListener(() => Magnet(magnet.gameObject, buttNr));
        }

        // ID 10 (bomb). Naming the copy 'bomb' is what lets ShowInfoAbout match it, because that
        // check looks for this lowercase fragment. The countdown starts at 3 to 5 and is written
        // to the icon's Text.
        if (whichItem == 10)
        {
            GameObject boomb = Instantiate(bomb01Icon, room.roomArrayV[buttNr].transform);
            boomb.GetComponentInChildren<Button>().onClick.AddListener(() => Bomb(boomb.gameObject, buttNr));
            boomb.name = "bomb";
            boomb.GetComponent<BombItem>().countdown = UnityEngine.Random.Range(3, 6);
            boomb.GetComponentInChildren<Text>().text = "" + boomb.GetComponent<BombItem>().countdown;
        }

        if (whichItem == 11)
        {
            GameObject cocon = Instantiate(coconIcon, room.roomArrayV[buttNr].transform);
            cocon.GetComponentInChildren<Button>().onClick.AddListener(() => Cocon(cocon.gameObject, buttNr));
        }

        // ID 12 (web). Paralysis of 2 to 4 turns is added on top of any current value and shown on
        // the counter. The web icon then gets a random tilt between -180 and 180 degrees.
        if (whichItem == 12)
        { 
            SoundsFX.Instance.Play("spider01");
            gControl.paralyzedCounter.SetActive(true);
            gControl.pParalyzed = gControl.pParalyzed + UnityEngine.Random.Range(2, 5);
            gControl.paralyzedCounterText.text = "" + gControl.pParalyzed;
            GameObject web = Instantiate(webIcon, room.roomArrayV[buttNr].transform);
            web.GetComponentInChildren<Button>().onClick.AddListener(() => Web(web.gameObject, buttNr));
            web.transform.Rotate(0f, 0f, UnityEngine.Random.Range(-180f, 180f));
            // The net overlay is parented to Player Guy and removed by Destroy's three-second
            // delay, independent of when this method returns.
            GameObject net = Instantiate(netEffect, GameObject.Find("Player Guy").transform);
            Destroy(net, 3f);
        }

        if (whichItem == 13)
        {
            GameObject purse = Instantiate(purseIcon, room.roomArrayV[buttNr].transform);
            purse.GetComponentInChildren<Button>().onClick.AddListener(() => Purse(purse.gameObject, buttNr));
        }

        // ID 14 (card). Range(1, 11) yields 1 to 10, one switch case each, so each of the ten
        // cards has a 1 in 10 chance. The initial assignment only satisfies C# definite assignment
        // before the switch.
        if (whichItem == 14)
        {
            GameObject myCard = gControl.cardManager.cardRedDown;
            switch (UnityEngine.Random.Range(1, 11))
            {
                case 1:
                    myCard = gControl.cardManager.cardRedDown;
                    break;
                case 2:
                    myCard = gControl.cardManager.cardGreenDown;
                    break;
                case 3:
                    myCard = gControl.cardManager.cardBlueDown;
                    break;
                case 4:
                    myCard = gControl.cardManager.cardYellowDown;
                    break;
                case 5:
                    myCard = gControl.cardManager.cardRedUp;
                    break;
                case 6:
                    myCard = gControl.cardManager.cardGreenUp;
                    break;
                case 7:
                    myCard = gControl.cardManager.cardBlueUp;
                    break;
                case 8:
                    myCard = gControl.cardManager.cardYellowUp;
                    break;
                case 9:
                    myCard = gControl.cardManager.card5CoinsUp;
                    break;
                case 10:
                    myCard = gControl.cardManager.card10CoinsDown;
                    break;
            }
            // The card copy is parented under the card manager before AddCardToDeck receives it.
            // CardPreview only flies the card icon toward the deck.
            gControl.cardManager.AddCardToDeck(Instantiate(myCard, gControl.cardManager.transform));
            StartCoroutine(CardPreview(buttNr, cardIcon));
        }

        // ID 15 (nest). A minion is hired on reveal and the blocking canvas is released through
        // Unblock. The nest icon later rolls through Minion.
        if (whichItem == 15)
        {
            gControl.MinionControl("hire");
            gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script>().Unblock();
            GameObject nest = Instantiate(minion01Icon, room.roomArrayV[buttNr].transform);
            nest.GetComponentInChildren<Button>().onClick.AddListener(() => Minion(nest.gameObject, buttNr));
        }

        if (whichItem == 16)
        {
            GameObject itemIcon = Instantiate(steroidsIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Steroids(itemIcon.gameObject, buttNr));
        }
        // ID 17 (hole). Revealing it costs one of each tile power colour the player still has. It
        // then takes either half the coins or a tenth of the gems, chosen 50/50.
        if (whichItem == 17)
        {
            GameObject itemIcon = Instantiate(holeIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => RHole(itemIcon.gameObject, buttNr));
            SoundsFX.Instance.Play("minus01");
            GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.015f, 0.15f, 0.1f);
            // Each colour is checked on its own, so up to four tile powers can be lost at once. A
            // colour already at 0 is skipped.
            if (gControl.tPowerRed > 0)
            {
                gControl.ChangeTPower("TP Red", -1);
                Instantiate(gControl.bleeding, GameObject.Find("RedTPIco").transform);
                BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("RedTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }

            if (gControl.tPowerYellow > 0)
            {
                gControl.ChangeTPower("TP Yellow", -1);
                Instantiate(gControl.bleeding, GameObject.Find("YellowTPIco").transform);
                BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("YellowTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }

            if (gControl.tPowerBlue > 0)
            {
                gControl.ChangeTPower("TP Blue", -1);
                Instantiate(gControl.bleeding, GameObject.Find("BlueTPIco").transform);
                BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("BlueTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }

            if (gControl.tPowerGreen > 0)
            {
                gControl.ChangeTPower("TP Green", -1);
                Instantiate(gControl.bleeding, GameObject.Find("GreenTPIco").transform);
                BattlefieldInfoManager.Instance.CreateTopRowMinusText("-1", GameObject.Find("GreenTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }

            // Range(0, 2) returns 0 or 1; 0 picks the coin loss and 1 picks the gem loss.
            int whichMoneyReduction = UnityEngine.Random.Range(0, 2);

            if (whichMoneyReduction == 0)
            {
                // Integer division keeps the lower half. 7 coins leave 3 and show -4. With 1 coin,
                // coinsR is 0 and nothing is taken, so a single coin is never lost here.
                int coinsR = PlayerPrefs.GetInt("coins");
                coinsR = coinsR / 2;
                if (coinsR > 0)
                {
                    int coinsDif = PlayerPrefs.GetInt("coins") - coinsR;
                    PlayerPrefs.SetInt("coins", coinsR);
                    gControl.UpdateCoins();
                    BattlefieldInfoManager.Instance.CreateTopRowMinusText("-" + coinsDif, GameObject.Find("CoinIco").transform.position);
                    StartCoroutine(sfxManager.CGdownEffects("C", coinsDif, room.roomArrayV[buttNr].transform.position));
                }
            }
            else
            {
                // The gem loss is 10 percent, floored, but at least 1 whenever any gems exist. 25
                // gems lose 2; 5 gems lose 1, since 0.5 floors to 0 and is then raised; 0 gems
                // lose nothing.
                int gemsR = PlayerPrefs.GetInt("gems");
                gemsR = (int)(gemsR * 0.1f);
                if (gemsR < 1 && PlayerPrefs.GetInt("gems") > 0) gemsR = 1;
                if (gemsR > 0)
                {
                    int gemsLeft = PlayerPrefs.GetInt("gems") - gemsR;
                    PlayerPrefs.SetInt("gems", gemsLeft);
                    gControl.UpdateGems();
                    BattlefieldInfoManager.Instance.CreateTopRowMinusText("-" + gemsR, GameObject.Find("GemsIco").transform.position);
                    StartCoroutine(sfxManager.CGdownEffects("G", gemsR, room.roomArrayV[buttNr].transform.position));
                }
            }
        }

        // ID 18 (thief). The thief takes every 'item'-tagged icon in the room except those on
        // tiles whose keepItID is 1, 2 or 18 (boss, door and thief). It hands their positions to
        // Thief.ThiefAction on its own icon.
        if (whichItem == 18)
        {
            GameObject itemIcon = Instantiate(thiefIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));

            GameObject[] items = GameObject.FindGameObjectsWithTag("item");

            int amt = 0;//Predmety v mistnosti, ktere muze ukrast
            // The first pass only counts, so the array can be sized exactly. Both passes must use
            // the same ID filter, or the second pass would write outside the array.
            for (int i = 0; i < items.Length; i++)
            {
                int itemID = items[i].transform.parent.GetComponent<Tile_script>().keepItID;
                if (itemID != 1 && itemID != 2 && itemID != 18) amt++;
            }

            Vector3[] itemsCont = new Vector3[amt];
            print("ukradnutelnych predmetu v mistnosti: " + amt);

            for (int i = 0; i < items.Length; i++)
            {
                Transform whereTheItemIs = items[i].transform.parent;
                int itemID = items[i].transform.parent.GetComponent<Tile_script>().keepItID;

                if (itemID != 1 && itemID != 2 && itemID != 18) 
                {
                    // Slots are filled from the end backwards as amt counts down, so 3 stealable
                    // items land at indexes 2, 1 and 0. Each robbed tile is marked drained and
                    // gets a cloud before its icon is destroyed.
                    itemsCont[amt - 1] = items[i].transform.position;
                    amt--;
                    items[i].transform.parent.GetComponent<Tile_script>().drained = true;
                    Instantiate(magicCloud, whereTheItemIs.transform);
                    Destroy(items[i]);
                }
            }
            print("Zlodejicek se muze zobrazit az na " + itemsCont.Length + " pozicich.");
            itemIcon.GetComponentInChildren<Thief>().ThiefAction(itemsCont);
            SoundsFX.Instance.Play("funnylaugh01");
        }

        if (whichItem == 19)
        {
            GameObject itemIcon = Instantiate(moonstoneIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Moonstone(itemIcon.gameObject, buttNr));
        }
        if (whichItem == 20)
        {
            GameObject itemIcon = Instantiate(woodooIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Woodoo(itemIcon.gameObject, buttNr));
        }
        // ID 21 (root). It destroys every item icon and the room door. It then makes every other
        // tile clickable again, restores its starting colours and re-rolls what had already been
        // revealed.
        if (whichItem == 21)
        {
            GameObject[] items = GameObject.FindGameObjectsWithTag("item");
            for (int i = 0; i < items.Length; i++)
            {
                Destroy(items[i]);
            }

            GameObject exit = GameObject.FindGameObjectWithTag("roomdoor");
            if (exit)
            {
                Destroy(exit);
            }

            GameObject itemIcon = Instantiate(rootIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));

            SoundsFX.Instance.Play("magic01");

            // The revealed tile itself is skipped, so its new root icon stays and its button state
            // is left unchanged.
            for (int i = 0; i < room.roomArrayV.Length; i++)
            {
                if (i != buttNr)
                {
                    room.roomArrayV[i].GetComponent<Button>().interactable = true;
                    room.roomArrayV[i].GetComponent<Tile_script>().tilenow.GetComponent<SpriteRenderer>().color = room.roomArrayV[i].GetComponent<Tile_script>().initTileSpriteColor;
                    room.roomArrayV[i].GetComponent<Tile_script>().tilenow.GetComponent<Image>().color = room.roomArrayV[i].GetComponent<Tile_script>().initTileImageColor;

                    // itemsID 0 with a non-zero keepItID marks a tile whose item was already
                    // handled, because CheckItems zeroes itemsID at the end. Only such tiles are
                    // re-seeded; unrevealed tiles keep their pending itemsID.
                    if (room.roomArrayV[i].GetComponent<Tile_script>().itemsID == 0 && room.roomArrayV[i].GetComponent<Tile_script>().keepItID != 0)
                    {
                        Instantiate(magicCloud, room.roomArrayV[i].transform);
                        int itemIDK = room.roomArrayV[i].GetComponent<Tile_script>().keepItID;
                        // Any kept ID other than boss (1) and door (2) is replaced by a random
                        // pick of 4, 8, 10 or 12, the trap, poison, bomb and web IDs in
                        // CheckItems. Range(0, 4) gives the index 0 to 3. keepItID is overwritten
                        // too, so a later reset sees the new ID.
                        int[] goodMonsList = { 4, 8, 10, 12 };
                        if (itemIDK != 0 && itemIDK != 1 && itemIDK != 2)
                        {
                            room.roomArrayV[i].GetComponent<Tile_script>().itemsID = goodMonsList[UnityEngine.Random.Range(0, 4)];
                            room.roomArrayV[i].GetComponent<Tile_script>().keepItID = room.roomArrayV[i].GetComponent<Tile_script>().itemsID;
                        }
                        else if (itemIDK == 1 && gControl.key)
                        {
                            // A boss tile whose key is already taken stays handled, with itemsID
                            // 0. Without the key, it falls through to the last branch and is armed
                            // again.
                            room.roomArrayV[i].GetComponent<Tile_script>().itemsID = 0;
                        }
                        else if (itemIDK == 2)
                        {
                            // The door ID is restored and doorsDiscovered cleared, so the door is
                            // discovered afresh on its next reveal.
                            gControl.doorsDiscovered = false;
                            room.roomArrayV[i].GetComponent<Tile_script>().itemsID = room.roomArrayV[i].GetComponent<Tile_script>().keepItID;
                        }
                        else
                        {
                            room.roomArrayV[i].GetComponent<Tile_script>().itemsID = room.roomArrayV[i].GetComponent<Tile_script>().keepItID;
                        }
                    }
                }

            }
        }
        if (whichItem == 22)
        {
            GameObject itemIcon = Instantiate(loteryIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Lotery(itemIcon.gameObject, buttNr));
        }
        if (whichItem == 23)
        {
            GameObject itemIcon = Instantiate(wireIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));
            cardManager.NextCardDiscard(0f, "freeze");
            SoundsFX.Instance.Play("incantation01");
        }
        // ID 24 (horn). Every tile still holding the boss (1) or a nest (15) is forced open: its
        // button press runs, its tile power is removed, and the creature is woken or hired.
        if (whichItem == 24)
        {
            GameObject itemIcon = Instantiate(hornIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));

            SoundsFX.Instance.Play("horn01");

            for (int i = 0; i < room.roomArrayV.Length; i++)
            {
                int itemIDH = room.roomArrayV[i].GetComponent<Tile_script>().itemsID;

                if (itemIDH == 1 || itemIDH == 15)
                {
                    room.roomArrayV[i].GetComponent<Tile_script>().ThisButtPress();
                    DeleteTilePower(i);
                    SoundsFX.Instance.Play("minus01");

                    // A living boss is woken. Sleep, hidden state and the attempt count are
                    // cleared, and the attempts display refreshed, before the Jump-to-Idle1
                    // animation runs.
                    if (itemIDH == 1 && !gControl.monsterDead)
                    {
                        //Boss wakee up

                        gControl.monsterSleep = false;
                        gControl.monsterHidden = false;
                        gControl.monsterAhead = true;
                        gControl.nrOfAtempts = 0;

                        gControl.UpdateAttempts();

                        GameObject.Find("Boss").transform.position = GameObject.Find("Zero Position").transform.position;

                        GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Jump", false).Complete += delegate (TrackEntry nastup)
                        {
                            GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Idle1", true, 0f);
                        };

                        // The loop variable is copied because a C# for loop has one shared
                        // variable. A lambda capturing i directly would read its final value after
                        // the loop, not this tile's index.
                        int buttNrInA = i;
                        GameObject boss = Instantiate(bossIcon, room.roomArrayV[i].transform);
                        room.roomArrayV[i].GetComponent<Tile_script>().itemsID = 0;
                        Instantiate(magicCloud, room.roomArrayV[i].transform);
                        boss.GetComponentInChildren<Button>().onClick.AddListener(() => Key(boss.gameObject, buttNrInA));

                    }
                    else if (itemIDH == 1 && gControl.monsterDead && !gControl.key)
                    {
                        // A dead boss still leaves a clickable key icon when the key has not been
                        // taken. With the key already held, no branch matches and nothing is
                        // spawned.
                        int buttNrInA = i;
                        GameObject boss = Instantiate(bossIcon, room.roomArrayV[i].transform);
                        room.roomArrayV[i].GetComponent<Tile_script>().itemsID = 0;
                        Instantiate(magicCloud, room.roomArrayV[i].transform);
                        boss.GetComponentInChildren<Button>().onClick.AddListener(() => Key(boss.gameObject, buttNrInA));
                    }
                    else if (itemIDH == 15)
                    {
                        // This nest icon is wired to DeleteWithEffect, so clicking it only removes
                        // it, unlike the Minion roll used after a normal reveal.
                        gControl.MinionControl("hire");

                        GameObject nest = Instantiate(minion01Icon, room.roomArrayV[i].transform);
                        room.roomArrayV[i].GetComponent<Tile_script>().itemsID = 0;
                        Instantiate(magicCloud, room.roomArrayV[i].transform);
                        nest.GetComponentInChildren<Button>().onClick.AddListener(() => DeleteWithEffect(nest.gameObject));
                    }
                }
            }
        }
        // ID 25 (idol). When a minion exists, or the boss is visible and alive, each present
        // creature gets +1 attack, defense and life. The idol icon itself is clicked through
        // EvilIdol.
        if (whichItem == 25)
        {
            GameObject itemIcon = Instantiate(idolIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => EvilIdol(itemIcon.gameObject, buttNr));

            if (gControl.minion || (!gControl.monsterDead && !gControl.monsterHidden))
            {
                SoundsFX.Instance.Play("monsterlaugh01");

                if (gControl.minion)
                {
                    gControl.UpdateMinionAttack(1);
                    gControl.UpdateMinionDeffense(1);
                    gControl.ChangeMinionLife(1, "");
                }

                // This inner test checks only monsterDead, so when a minion is present, a hidden
                // living boss is buffed as well.
                if (!gControl.monsterDead)
                {
                    // The maximum is raised first when the +1 would exceed it. Life 5 of max 5
                    // makes the max 6 before ChangeBossLife adds the point.
                    int pBossLifeAmount = gControl.bossLifeAmount + 1;

                    if (pBossLifeAmount > gControl.bossLifeAmountMax)
                    {
                        gControl.bossLifeAmountMax = pBossLifeAmount;
                    }

                    gControl.UpdateBossAttack(1);
                    gControl.UpdateBossDeffense(1);
                    gControl.ChangeBossLife(1, "");
                }
            }

        }
        // ID 26 (mirror). Attack and defense swap by writing the fields directly, so
        // UpdatePlayerAttack and UpdatePlayerDeffense are not called. Attack 5 and defense 2
        // become attack 2 and defense 5, and both labels are rewritten by hand.
        if (whichItem == 26)
        {
            GameObject itemIcon = Instantiate(mirrorIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));
            int attackc = gControl.pDValue;
            int defensec = gControl.pAValue;
            Instantiate(magicCloud, gControl.pDeff.transform);
            Instantiate(magicCloud, gControl.pAttack.transform);
            SoundsFX.Instance.Play("magic02");
            gControl.pDValue = defensec;
            gControl.pAValue = attackc;
            BattlefieldInfoManager.Instance.CreateSmallText("" + gControl.pAValue, gControl.pAttack.transform.position);
            BattlefieldInfoManager.Instance.CreateSmallText("" + gControl.pDValue, gControl.pDeff.transform.position);
            gControl.pDeff.GetComponentInChildren<Text>().text = "" + gControl.pDValue;
            gControl.pAttack.GetComponentInChildren<Text>().text = "" + gControl.pAValue;
        }

        // ID 27 (fire). The whole hand is discarded through the card manager as soon as the tile
        // is revealed.
        if (whichItem == 27)
        {
            GameObject itemIcon = Instantiate(fireIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));
            this.cardManager.DiscardHand();
        }

        // ID 28 (switch). The reflect effect goes to the minion when one exists and its effect is
        // not active yet. Otherwise it goes to the living boss, but only when there is no minion;
        // a minion whose effect is already on gets nothing.
        if (whichItem == 28)
        {
            GameObject itemIcon = Instantiate(switchIcon, room.roomArrayV[buttNr].transform);
            itemIcon.GetComponentInChildren<Button>().onClick.AddListener(() => Bonus(itemIcon.gameObject, buttNr));
            SoundsFX.Instance.Play("clocktic01");
            if (gControl.minion && !gControl.reflectEffMinion.activeSelf)
            {
                gControl.reflectEffMinion.SetActive(true);
                gControl.reflectEffMinion.transform.position = GameObject.FindGameObjectWithTag("minion").transform.position;
            }
            else if(!gControl.minion && !gControl.monsterDead)
            {
                gControl.reflectEffBoss.SetActive(true);
                gControl.reflectEffBoss.transform.position = GameObject.FindGameObjectWithTag("boss").transform.position;
            }
        }
        // ID 29 picks the card tied to the current boss and expects bossID 1 to 16. Any other ID
        // leaves currentBossCard null. The copy is flagged item before it joins the deck.
        if (whichItem == 29)
        {
            GameObject currentBossCard = null;

            if (gControl.bossID == 1) {
                currentBossCard = gControl.cardManager.cardPoisonStab;
            } else if (gControl.bossID == 2) {
                currentBossCard = gControl.cardManager.cardDeadArm;
            } else if (gControl.bossID == 3) {
                currentBossCard = gControl.cardManager.cardParalyze;
            } else if (gControl.bossID == 4) {
                currentBossCard = gControl.cardManager.cardSwap;
            } else if (gControl.bossID == 5) {
                currentBossCard = gControl.cardManager.cardEvilBlood;
            } else if (gControl.bossID == 6) {
                currentBossCard = gControl.cardManager.cardMercenaryPlus;
            } else if (gControl.bossID == 7) {
                currentBossCard = gControl.cardManager.cardNightShadow;
            } else if (gControl.bossID == 8) {
                currentBossCard = gControl.cardManager.cardCardShred;
            } else if (gControl.bossID == 9) {
                currentBossCard = gControl.cardManager.cardMaxLifeUp;
            } else if (gControl.bossID == 10) {
                currentBossCard = gControl.cardManager.cardMinionFatalKill;
            } else if (gControl.bossID == 11) {
                currentBossCard = gControl.cardManager.cardWendigo;
            } else if (gControl.bossID == 12) {
                currentBossCard = gControl.cardManager.cardBackup;
            } else if (gControl.bossID == 13) {
                currentBossCard = gControl.cardManager.cardFairPlay;
            } else if (gControl.bossID == 14) {
                currentBossCard = gControl.cardManager.cardHealingSpree;
            } else if (gControl.bossID == 15) {
                currentBossCard = gControl.cardManager.cardBalance;
            } else if (gControl.bossID == 16) {
                currentBossCard = gControl.cardManager.cardGodMode;
            }

            GameObject myCard = Instantiate(currentBossCard, gControl.cardManager.transform);
            myCard.GetComponent<Card_Script>().item = true;
            gControl.cardManager.AddCardToDeck(myCard);
            StartCoroutine(CardPreview(buttNr, xCardIcon));
        }

        // Zeroing itemsID after every branch marks the tile as handled; the ID 21 reset relies on
        // itemsID 0 with a non-zero keepItID to find such tiles. BombCheck runs last, once this
        // tile's state is final.
        room.roomArrayV[buttNr].GetComponent<Tile_script>().itemsID = 0;
        gControl.BombCheck(buttNr);
    }

    /// <summary>
    /// Each click spends one charge from the icon's Counter and rolls 1 to 6. Rolls 1 to 3 cost a
    /// life (half the time), 4 gives 1 to 10 coins, 5 one gem, and 6 one random tile power. With no
    /// charges left, the click removes the idol instead.
    /// </summary>
    public void EvilIdol(GameObject item, int buttNr)
    {
        Instantiate(sfxManager.GetComponent<SFX_Manager>().dust01, room.roomArrayV[buttNr].transform);
        if (item.GetComponent<Counter>().counter01 > 0)
        {
            item.GetComponent<Counter>().counter01 = item.GetComponent<Counter>().counter01 - 1;
            item.GetComponent<Counter>().ChangeByCounter();
            SoundsFX.Instance.Play("sword01");
            Instantiate(sfxManager.GetComponent<SFX_Manager>().dust01, room.roomArrayV[buttNr].transform);
            GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.015f, 0.15f, 0.1f);
            int effectID = UnityEngine.Random.Range(1, 7);

            if (effectID == 1 || effectID == 2 || effectID == 3)
            {
                gControl.ChangePlayerLife(-1, "trap");
                SoundsFX.Instance.Play("trap01");
                Instantiate(gControl.bleeding, room.roomArrayV[buttNr].transform);
            }

            if (effectID == 4)
            {
                SoundsFX.Instance.Play("coin01");
                int coinsPrice = UnityEngine.Random.Range(1, 11);
                // The coin balance is stored in PlayerPrefs with a default of 0, while gameCoins
                // keeps this run's total. Both receive the same amount before UpdateCoins
                // refreshes the display.
                int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
                finalCoinsPrice = finalCoinsPrice + coinsPrice;
                gControl.gameCoins = gControl.gameCoins + coinsPrice;
                PlayerPrefs.SetInt("coins", finalCoinsPrice);
                gControl.UpdateCoins();
                // gameLoot counts rewarding pickups. Each reward branch here bumps it, while the
                // life-loss branch does not.
                gControl.gameLoot++;
                StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            }
            else if (effectID == 5)
            {
                SoundsFX.Instance.Play("doorthump01");
                gControl.GemsCalc(1);
                gControl.gameLoot++;
                StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (effectID == 6)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("doorthump01");
                // pevType 1 to 4 selects red, green, blue or yellow with equal odds. The letter
                // passed to TPupEffects matches the colour credited.
                int pevType = UnityEngine.Random.Range(1, 5);
                if (pevType == 1)
                {
                    gControl.ChangeTPower("TP Red", 1);
                    StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
                }
                else if (pevType == 2)
                {
                    gControl.ChangeTPower("TP Green", 1);
                    StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
                }
                else if (pevType == 3)
                {
                    gControl.ChangeTPower("TP Blue", 1);
                    StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
                }
                else
                {
                    gControl.ChangeTPower("TP Yellow", 1);
                    StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
                }
            }
        }
        else
        {
            DeleteItem(item);
            Instantiate(sfxManager.GetComponent<SFX_Manager>().dust01, room.roomArrayV[buttNr].transform);
            SoundsFX.Instance.Play("wreckshuffle01");
        }
    }

    /// <summary>
    /// Second click on a revealed hole. The icon's Button and raycast are disabled first, so it
    /// cannot be clicked again while the outcome plays. Rolls 1 to 8: 1 and 2 drain tile powers, 3
    /// pays coins, 4 a gem, 5 and 6 a tile power, 7 and 8 nothing. Every outcome removes the icon.
    /// </summary>
    public void RHole(GameObject item, int buttNr)
    {
        item.GetComponent<Button>().interactable = false;
        item.GetComponent<Image>().raycastTarget = false;
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1 || outcome == 2)
        {
            SoundsFX.Instance.Play("minus01");
            GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.015f, 0.15f, 0.1f);
            if (gControl.tPowerRed > 0)
            {
                gControl.ChangeTPower("TP Red", -1);
                Instantiate(gControl.bleeding, GameObject.Find("RedTPIco").transform);
                // Unlike the reveal in CheckItems, these losses are labelled with CreateSmallText
                // rather than the top-row minus text.
                BattlefieldInfoManager.Instance.CreateSmallText("-1", GameObject.Find("RedTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }

            if (gControl.tPowerYellow > 0)
            {
                gControl.ChangeTPower("TP Yellow", -1);
                Instantiate(gControl.bleeding, GameObject.Find("YellowTPIco").transform);
                BattlefieldInfoManager.Instance.CreateSmallText("-1", GameObject.Find("YellowTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }

            if (gControl.tPowerBlue > 0)
            {
                gControl.ChangeTPower("TP Blue", -1);
                Instantiate(gControl.bleeding, GameObject.Find("BlueTPIco").transform);
                BattlefieldInfoManager.Instance.CreateSmallText("-1", GameObject.Find("BlueTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }

            if (gControl.tPowerGreen > 0)
            {
                gControl.ChangeTPower("TP Green", -1);
                Instantiate(gControl.bleeding, GameObject.Find("GreenTPIco").transform);
                BattlefieldInfoManager.Instance.CreateSmallText("-1", GameObject.Find("GreenTPIco").transform.position);
                StartCoroutine(sfxManager.TPdownEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }

            DeleteItem(item);
        }
        else if (outcome == 3)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("magic01");
        }
    }

    /// <summary>
    /// Rolls 1 to 8 like the other icon handlers, but outcome 1 hires a minion instead of hurting
    /// the player. That hire is shown by three HADeffects calls for A, H and D on the Minion
    /// object.
    /// </summary>
    public void Minion(GameObject item, int buttNr)
    {
        item.GetComponent<Button>().interactable = false;
        item.GetComponent<Image>().raycastTarget = false;
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1)
        {
            DeleteItem(item);
            gControl.MinionControl("hire");
            SoundsFX.Instance.Play("monsterlaugh01");
            StartCoroutine(sfxManager.HADeffects("A", GameObject.Find("Minion"), 1, room.roomArrayV[buttNr].transform.position));
            StartCoroutine(sfxManager.HADeffects("H", GameObject.Find("Minion"), 1, room.roomArrayV[buttNr].transform.position));
            StartCoroutine(sfxManager.HADeffects("D", GameObject.Find("Minion"), 1, room.roomArrayV[buttNr].transform.position));
        }
        else if (outcome == 2 || outcome == 3)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("magic01");
        }
    }

    /// <summary>
    /// Outcome 1 repeats the reveal-time theft with a flat 1 point instead of 30 percent. If
    /// neither stat could be taken, only a sound plays. The other outcomes follow the usual table
    /// of coins, gem, tile power or nothing.
    /// </summary>
    public void Magnet(GameObject item, int buttNr)
    {
        item.GetComponent<Button>().interactable = false;
        item.GetComponent<Image>().raycastTarget = false;
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1)
        {
            bool bossLoseAttack = false;
            bool bossLoseDefense = false;

            // Same floors as on reveal: attack must exceed 1 and defense exceed 0 for a point to
            // move to the boss.
            if (gControl.pAValue > 1)
            {
                bossLoseAttack = true;
                gControl.UpdatePlayerAttack(-1);
                gControl.UpdateBossAttack(1);
                SoundsFX.Instance.Play("shield01");
            }

            if (gControl.pDValue > 0)
            {
                bossLoseDefense = true;
                gControl.UpdatePlayerDeffense(-1);
                gControl.UpdateBossDeffense(1);
                SoundsFX.Instance.Play("shield01");
            }

            if (bossLoseDefense || bossLoseAttack)
            {
                StartCoroutine(MagnetVisual(bossLoseDefense, bossLoseAttack, "boss"));
            }
            else
            {
                SoundsFX.Instance.Play("magic01");
            }
            DeleteItem(item);
        }
        else if (outcome == 2 || outcome == 3)
        {

            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("magic01");
        }
    }

    public void Trap(GameObject item, int buttNr)
    {
        item.GetComponent<Button>().interactable = false;
        item.GetComponent<Image>().raycastTarget = false;
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1)
        {
            // Removal waits for the 'trapped' animation's Complete event, so the icon stays
            // visible until that clip ends. The life loss and camera shake happen at once.
            item.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "trapped", false).Complete += delegate (TrackEntry trappedEnd)
            {
                DeleteItem(item);
            };

            gControl.ChangePlayerLife(-1, "trap");
            SoundsFX.Instance.Play("trap01");
            GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.015f, 0.15f, 0.1f);
        }
        else if (outcome == 2 || outcome == 3)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("magic01");
        }
    }

    /// <summary>
    /// Each click rolls 1 to 100 against bands set by heroType. The outcome is a defuse (countdown
    /// 0, then Bonus), an instant detonation (countdown 0 with bombTick) or one tick down. The
    /// defuse/detonate/tick odds are 10/40/50 for barbar, 50/10/40 for sorcerer, 25/50/25 for thief
    /// and 30/20/50 for paladin. Any other heroType changes nothing.
    /// </summary>
    public void Bomb(GameObject item, int buttNr)
    {
        bool bombTick = false;
        int whichDice = UnityEngine.Random.Range(1, 101);

        if(gControl.heroType == "barbar")
        {
            if (whichDice > 0 && whichDice < 11)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                // bombTick stays false here, so the countdown of 0 does not trigger the explosion
                // below. The bomb goes through Bonus instead.
                Bonus(item.gameObject, buttNr);
            }
            else if (whichDice > 10 && whichDice < 51)
            {
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
            else if(whichDice > 50 && whichDice < 101)
            {
                SoundsFX.Instance.Play("clocktic01");
                // A tick explodes only when it brings the countdown to 0, so a bomb starting at 3
                // needs three tick rolls.
                item.GetComponent<BombItem>().countdown = item.GetComponent<BombItem>().countdown - 1;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
        }
        else if (gControl.heroType == "sorcerer")
        {
            if (whichDice > 0 && whichDice < 51)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                Bonus(item.gameObject, buttNr);
            }
            else if (whichDice > 50 && whichDice < 61)
            {
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
            else if (whichDice > 60 && whichDice < 101)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = item.GetComponent<BombItem>().countdown - 1;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
        }
        else if (gControl.heroType == "thief")
        {
            if (whichDice > 0 && whichDice < 26)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                Bonus(item.gameObject, buttNr);
            }
            else if (whichDice > 25 && whichDice < 76)
            {
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
            else if (whichDice > 75 && whichDice < 101)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = item.GetComponent<BombItem>().countdown - 1;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
        }
        else if (gControl.heroType == "paladin")
        {
            if (whichDice > 0 && whichDice < 31)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                Bonus(item.gameObject, buttNr);
            }
            else if (whichDice > 30 && whichDice < 51)
            {
                item.GetComponent<BombItem>().countdown = 0;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
            else if (whichDice > 50 && whichDice < 101)
            {
                SoundsFX.Instance.Play("clocktic01");
                item.GetComponent<BombItem>().countdown = item.GetComponent<BombItem>().countdown - 1;
                item.GetComponentInChildren<Text>().text = "" + item.GetComponent<BombItem>().countdown;
                bombTick = true;
            }
        }

        // Both conditions are required, because a countdown of 0 also occurs after a defuse.
        if (item.GetComponent<BombItem>().countdown == 0 && bombTick)
        {
            // The explosion wakes both creatures. Minion sleep time and boss attempts are cleared
            // and their counters hidden. Each living creature then returns to Paralyzed if it
            // still has paralysis, otherwise to Idle1.
            gControl.minionSleepTime = 0;
            gControl.nrOfAtempts = 0;

            gControl.minionSleepCounter.SetActive(false);
            gControl.attemptCircle.SetActive(false);

            gControl.monsterSleep = false;
            if (gControl.minionParalyzed > 0 && gControl.minion)
            {
                GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Paralyzed", true);
            }
            else if (gControl.minionParalyzed < 1 && gControl.minion)
            {
                GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
            }

            if (gControl.bossParalyzed > 0 && !gControl.monsterDead)
            {
                GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Paralyzed", true);
            }
            else if (gControl.bossParalyzed < 1 && !gControl.monsterDead)
            {
                GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
            }
            bombTick = false;
            // The parent tile is captured before Destroy, so the detonation effect attaches to the
            // tile rather than to the removed icon.
            Transform detonateSpot = item.transform.parent;
            SoundsFX.Instance.Play("explosion01");
            Instantiate(gControl.detonation, detonateSpot);
            gControl.GetComponent<CameraShake>().Shake(0.02f, 0.2f, 2f);
            Destroy(item);
            // The player and, when present, the mercenary each lose one life with the 'bomb'
            // reason.
            gControl.ChangePlayerLife(-1, "bomb");
            if (gControl.mercenary)
            {
                gControl.ChangeMercenaryLife(-1, "bomb");
            }
        }

    }

    /// <summary>
    /// Clicking the boss icon takes the key. While the boss lives, it also calls ChangeBossLife
    /// with 0 and the 'key' reason. It pays 3 to 7 coins, and CoinsUp does the crediting to
    /// PlayerPrefs and gameCoins.
    /// </summary>
    public void Key(GameObject item, int buttNr)
    {
        gControl.gameLoot++;
        gControl.KeyTaken();

        if (!gControl.monsterDead)
        {
            gControl.ChangeBossLife(0, "key");
        }

        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);

        int winCoins = UnityEngine.Random.Range(3, 8);

        StartCoroutine(sfxManager.CGupEffects("C", winCoins, room.roomArrayV[buttNr].transform.position));
        StartCoroutine(CoinsUp(winCoins, buttNr));
    }


    /// <summary>
    /// Pays 3 to 6 coins, credited directly here rather than through CoinsUp, so no coin objects
    /// are spawned on the tile.
    /// </summary>
    public void Purse(GameObject item, int buttNr)
    {
        gControl.gameLoot++;
        DeleteItem(item);
        SoundsFX.Instance.Play("coin01");
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);

        int winCoins = UnityEngine.Random.Range(3, 7);
        int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
        finalCoinsPrice = finalCoinsPrice + winCoins;
        gControl.gameCoins = gControl.gameCoins + winCoins;
        PlayerPrefs.SetInt("coins", finalCoinsPrice);
        gControl.UpdateCoins();

        StartCoroutine(sfxManager.CGupEffects("C", winCoins, room.roomArrayV[buttNr].transform.position));
    }

    /// <summary>
    /// Pays 8 to 20 coins through CoinsUp. The chest is made unclickable at once but destroyed only
    /// when its Open animation completes.
    /// </summary>
    public void Chest(GameObject chest, int buttNr)
    {
        gControl.gameLoot++;
        chest.GetComponent<Button>().interactable = false;
        chest.GetComponent<Image>().raycastTarget = false;

        SoundsFX.Instance.Play("dooropen02");
        chest.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Open", false).Complete += delegate (TrackEntry openEnd)
        {
            DeleteItem(chest);
        };
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);

        int winCoins = UnityEngine.Random.Range(8, 21);

        StartCoroutine(sfxManager.CGupEffects("C", winCoins, room.roomArrayV[buttNr].transform.position));
        StartCoroutine(CoinsUp(winCoins, buttNr));
    }

    /// <summary>
    /// Grants +1 defense and flies a shield preview to the defense display. Sword below does the
    /// same for attack.
    /// </summary>
    public void Shield(GameObject item, int buttNr)
    {
        gControl.gameLoot++;
        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        gControl.UpdatePlayerDeffense(1);
        StartCoroutine(PowupPreview(buttNr, shield01Icon));
    }

    public void Sword(GameObject item, int buttNr)
    {
        gControl.gameLoot++;
        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        gControl.UpdatePlayerAttack(1);
        StartCoroutine(PowupPreview(buttNr, sword01Icon));
    }
    /// <summary>
    /// Usable only while the player is alive, and consumed only if it can do something: heal one
    /// life below the maximum, clear poison, or both. At full life without poison, the potion stays
    /// and a fail sound plays. At 0 life, a click does nothing.
    /// </summary>
    public void HealthPotion(GameObject item, int buttNr)
    {
        if (gControl.playerLifeAmount > 0)
        {
            if (gControl.playerLifeAmount < gControl.playerLifeAmountMax || gControl.pPoisoned > 0)
            {
                gControl.gameLoot++;
                DeleteItem(item);
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                StartCoroutine(PowupPreview(buttNr, heartIco));
                if (gControl.playerLifeAmount < gControl.playerLifeAmountMax)
                {
                    gControl.ChangePlayerLife(1, "potion");
                }

                if (gControl.pPoisoned > 0)
                {
                    SoundsFX.Instance.Play("heal01");
                    // Curing sets poison to 0, updates the text and hides the counter, however
                    // many turns were left.
                    gControl.pPoisoned = 0;
                    gControl.poisonCounterText.text = "" + gControl.pPoisoned;
                    gControl.poisonCounter.SetActive(false);
                }
            }
            else
            {
                SoundsFX.Instance.Play("fart01");
            }
        }
    }
    /// <summary>
    /// Second click on a poison icon. Outcome 1 re-poisons for 2 to 5 more turns and updates the
    /// counter text. Outcomes 2 to 8 pay coins, a gem, a tile power or nothing.
    /// </summary>
    public void Poison(GameObject item, int buttNr)
    {
        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1)
        {
            SoundsFX.Instance.Play("poison01");
            gControl.poisonCounter.SetActive(true);
            gControl.pPoisoned = gControl.pPoisoned + UnityEngine.Random.Range(2, 6);
            gControl.poisonCounterText.text = "" + gControl.pPoisoned;
            Instantiate(gControl.poisoning, room.roomArrayV[buttNr].transform);
        }
        else if (outcome == 2 || outcome == 3)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("magic01");
        }
    }

    /// <summary>
    /// Outcome 1 re-applies 2 to 4 paralysis turns and the net overlay. The icon is removed in
    /// every outcome.
    /// </summary>
    public void Web(GameObject item, int buttNr)
    {
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1)
        {
            DeleteItem(item);
            GameObject net = Instantiate(netEffect, GameObject.Find("Player Guy").transform);
            Destroy(net, 3f);
            SoundsFX.Instance.Play("spider01");
            gControl.paralyzedCounter.SetActive(true);
            gControl.pParalyzed = gControl.pParalyzed + UnityEngine.Random.Range(2, 5);
            gControl.paralyzedCounterText.text = "" + gControl.pParalyzed;
        }
        else if (outcome == 2 || outcome == 3)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("magic01");
        }
    }


    /// <summary>
    /// Pays 1 to 3 gems through GemsCalc on every click, with no risk roll.
    /// </summary>
    public void Cocon(GameObject item, int buttNr)
    {
        gControl.gameLoot++;
        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        SoundsFX.Instance.Play("spider01");

        int gemsGain = UnityEngine.Random.Range(1, 4);
        gControl.GemsCalc(gemsGain);
        StartCoroutine(sfxManager.CGupEffects("E", gemsGain, room.roomArrayV[buttNr].transform.position));
    }


    /// <summary>
    /// Shared reward roll, used directly by several icons and as the fallback of Bomb, Moonstone
    /// and Woodoo. Range(1, 9) gives 1 to 8: 1 costs a life (1 in 8), 2 and 3 pay coins (2 in 8), 4
    /// gives a gem, 5 and 6 a tile power, 7 and 8 only a sound.
    /// </summary>
    public void Bonus(GameObject item, int buttNr)
    {
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        int outcome = UnityEngine.Random.Range(1, 9);
        if (outcome == 1)
        {
            gControl.ChangePlayerLife(-1, "trap");
            SoundsFX.Instance.Play("trap01");
            GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.015f, 0.15f, 0.1f);
            Instantiate(gControl.bleeding, room.roomArrayV[buttNr].transform);
        }


        // This if starts a new chain, so outcome 1 also reaches the final else, and the icon is
        // removed after the life loss.
        if (outcome == 2 || outcome == 3)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("coin01");
            int coinsPrice = UnityEngine.Random.Range(1, 11);
            int finalCoinsPrice = PlayerPrefs.GetInt("coins", 0);
            finalCoinsPrice = finalCoinsPrice + coinsPrice;
            gControl.gameCoins = gControl.gameCoins + coinsPrice;
            PlayerPrefs.SetInt("coins", finalCoinsPrice);
            gControl.UpdateCoins();
            StartCoroutine(sfxManager.CGupEffects("C", coinsPrice, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 4)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            gControl.GemsCalc(1);
            StartCoroutine(sfxManager.CGupEffects("E", 1, room.roomArrayV[buttNr].transform.position));
            DeleteItem(item);
        }
        else if (outcome == 5 || outcome == 6)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("magic01");
            int pevType = UnityEngine.Random.Range(1, 5);
            if (pevType == 1)
            {
                gControl.ChangeTPower("TP Red", 1);
                StartCoroutine(sfxManager.TPupEffects("R", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 2)
            {
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(sfxManager.TPupEffects("G", 1, room.roomArrayV[buttNr].transform.position));
            }
            else if (pevType == 3)
            {
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(sfxManager.TPupEffects("B", 1, room.roomArrayV[buttNr].transform.position));
            }
            else
            {
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(sfxManager.TPupEffects("Y", 1, room.roomArrayV[buttNr].transform.position));
            }
            DeleteItem(item);
        }
        else
        {
            DeleteItem(item);
            SoundsFX.Instance.Play("wreckshuffle01");
        }
    }

    /// <summary>
    /// Removes the icon with a cloud and two sounds and gives nothing.
    /// </summary>
    public void NoBonus(GameObject item, int buttNr)
    {
        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        SoundsFX.Instance.Play("minus01");
        SoundsFX.Instance.Play("funnylaugh01");
    }

    /// <summary>
    /// Grants +1 defense and +1 attack, each with its own preview. While the player is alive, it
    /// then adds a fixed 3 paralysis turns, and heals one life or cures poison when either is
    /// possible.
    /// </summary>
    public void Steroids(GameObject item, int buttNr)
    {
        gControl.gameLoot++;
        DeleteItem(item);
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
        gControl.UpdatePlayerDeffense(1);
        StartCoroutine(PowupPreview(buttNr, shield01Icon));

        gControl.UpdatePlayerAttack(1);
        StartCoroutine(PowupPreview(buttNr, sword01Icon));

        if (gControl.playerLifeAmount > 0)
        {
            gControl.paralyzedCounter.SetActive(true);
            gControl.pParalyzed = gControl.pParalyzed + 3;
            gControl.paralyzedCounterText.text = "" + gControl.pParalyzed;

            if (gControl.playerLifeAmount < gControl.playerLifeAmountMax || gControl.pPoisoned > 0)
            {
                StartCoroutine(PowupPreview(buttNr, heartIco));
                if (gControl.playerLifeAmount < gControl.playerLifeAmountMax)
                {
                    gControl.ChangePlayerLife(1, "steroids");
                }

                if (gControl.pPoisoned > 0)
                {
                    SoundsFX.Instance.Play("heal01");
                    gControl.pPoisoned = 0;
                    gControl.poisonCounterText.text = "" + gControl.pPoisoned;
                    gControl.poisonCounter.SetActive(false);
                }
            }
            else
            {
                SoundsFX.Instance.Play("fart01");
            }
        }
    }

    /// <summary>
    /// Puts the visible living boss and any minion to sleep. The boss's attempt count grows by 3
    /// and it loops Sleep; the minion's sleep time grows by 3. With the boss dead, the click falls
    /// back to Bonus. With the boss hidden and no minion, the click is refused with a shake.
    /// </summary>
    public void Moonstone(GameObject item, int buttNr)
    {
        Instantiate(magicCloud, room.roomArrayV[buttNr].transform);

        if ((!gControl.monsterDead && !gControl.monsterHidden) || gControl.minion)
        {
            gControl.gameLoot++;
            SoundsFX.Instance.Play("sleep01");
            if (!gControl.monsterDead && !gControl.monsterHidden)
            {
                gControl.nrOfAtempts = gControl.nrOfAtempts + 3;
                StartCoroutine(sfxManager.OtherEffects("Z", gControl.attemptCircle, 1, room.roomArrayV[buttNr].transform.position));
                gControl.monsterSleep = true;

                GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Sleep", true);

                gControl.UpdateAttempts();
            }

            if (gControl.minion)
            {
                gControl.minionSleepTime = gControl.minionSleepTime + 3;
                gControl.minionSleepCounter.SetActive(true);

                StartCoroutine(sfxManager.OtherEffects("Z", gControl.minionSleepCounter, 1, room.roomArrayV[buttNr].transform.position));
                gControl.minionSleepCounterText.text = "" + gControl.minionSleepTime;

                GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Sleep", true);

            }

            DeleteItem(item);
        }
        else if (gControl.monsterDead)
        {
            // The dead-boss fallback counts as loot here, before Bonus adds its own count on a
            // rewarding roll.
            gControl.gameLoot++;
            Bonus(item, buttNr);
        }
        else
        {
            StartCoroutine(ItemShake(buttNr));
            SoundsFX.Instance.Play("incorrect01");
        }
    }

    /// <summary>
    /// Hits the visible boss with damage equal to its own attack, bAValue, and the minion with its
    /// own minionAValue. The doll is removed once; targetFound keeps the second hit from deleting
    /// it again. With a dead boss and no minion, it falls back to Bonus; otherwise the click is
    /// refused with a shake.
    /// </summary>
    public void Woodoo(GameObject item, int buttNr)
    {
        if ((!gControl.monsterHidden && !gControl.monsterDead) || gControl.minion)
        {
            bool targetFound = false;
            if (gControl.bossLifeAmount > 0 && !gControl.monsterHidden)
            {
                DeleteItem(item);
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                // A boss with attack 3 loses 3 life.
                gControl.ChangeBossLife(-gControl.bAValue, "");
                targetFound = true;
            }

            if (gControl.minionLifeAmount > 0 && gControl.minion)
            {
                if(!targetFound) DeleteItem(item);
                gControl.ChangeMinionLife(-gControl.minionAValue, "");
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                targetFound = true;
            }

            if (targetFound)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("roar01");
            }
        }
        else if(gControl.monsterDead && !gControl.minion)
        {
            print("Muzu zbonusnit woodoo panenku!");
            gControl.gameLoot++;
            Bonus(item, buttNr);
        }
        else
        {
            StartCoroutine(ItemShake(buttNr));
            SoundsFX.Instance.Play("incorrect01");
        }
    }

    /// <summary>
    /// Each spin costs 10 coins and uses one of loteryRounds. Range(1, 11): draws 1 to 4 grant a
    /// tile power, 5 defense, 6 attack, 7 a heal or cure, 8 30 to 50 coins, 9 and 10 nothing. Fewer
    /// than 10 stored coins, or no rounds left, refuses the spin with a shake.
    /// </summary>
    public void Lotery(GameObject item, int buttNr)
    {
        int pCoins = PlayerPrefs.GetInt("coins");

        if (pCoins >= 10 && loteryRounds > 0)
        {
            // The cost goes through CoinsCalc, while the affordability check above reads
            // PlayerPrefs directly.
            gControl.CoinsCalc(-10);

            Instantiate(magicCloud, room.roomArrayV[buttNr].transform);

            // Rotation1 plays once, and its Complete event returns the icon to looping Idle1,
            // ready for the next spin.
            item.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Rotation1", false).Complete += delegate (TrackEntry rotationEnd)
            {
                item.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
            };

            int draw = UnityEngine.Random.Range(1, 11);

            if (draw == 1)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                gControl.ChangeTPower("TP Red", 1);
                // The tile power is credited through ChangeTPower. A copy is also spawned on the
                // tile and passed to Tile_script.AddTPower with its colour name.
                StartCoroutine(room.roomArrayV[buttNr].GetComponent<Tile_script>().AddTPower(Instantiate(room.roomArrayV[buttNr].GetComponent<Tile_script>().tpowerRed, room.roomArrayV[buttNr].transform), "TP Red"));
            }
            else if (draw == 2)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                gControl.ChangeTPower("TP Green", 1);
                StartCoroutine(room.roomArrayV[buttNr].GetComponent<Tile_script>().AddTPower(Instantiate(room.roomArrayV[buttNr].GetComponent<Tile_script>().tpowerGreen, room.roomArrayV[buttNr].transform), "TP Green"));
            }
            else if (draw == 3)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                gControl.ChangeTPower("TP Blue", 1);
                StartCoroutine(room.roomArrayV[buttNr].GetComponent<Tile_script>().AddTPower(Instantiate(room.roomArrayV[buttNr].GetComponent<Tile_script>().tpowerBlue, room.roomArrayV[buttNr].transform), "TP Blue"));
            }
            else if (draw == 4)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                gControl.ChangeTPower("TP Yellow", 1);
                StartCoroutine(room.roomArrayV[buttNr].GetComponent<Tile_script>().AddTPower(Instantiate(room.roomArrayV[buttNr].GetComponent<Tile_script>().tpowerYellow, room.roomArrayV[buttNr].transform), "TP Yellow"));
            }
            else if (draw == 5)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                gControl.UpdatePlayerDeffense(1);
                StartCoroutine(PowupPreview(buttNr, shield01Icon));
            }
            else if (draw == 6)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                gControl.UpdatePlayerAttack(1);
                StartCoroutine(PowupPreview(buttNr, sword01Icon));
            }
            else if (draw == 7)
            {
                gControl.gameLoot++;
                // gameLoot is counted before the check, so this draw counts as loot even when full
                // health without poison turns it into the fail sound.
                if (gControl.playerLifeAmount < gControl.playerLifeAmountMax || gControl.pPoisoned > 0)
                {
                    SoundsFX.Instance.Play("slotmachine01");
                    Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                    StartCoroutine(PowupPreview(buttNr, heartIco));

                    if (gControl.playerLifeAmount < gControl.playerLifeAmountMax)
                    {
                        gControl.ChangePlayerLife(1, "potion");
                    }

                    if (gControl.pPoisoned > 0)
                    {
                        SoundsFX.Instance.Play("heal01");
                        gControl.pPoisoned = 0;
                        gControl.poisonCounterText.text = "" + gControl.pPoisoned;
                        gControl.poisonCounter.SetActive(false);
                    }
                }
                else
                {
                    SoundsFX.Instance.Play("fart01");
                }
            }
            else if (draw == 8)
            {
                gControl.gameLoot++;
                SoundsFX.Instance.Play("slotmachine01");
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                StartCoroutine(CoinsUp(UnityEngine.Random.Range(30, 51), buttNr));
            }
            else if (draw >= 9)
            {
                SoundsFX.Instance.Play("fart01");
            }


            // After the fifth spin, the icon is removed and the shared counter returns to 5 for
            // the next lottery icon.
            loteryRounds--;

            if (loteryRounds <= 0)
            {
                DeleteItem(item);
                loteryRounds = 5;
                Instantiate(magicCloud, room.roomArrayV[buttNr].transform);
                SoundsFX.Instance.Play("wreckshuffle01");
            }
        }
        else
        {
            StartCoroutine(ItemShake(buttNr));
            SoundsFX.Instance.Play("incorrect01");
        }
    }

    /// <summary>
    /// Matches the object name by substring, so names carrying extra text such as Unity's '(Clone)'
    /// suffix still match. Conditions are tested in order and the first match wins. A name matching
    /// none shows only the empty container.
    /// </summary>
    public void ShowInfoAbout(string itemName)
    {
        potionHealthInfo.SetActive(false);
        shield01Info.SetActive(false);
        chestInfo.SetActive(false);
        trap01Info.SetActive(false);
        sword01Info.SetActive(false);
        poison01Info.SetActive(false);
        magnet01Info.SetActive(false);
        bomb01Info.SetActive(false);
        coconInfo.SetActive(false);
        webInfo.SetActive(false);
        purseInfo.SetActive(false);
        minionInfo.SetActive(false);
        steroidsInfo.SetActive(false);
        rainbowHoleInfo.SetActive(false);
        thiefInfo.SetActive(false);
        moonstoneInfo.SetActive(false);
        woodooInfo.SetActive(false);
        rootInfo.SetActive(false);
        loteryInfo.SetActive(false);
        bwireInfo.SetActive(false);
        whornInfo.SetActive(false);
        idolInfo.SetActive(false);
        mirrorInfo.SetActive(false);
        magicfireInfo.SetActive(false);
        reflectInfo.SetActive(false);
        keyInfo.SetActive(false);
        doorInfo.SetActive(false);
        itemInfo.SetActive(true);
        if (itemName.Contains("Potion Health"))
        {
            potionHealthInfo.SetActive(true);
        }
        else if (itemName.Contains("Shield01"))
        {
            shield01Info.SetActive(true);
        }
        else if (itemName.Contains("Chest"))
        {
            chestInfo.SetActive(true);
        }
        else if (itemName.Contains("Trap01"))
        {
            trap01Info.SetActive(true);
        }
        else if (itemName.Contains("Sword01"))
        {
            sword01Info.SetActive(true);
        }
        else if (itemName.Contains("Poison01"))
        {
            poison01Info.SetActive(true);
        }
        else if (itemName.Contains("Magnet01"))
        {
            magnet01Info.SetActive(true);
        }
        else if (itemName.Contains("bomb"))
        {
            bomb01Info.SetActive(true);
        }
        else if (itemName.Contains("Cocon"))
        {
            coconInfo.SetActive(true);
        }
        else if (itemName.Contains("Web"))
        {
            webInfo.SetActive(true);
        }
        else if (itemName.Contains("Purse"))
        {
            purseInfo.SetActive(true);
        }
        else if (itemName.Contains("Nest 01"))
        {
            minionInfo.SetActive(true);
        }
        else if (itemName.Contains("Steroids"))
        {
            steroidsInfo.SetActive(true);
        }
        else if (itemName.Contains("Rainbow Hole"))
        {
            rainbowHoleInfo.SetActive(true);
        }
        else if (itemName.Contains("Thief"))
        {
            thiefInfo.SetActive(true);
        }
        else if (itemName.Contains("Moonstone"))
        {
            moonstoneInfo.SetActive(true);
        }
        else if (itemName.Contains("Woodoo Doll"))
        {
            woodooInfo.SetActive(true);
        }
        else if (itemName.Contains("Root of Lost"))
        {
            rootInfo.SetActive(true);
        }
        else if (itemName.Contains("Lotery"))
        {
            loteryInfo.SetActive(true);
        }
        else if (itemName.Contains("Barbed Wire"))
        {
            bwireInfo.SetActive(true);
        }
        else if (itemName.Contains("War Horn"))
        {
            whornInfo.SetActive(true);
        }
        else if (itemName.Contains("Evil Idol"))
        {
            idolInfo.SetActive(true);
        }
        else if (itemName.Contains("Magic Mirror"))
        {
            mirrorInfo.SetActive(true);
        }
        else if (itemName.Contains("Magic Fire"))
        {
            magicfireInfo.SetActive(true);
        }
        else if (itemName.Contains("Reflect Switch"))
        {
            reflectInfo.SetActive(true);
        }
        else if (itemName.Contains("BossIco"))
        {
            keyInfo.SetActive(true);
        }
        else if (itemName.Contains("Door Opened") || itemName.Contains("Door Closed"))
        {
            doorInfo.SetActive(true);
        }
    }

    /// <summary>
    /// Marks the parent tile drained, then destroys the icon. The icon must still be parented to a
    /// tile that has a Tile_script.
    /// </summary>
    public void DeleteItem(GameObject itemX)
    {
        itemX.transform.parent.GetComponent<Tile_script>().drained = true;
        Destroy(itemX);

    }

    /// <summary>
    /// Scans the tile's direct children for the 'tilepower' tag; with several matches, the last one
    /// found is destroyed. The tile is marked drained even when no match is found.
    /// </summary>
    public void DeleteTilePower(int buttNr)
    {
        Transform buttonee = room.roomArrayV[buttNr].transform;
        GameObject tpForDel = null;

        for(int i = 0; i < buttonee.childCount; i++)
        {
            if (buttonee.GetChild(i).gameObject.tag == "tilepower")
            {
                tpForDel = buttonee.GetChild(i).gameObject;
            }
        }

        room.roomArrayV[buttNr].GetComponent<Tile_script>().drained = true;
        Destroy(tpForDel);
    }

    /// <summary>
    /// Same scan as DeleteTilePower, for the 'tileglow' tag.
    /// </summary>
    public void DeleteTileGlow(int buttNr)
    {
        Transform buttonee = room.roomArrayV[buttNr].transform;
        GameObject glowForDel = null;

        for (int i = 0; i < buttonee.childCount; i++)
        {
            if (buttonee.GetChild(i).gameObject.tag == "tileglow")
            {
                glowForDel = buttonee.GetChild(i).gameObject;
            }
        }

        room.roomArrayV[buttNr].GetComponent<Tile_script>().drained = true;
        Destroy(glowForDel);
    }

    /// <summary>
    /// Like DeleteItem, but also spawns a cloud on the parent tile and plays a sound before
    /// destroying.
    /// </summary>
    public void DeleteWithEffect(GameObject itemX)
    {
        Instantiate(magicCloud, itemX.transform.parent.transform);
        SoundsFX.Instance.Play("wreckshuffle01");
        itemX.transform.parent.GetComponent<Tile_script>().drained = true;
        Destroy(itemX);
    }




    /// <summary>
    /// Credits the full amount at once, then spawns at most three coin objects. For example, 12
    /// coins add 12 to the balance but show only 3 coins. The tile is found by name through index
    /// nr.
    /// </summary>
    public IEnumerator CoinsUp(int coins, int nr)
    {
        int allCoins = PlayerPrefs.GetInt("coins", 0);
        allCoins = allCoins + coins;
        gControl.gameCoins = gControl.gameCoins + coins;
        PlayerPrefs.SetInt("coins", allCoins);
        gControl.UpdateCoins();

        SoundsFX.Instance.Play("chestopen01");

        if (coins > 3) coins = 3;

        for (int i = 1; i <= coins; i++)
        {
            Instantiate(coin, GameObject.Find(room.roomArrayV[nr].name).transform);
            SoundsFX.Instance.Play("coin01");
            // Random gaps of 0 to 0.2 seconds stagger the coins and sounds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.000f, 0.200f));
        }
        yield return null;
    }

    /// <summary>
    /// Same pattern for gems. The run total is kept in gameTeeth, and a '+N' label shows the amount
    /// before it is capped at three visuals.
    /// </summary>
    public IEnumerator GemsUp(int gems, int nr)
    {
        int allGems = PlayerPrefs.GetInt("gems", 0);
        allGems = allGems + gems;
        gControl.gameTeeth = gControl.gameTeeth + gems;
        PlayerPrefs.SetInt("gems", allGems);
        gControl.UpdateGems();

        SoundsFX.Instance.Play("magic01");
        BattlefieldInfoManager.Instance.CreateSmallText("+" + gems, GameObject.Find(room.roomArrayV[nr].name).transform.position);

        if (gems > 3) gems = 3;

        for (int i = 1; i <= gems; i++)
        {
            Instantiate(gem, GameObject.Find(room.roomArrayV[nr].name).transform);
            Instantiate(magicCloud, GameObject.Find("GemsIco").transform);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.000f, 0.200f));
        }
        yield return null;
    }

    /// <summary>
    /// Shows the icon for the tile's current itemsID for about three seconds, then removes it. IDs
    /// outside 1 to 29, including 0, fall back to chestIcon.
    /// </summary>
    public IEnumerator ItemPreview(GameObject button)
    {
        int whichItemShow = button.GetComponent<Tile_script>().itemsID;
        GameObject whichSprite = chestIcon;

        if (whichItemShow == 1)
        {
            whichSprite = bossIcon;
        }
        else if (whichItemShow == 2)
        {
            whichSprite = doorIcon;
        }
        else if (whichItemShow == 3)
        {
            whichSprite = chestIcon;
        }
        else if (whichItemShow == 4)
        {
            whichSprite = trap01Icon;
        }
        else if (whichItemShow == 5)
        {
            whichSprite = shield01Icon;
        }
        else if (whichItemShow == 6)
        {
            whichSprite = sword01Icon;
        }
        else if (whichItemShow == 7)
        {
            whichSprite = potionH01Button;
        }
        else if (whichItemShow == 8)
        {
            whichSprite = poison01Icon;
        }
        else if (whichItemShow == 9)
        {
            whichSprite = magnet01Icon;
        }
        else if (whichItemShow == 10)
        {
            whichSprite = bomb01Icon;
        }
        else if (whichItemShow == 11)
        {
            whichSprite = coconIcon;
        }
        else if (whichItemShow == 12)
        {
            whichSprite = webIcon;
        }
        else if (whichItemShow == 13)
        {
            whichSprite = purseIcon;
        }
        else if (whichItemShow == 14)
        {
            whichSprite = cardIcon;
        }
        else if (whichItemShow == 15)
        {
            whichSprite = minion01Icon;
        }
        else if (whichItemShow == 16)
        {
            whichSprite = steroidsIcon;
        }
        else if (whichItemShow == 17)
        {
            whichSprite = holeIcon;
        }
        else if (whichItemShow == 18)
        {
            whichSprite = thiefIcon;
        }
        else if (whichItemShow == 19)
        {
            whichSprite = moonstoneIcon;
        }
        else if (whichItemShow == 20)
        {
            whichSprite = woodooIcon;
        }
        else if (whichItemShow == 21)
        {
            whichSprite = rootIcon;
        }
        else if (whichItemShow == 22)
        {
            whichSprite = loteryIcon;
        }
        else if (whichItemShow == 23)
        {
            whichSprite = wireIcon;
        }
        else if (whichItemShow == 24)
        {
            whichSprite = hornIcon;
        }
        else if (whichItemShow == 25)
        {
            whichSprite = idolIcon;
        }
        else if (whichItemShow == 26)
        {
            whichSprite = mirrorIcon;
        }
        else if (whichItemShow == 27)
        {
            whichSprite = fireIcon;
        }
        else if (whichItemShow == 28)
        {
            whichSprite = switchIcon;
        }
        else if (whichItemShow == 29)
        {
            whichSprite = xCardIcon;
        }

        SoundsFX.Instance.Play("collect01");
        GameObject signal = Instantiate(whichSprite, button.transform);
        // The preview cannot be clicked and loses its tag, so tag lookups such as the thief's
        // 'item' search and ItemShake skip it. SetAsLastSibling draws it above the tile's other UI
        // children.
        signal.GetComponent<Image>().raycastTarget = false;
        signal.tag = "Untagged";
        signal.transform.SetAsLastSibling();

        Instantiate(magicCloud, button.transform);

        SoundsFX.Instance.Play("goat01");

        //Klaním
        yield return new WaitForSeconds(0.5f);
        // Five wobbles: each adds a random tilt of up to 7 degrees, then eases 10 percent per
        // frame toward identity for 0.2 seconds. The start rotation is restored at the end.
        Quaternion initialRot = signal.transform.rotation;
        Quaternion originalRotation = Quaternion.identity;

        for (int i = 0; i < 5; i++)
        {
            signal.transform.Rotate(0f, 0f, UnityEngine.Random.Range(-7f, 7f));
            {
                float t = 0.0f;
                do
                {
                    signal.transform.rotation = Quaternion.Lerp(signal.transform.rotation, originalRotation, 0.1f);
                    t += Time.deltaTime;
                    yield return null;
                } while (t < 0.2f);
            }
        }

        signal.transform.rotation = initialRot;

        yield return new WaitForSeconds(1.7f);
        Destroy(signal);
        Instantiate(magicCloud, button.transform);
        yield return null;
    }

    /// <summary>
    /// Flies a copy of icon from the tile to the screen centre, then toward the stat it raised.
    /// </summary>
    public IEnumerator PowupPreview(int buttonNr, GameObject icon)
    {
        GameObject signal = Instantiate(icon, GameObject.Find(room.roomArrayV[buttonNr].name).transform);
        signal.tag = "preview";
        Quaternion signalOQ = transform.rotation;
        Quaternion signalRQ = signalOQ;
        signalRQ.z = UnityEngine.Random.Range(-10, 10);
        // The destination is Player Ico by default, the defense display for the shield prefab and
        // the attack display for the sword prefab, matched by prefab reference.
        Vector3 where = GameObject.Find("Player Ico").transform.position;
        if (icon == shield01Icon)
        {
            where = gControl.pDeff.transform.position;
        }
        else if (icon == sword01Icon)
        {
            where = gControl.pAttack.transform.position;
        }
        Vector3 signalSize = signal.transform.localScale;
        Vector3 center = where;
        // The first phase heads to the world point (0, 0, 10).
        center.x = 0;
        center.y = 0;
        center.z = 10;

        BattlefieldInfoManager.Instance.CreateInfoText("+1", signal.transform.position);

        {
            float t = 0.0f;
            do
            {
                // The check guards against the icon being destroyed elsewhere while the coroutine
                // waits between frames.
                if (signal)
                {
                    // Re-parented to Game UI each frame. A Lerp factor of 1 returns the end value,
                    // so the scale is simply doubled. Moving 40 percent of the remaining distance
                    // each frame brings it close to the centre within a few frames.
                    signal.transform.SetParent(GameObject.Find("Game UI").transform);
                    signal.transform.position = Vector3.Lerp(signal.transform.position, center, 0.4f);
                    signal.transform.localScale = Vector3.Lerp(signalSize, signalSize * 2, 1f);
                    signal.transform.rotation = Quaternion.Lerp(signalOQ, signalRQ, 0.05f);
                }
                t += Time.deltaTime;
                yield return null;
            } while (t < 1f);
        }

        yield return new WaitForSeconds(0.15f);

        //A poletí zpátky
        {
            float t = 0.0f;
            do
            {
                if (signal)
                {
                    // The return trip eases 10 percent per frame toward the destination for one
                    // second. The scale factor 0.001 times deltaTime is tiny, so the size comes
                    // back to about the original.
                    signal.transform.position = Vector3.Lerp(signal.transform.position, where, 0.1f);
                    signal.transform.localScale = Vector3.Lerp(signalSize, signalSize * 0.35f, 0.001f * Time.deltaTime);
                    signal.transform.rotation = Quaternion.Lerp(signal.transform.rotation, signalOQ, 0.05f);
                }
                t += Time.deltaTime;
                yield return null;
            } while (t < 1f);
        }

        Destroy(signal);
        yield return null;
    }

    /// <summary>
    /// Shows a card icon at the tile, waits 1.5 seconds, then flies it toward Cards Hideout for one
    /// second.
    /// </summary>
    public IEnumerator CardPreview(int buttonNr, GameObject icon)
    {
        GameObject signal = Instantiate(icon, GameObject.Find(room.roomArrayV[buttonNr].name).transform);
        // Assigning parent keeps the world position, so the icon starts over the tile but belongs
        // to Game UI.
        signal.transform.parent = GameObject.Find("Game UI").transform;
        yield return new WaitForSeconds(1.5f);

        SoundsFX.Instance.Play("shuffle01");

        Vector3 where = GameObject.Find("Cards Hideout").transform.position;

        //Poletí k cílovýmu místu
        {
            float t = 0.0f;
            do
            {
                if (signal)
                {
                    // Vector2.Lerp converts both positions to Vector2, so the z coordinate is set
                    // to 0 on each frame.
                    signal.transform.position = Vector2.Lerp(signal.transform.position, where, 0.1f);
                }
                t += Time.deltaTime;
                yield return null;
            } while (t < 1f);
        }

        // The tile is marked drained only after the flight ends.
        room.roomArrayV[buttonNr].GetComponent<Tile_script>().drained = true;
        Destroy(signal);
        yield return null;
    }

    /// <summary>
    /// Only the 'boss' winner is animated. The sword flight from Attack to Attack Boss runs first,
    /// and the shield flight from Deffense to Deffense Boss starts after it. Each lasts one second
    /// and moves 5 percent of the remaining distance per frame.
    /// </summary>
    public IEnumerator MagnetVisual(bool shield, bool sword, string winner)
    {
        if (winner == "boss")
        {
            if (sword)
            {
                GameObject where = GameObject.Find("Attack");
                GameObject whereTo = GameObject.Find("Attack Boss");

                GameObject signal = Instantiate(sword01Icon, GameObject.Find("Game UI").transform);
                signal.tag = "preview";
                signal.transform.position = where.transform.position;

                //Poletí k bossovi
                {
                    float t = 0.0f;
                    do
                    {
                        signal.transform.position = Vector2.Lerp(signal.transform.position, whereTo.transform.position, 0.05f);
                        t += Time.deltaTime;
                        yield return null;
                    } while (t < 1f);
                }
                Destroy(signal);
            }

            if (shield)
            {
                GameObject where = GameObject.Find("Deffense");
                GameObject whereTo = GameObject.Find("Deffense Boss");

                GameObject signal = Instantiate(shield01Icon, GameObject.Find("Game UI").transform);
                signal.tag = "preview";
                signal.transform.position = where.transform.position;

                //Poletí k bossovi
                {
                    float t = 0.0f;
                    do
                    {
                        signal.transform.position = Vector2.Lerp(signal.transform.position, whereTo.transform.position, 0.05f);
                        t += Time.deltaTime;
                        yield return null;
                    } while (t < 1f);
                }
                Destroy(signal);
            }
        }
        yield return null;
    }

    /// <summary>
    /// Wobbles the last 'item'-tagged child of the tile. The tile must have one, because its
    /// rotation is read before any null check. Later checks let the shake end quietly if the item
    /// is destroyed mid-animation.
    /// </summary>
    public IEnumerator ItemShake(int buttNr)
    {
        Transform buttonee = room.roomArrayV[buttNr].transform;
        GameObject itemForShake = null;

        for (int i = 0; i < buttonee.childCount; i++)
        {
            if (buttonee.GetChild(i).gameObject.tag == "item")
            {
                itemForShake = buttonee.GetChild(i).gameObject;
            }
        }

        Quaternion initialRot = itemForShake.transform.rotation;
        Quaternion originalRotation = Quaternion.identity;

        for (int i = 0; i < 5; i++)
        {
            itemForShake.transform.Rotate(0f, 0f, UnityEngine.Random.Range(-7f, 7f));
            {
                float t = 0.0f;
                do
                {
                    if (itemForShake)
                    {
                        itemForShake.transform.rotation = Quaternion.Lerp(itemForShake.transform.rotation, originalRotation, 0.1f);
                    }
                    t += Time.deltaTime;
                    yield return null;
                } while (t < 0.2f);
            }
        }
        if (itemForShake)
        {
            itemForShake.transform.rotation = initialRot;
        }
        yield return null;
    }

}
