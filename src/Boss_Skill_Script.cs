/*
 * Runs one boss skill at a time as a countdown shown by three icons. ActivateSkill picks one of
 * sixteen sign objects by ID, shows it and sets the wait. CheckSkill receives event names from the
 * game and lowers the wait when the event matches that ID's trigger. At zero it calls UseSkill,
 * which applies the effect through Game_Controller and resets the wait. DeactivateSkill hides the
 * sign and icons and restores a wait of 3, and Start must have found the Game Controller object
 * before CheckSkill or UseSkill run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss_Skill_Script : MonoBehaviour
{    
    public Game_Controller gControl;
    public GameObject skillEffect;

    public GameObject bossSkill001; //Poisoning - Bossův skill je, že po X kól je hráč otráven.
    public GameObject bossSkill002; //Theft - Bossův skill je odebrat hráči polovinu mincí, pokud má aspoň jednu.
    public GameObject bossSkill003; //Paralyze, Hero will be paralyzed and miss 1 move in 2 rounds.
    public GameObject bossSkill004; //Destruction - Hero loses 1 life
    public GameObject bossSkill005; //Vampirise - Boss steals 1 life
    public GameObject bossSkill006; //Minion - Boss will spawn a minion every 3rd round.
    public GameObject bossSkill007; //Sleep, when boss sleeps he will regain 1 life after wake up.
    public GameObject bossSkill008; //Berserk - Boss will gain +1 to attack after every card played.
    public GameObject bossSkill009; //Tough1 - Boss will gain +1 to life after every card played.
    public GameObject bossSkill010; //Tough2 - Boss will gain +1 to deffence after every card played.
    public GameObject bossSkill011; //TP Steal up to 1 TP
    public GameObject bossSkill012; //Steal 1 Deffence
    public GameObject bossSkill013; //Closes one path - the one, who has higher number of tiles in three ones towards boss.
    public GameObject bossSkill014; //Steal 1 Attack
    public GameObject bossSkill015; //Fires 2 lifes from player every 3rd move
    public GameObject bossSkill016; //Summons a helper to fight for boss every 3rd turn

    /// <summary>
    /// Wait indicators: at a wait of 3 or more all three show, at 2 the first two, at 1 only the
    /// first, and at 0 none.
    /// </summary>
    public GameObject waitingTimeIco1, waitingTimeIco2, waitingTimeIco3;
    
    /// <summary>
    /// The sign currently on display. It must be assigned before the first ActivateSkill, which
    /// reads its activeSelf and then replaces it with the sign for the new ID.
    /// </summary>
    public GameObject bossSkillSign;
    /// <summary>
    /// Chooses both the trigger in CheckSkill and the effect in UseSkill; an ID outside 1 to 16
    /// matches neither.
    /// </summary>
    public int bossID;
    public GameObject coinDown;
    
    /// <summary>
    /// Checked only when activating; a skill already running keeps counting down when this turns
    /// false.
    /// </summary>
    public bool canBossSkill = true;
    /// <summary>
    /// Events left before UseSkill fires. IDs 1 to 5 never set it in ActivateSkill, so they start
    /// from whatever value it holds, which is 3 initially and after DeactivateSkill.
    /// </summary>
    public int waitingTime = 3;

    void Start()
    {
        // Overwrites any inspector value with the component found on the object named Game
        // Controller; CheckSkill and UseSkill both read it.
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }

    public void ActivateSkill(int id)
    {
        // A second activation while a sign is visible is ignored, so the boss keeps its first ID
        // until DeactivateSkill hides the sign.
        if (!bossSkillSign.activeSelf && canBossSkill)
        {
            // An ID outside 1 to 16 matches no branch below. The previous sign object and wait are
            // kept and that sign is shown again, while bossID takes the unmatched value.
            bossID = id;

            //Set Boss Skill
            if (bossID == 1)
            {
                bossSkillSign = bossSkill001;
            }
            else if (bossID == 2)
            {
                bossSkillSign = bossSkill002;
            }
            else if (bossID == 3)
            {
                bossSkillSign = bossSkill003;
            }
            else if (bossID == 4)
            {
                bossSkillSign = bossSkill004;
            }
            else if (bossID == 5)
            {
                bossSkillSign = bossSkill005;
            }
            else if (bossID == 6)
            {
                // From ID 6 on, the wait is set explicitly: 1 means the effect fires on every
                // matching event, and 3 means on every third.
                bossSkillSign = bossSkill006;
                waitingTime = 1;
            }
            else if (bossID == 7)
            {
                bossSkillSign = bossSkill007;
                waitingTime = 1;
            }
            else if (bossID == 8)
            {
                bossSkillSign = bossSkill008;
                waitingTime = 1;
            }
            else if (bossID == 9)
            {
                bossSkillSign = bossSkill009;
                waitingTime = 1;
            }
            else if (bossID == 10)
            {
                bossSkillSign = bossSkill010;
                waitingTime = 1;
            }
            else if (bossID == 11)
            {
                bossSkillSign = bossSkill011;
                waitingTime = 1;
            }
            else if (bossID == 12)
            {
                bossSkillSign = bossSkill012;
                waitingTime = 1;
            }
            else if (bossID == 13)
            {
                bossSkillSign = bossSkill013;
                waitingTime = 1;
            }
            else if (bossID == 14)
            {
                bossSkillSign = bossSkill014;
                waitingTime = 1;
            }
            else if (bossID == 15)
            {
                bossSkillSign = bossSkill015;
                waitingTime = 3;
            }
            else if (bossID == 16)
            {
                bossSkillSign = bossSkill016;
                waitingTime = 3;
            }

            bossSkillSign.SetActive(true);

            // Uses >= 3 so a larger wait still shows all three icons; a negative value matches no
            // branch and leaves the icons as they were.
            if (waitingTime >= 3)
            {
                waitingTimeIco1.SetActive(true);
                waitingTimeIco2.SetActive(true);
                waitingTimeIco3.SetActive(true);
            }
            else if (waitingTime == 2)
            {
                waitingTimeIco1.SetActive(true);
                waitingTimeIco2.SetActive(true);
                waitingTimeIco3.SetActive(false);
            }
            else if (waitingTime == 1)
            {
                waitingTimeIco1.SetActive(true);
                waitingTimeIco2.SetActive(false);
                waitingTimeIco3.SetActive(false);
            }
            else if (waitingTime == 0)
            {
                waitingTimeIco1.SetActive(false);
                waitingTimeIco2.SetActive(false);
                waitingTimeIco3.SetActive(false);
            }
        }
        else
        {
        }
    }

    public void DeactivateSkill()
    {
        // Only acts while the sign is visible. The reset to 3 gives IDs 1 to 5 their full wait on
        // the next activation.
        if (bossSkillSign.activeSelf)
        {
            bossSkillSign.SetActive(false);
            waitingTimeIco1.SetActive(false);
            waitingTimeIco2.SetActive(false);
            waitingTimeIco3.SetActive(false);
            waitingTime = 3;
        }
        else
        {
        }
    }

    /// <summary>
    /// Called with the name of a game event, and only the trigger for the current bossID counts.
    /// For example, IDs 2 and 14 react to "bossattack" and IDs 4 and 16 to "heroshield". IDs 11,
    /// 12, 13 and 15 react to any of "tiletap", "attacktap" or "cardplayed".
    /// </summary>
    public void CheckSkill(string evnt)
    {
        //with what event boss skill lowers
        bool eventHappened = false;

        if(bossID == 1)
        {
            if (evnt == "life")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 2)
        {
            if (evnt == "bossattack")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 3)
        {
            if (evnt == "heroattack")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 4)
        {
            if (evnt == "heroshield")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 5)
        {
            if (evnt == "bosslife-")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 6)
        {
            if (evnt == "herolife+")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 7)
        {
            if (evnt == "bosssleep")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 8)
        {
            // IDs 8, 9 and 10, like 11, 12 and 15 below, let the wait drop only while the monster
            // is neither hidden nor asleep; ID 13 has no such check.
            if (evnt == "cardplayed" && !gControl.monsterHidden && !gControl.monsterSleep)
            {
                eventHappened = true;
            }
        }
        else if (bossID == 9)
        {
            if (evnt == "cardplayed" && !gControl.monsterHidden && !gControl.monsterSleep)
            {
                eventHappened = true;
            }
        }
        else if (bossID == 10)
        {
            if (evnt == "cardplayed" && !gControl.monsterHidden && !gControl.monsterSleep)
            {
                eventHappened = true;
            }
        }
        else if (bossID == 11)
        {
            if (evnt == "tiletap" || evnt == "attacktap" || evnt == "cardplayed")
            {
                if (!gControl.monsterHidden && !gControl.monsterSleep)
                {
                    eventHappened = true;
                }
            }
        }
        else if (bossID == 12)
        {
            if (evnt == "tiletap" || evnt == "attacktap" || evnt == "cardplayed")
            {
                if (!gControl.monsterHidden && !gControl.monsterSleep)
                {
                    eventHappened = true;
                }
            }
        }
        else if (bossID == 13)
        {
            if (evnt == "tiletap" || evnt == "attacktap" || evnt == "cardplayed")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 14)
        {
            if (evnt == "bossattack")
            {
                eventHappened = true;
            }
        }
        else if (bossID == 15)
        {
            if (evnt == "tiletap" || evnt == "attacktap" || evnt == "cardplayed")
            {
                if (!gControl.monsterHidden && !gControl.monsterSleep)
                {
                    eventHappened = true;
                }
            }
        }
        else if (bossID == 16)
        {
            if (evnt == "heroshield")
            {
                eventHappened = true;
            }
        }


        //Count down when event appeared
        if (bossSkillSign.activeSelf && eventHappened == true)
        {
            // Counts down only while the sign is visible, so events after DeactivateSkill are
            // ignored. The clamp below keeps the count from going under 0 when it was already 0.
            waitingTime--;

            if (waitingTime < 0)
            {
                waitingTime = 0;
            }


            // The 3 branch is reached only from a wait of 4; the usual steps are 3 to 2, 2 to 1
            // and 1 to 0.
            if (waitingTime == 3)
            {
                waitingTimeIco1.SetActive(true);
                waitingTimeIco2.SetActive(true);
                waitingTimeIco3.SetActive(true);
            }
            else if (waitingTime == 2)
            {
                waitingTimeIco1.SetActive(true);
                waitingTimeIco2.SetActive(true);
                waitingTimeIco3.SetActive(false);
            }
            else if (waitingTime == 1)
            {
                waitingTimeIco1.SetActive(true);
                waitingTimeIco2.SetActive(false);
                waitingTimeIco3.SetActive(false);
            }
            else if (waitingTime == 0)
            {
                // At 0 all icons go dark, and the zero test that follows runs outside this block
                // on every call. UseSkill then resets the wait, so for ID 15 three matching taps
                // go 3, 2, 1, 0 and the third fires the effect. ID 8, with a wait of 1, fires on
                // each qualifying card.
                waitingTimeIco1.SetActive(false);
                waitingTimeIco2.SetActive(false);
                waitingTimeIco3.SetActive(false);
            }

        }



        //When skill is comming
        if (waitingTime == 0)
        {
            //Activate Boss Skill
            UseSkill();
        }
        else
        {
        }
    }

    /// <summary>
    /// Applies the effect for bossID through Game_Controller and resets waitingTime to that skill's
    /// period: 3 for IDs 1 to 5, 15 and 16, otherwise 1. It then refreshes the icons, and it does
    /// not test whether the sign is showing.
    /// </summary>
    public void UseSkill()
    {
        //Skill: Bossův skill je, že po X kól je hráč otráven.
        if (bossID == 1)
        {
            // Poison and paralysis add to any turns already pending rather than replacing them,
            // and the counter text shows the new total.
            gControl.pPoisoned += 3;
            gControl.poisonCounter.SetActive(true);
            gControl.poisonCounterText.text = "" + gControl.pPoisoned;
            waitingTime = 3;
        }
        //Skill: Bossův skill je odebrat hráči polovinu mincí, pokud má aspoň jednu.
        else if (bossID == 2)
        {
            // Integer halving rounds the kept half down, so the boss takes the larger half. For
            // example, 7 coins leave 3 and take 4, and 1 coin leaves 0 and takes 1. With 0 coins
            // nothing is taken, but "-0" is still shown.
            int playerCoin = PlayerPrefs.GetInt("coins");
            playerCoin /= 2;
            // Read again before SetInt below, so this still sees the original amount.
            int tookCoins = PlayerPrefs.GetInt("coins") - playerCoin;
            PlayerPrefs.SetInt("coins", playerCoin);
            gControl.UpdateCoins();
            BattlefieldInfoManager.Instance.CreateSmallText("-" + tookCoins, GameObject.Find("CoinIco").transform.position);
            // The coin count is already stored; the coroutine only plays the falling coin effect.
            StartCoroutine(CoinsTheft(tookCoins));
            waitingTime = 3;
        }
        //Skill: Hero is paralyzed for 2 rounds.
        else if (bossID == 3)
        {
            gControl.pParalyzed += 2;
            gControl.paralyzedCounter.SetActive(true);
            gControl.paralyzedCounterText.text = "" + gControl.pParalyzed;
            waitingTime = 3;
        }
        //Skill: Hero loses 1 life
        else if (bossID == 4)
        {
            gControl.ChangePlayerLife(-1, "sukubaskill");
            waitingTime = 3;
        }
        //Skill: Boss steals 1 life
        else if (bossID == 5)
        {
            int vampAmount = 1;
            int vampStealAmount = 0;

            // The boss drains nothing if either side is already at 0 life or below.
            if (gControl.playerLifeAmount > 0 && gControl.bossLifeAmount > 0)
            {
                int playerLife = gControl.playerLifeAmount;
                // Takes the smaller of 1 and the hero's life, so the boss never gains more than
                // the hero had.
                if (playerLife <= vampAmount)
                {
                    vampStealAmount = playerLife;
                }
                else
                {
                    vampStealAmount = vampAmount;
                }
                gControl.ChangePlayerLife(-vampStealAmount, "VAMPIRISE");
                gControl.ChangeBossLife(vampStealAmount, "vampirisehero");

                // With a mercenary present, it is drained the same way in the same call, so the
                // boss can gain 2 in total.
                if (gControl.mercenary)
                {
                    playerLife = gControl.merLifeAmount;
                    if (playerLife <= vampAmount)
                    {
                        vampStealAmount = playerLife;
                    }
                    else
                    {
                        vampStealAmount = vampAmount;
                    }
                    gControl.ChangeMercenaryLife(-vampStealAmount, "VAMPIRISE");
                    gControl.ChangeBossLife(vampStealAmount, "vampirisemercenary");
                }


            }
            waitingTime = 3;
        }
        //Skill: Boss will spawn a minion every 3rd round.
        else if (bossID == 6)
        {
            // Effect objects are parented under the objects named Boss Skill and Minion, so both
            // must exist in the scene for Find to return them.
            Instantiate(skillEffect, GameObject.Find("Boss Skill").transform);
            Instantiate(skillEffect, GameObject.Find("Minion").transform);
            gControl.MinionControl("hire");
            waitingTime = 1;
        }
        //Skill: when boss sleeps he will regain 1 life after wake up.
        else if (bossID == 7)
        {
            // The maximum is raised to life + 1 whenever that exceeds it, before healing, so the
            // +1 heal is never above the maximum. At 5 of 5, for example, the maximum becomes 6
            // first.
            int bossLifeAmountMax = gControl.bossLifeAmount; bossLifeAmountMax++;
            if (bossLifeAmountMax > gControl.bossLifeAmountMax)
            {
                gControl.bossLifeAmountMax = bossLifeAmountMax;
            }

            gControl.ChangeBossLife(1, "sleepheal");
            Instantiate(skillEffect, GameObject.Find("Boss Skill").transform);
            Instantiate(skillEffect, GameObject.Find("BossLife").transform);
            waitingTime = 1;
        }
        //Berserk - when you play a card, boss gains +1 to attack.
        else if (bossID == 8)
        {
            gControl.UpdateBossAttack(1);
            Instantiate(skillEffect, GameObject.Find("Attack Boss").transform);
            waitingTime = 1;
        }
        //Tought1 - when you play a card, boss gains +1 to life.
        else if (bossID == 9)
        {
            // Same maximum adjustment as ID 7, without the Boss Skill effect.
            int bossLifeAmountMax = gControl.bossLifeAmount; bossLifeAmountMax++;
            if (bossLifeAmountMax > gControl.bossLifeAmountMax)
            {
                gControl.bossLifeAmountMax = bossLifeAmountMax;
            }

            gControl.ChangeBossLife(1, "bossskill");
            Instantiate(skillEffect, GameObject.Find("BossLife").transform);
            waitingTime = 1;
        }
        //Tought2 - when you play a card, boss gains +1 to defense.
        else if (bossID == 10)
        {
            gControl.UpdateBossDeffense(1);
            Instantiate(skillEffect, GameObject.Find("Deffense Boss").transform);            
            waitingTime = 1;
        }
        //TP Steal - Bossův skill je odebrat hráči až 1 TP. TP se odebírají náhodně.
        else if (bossID == 11)
        {
            //Fisher-Yatees shuffle with number ID.
            string[] stringArray = new string[] { "red", "green", "blue", "yellow" };

            //Randomize variable
            for (int i = stringArray.Length - 1; i > 0; i--)
            {
                // Random.Range with integers excludes the upper bound, so r runs over 0 to i
                // inclusive, giving each order of the four colours an equal chance.
                var r = UnityEngine.Random.Range(0, i + 1);
                var tmp = stringArray[i];
                stringArray[i] = stringArray[r];
                stringArray[r] = tmp;
            }

            // Stays "nothing" when all four powers are 0; the else below then only prints a
            // message.
            string tpToStole = "nothing";
            //Look into every T Power and make sure every T Power is cheked.
            for (int i = 0; i < stringArray.Length; i++)
            {
                // The first colour in the shuffled order that the player holds is taken, which
                // picks uniformly among the held colours. With only green and blue above 0, each
                // is taken half the time.
                if (stringArray[i] == "red")
                {
                    if (gControl.tPowerRed > 0)
                    {
                        tpToStole = stringArray[i];
                        break;
                    }
                }
                else if (stringArray[i] == "green")
                {
                    if (gControl.tPowerGreen > 0)
                    {
                        tpToStole = stringArray[i];
                        break;
                    }
                }
                else if (stringArray[i] == "blue")
                {
                    if (gControl.tPowerBlue > 0)
                    {
                        tpToStole = stringArray[i];
                        break;
                    }
                }
                else if (stringArray[i] == "yellow")
                {
                    if (gControl.tPowerYellow > 0)
                    {
                        tpToStole = stringArray[i];
                        break;
                    }
                }

            }

            if (tpToStole == "red")
            {
                gControl.ChangeTPower("TP Red", -1);
                // Bleeding effects appear at the stolen colour's icon and at Boss Skill.
                Instantiate(gControl.bleeding, GameObject.Find("RedTPIco").transform);
                Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);
            }
            else if (tpToStole == "green")
            {
                gControl.ChangeTPower("TP Green", -1);
                Instantiate(gControl.bleeding, GameObject.Find("GreenTPIco").transform);
                Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);
            }
            else if (tpToStole == "blue")
            {
                gControl.ChangeTPower("TP Blue", -1);
                Instantiate(gControl.bleeding, GameObject.Find("BlueTPIco").transform);
                Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);
            }
            else if (tpToStole == "yellow")
            {
                gControl.ChangeTPower("TP Yellow", -1);
                Instantiate(gControl.bleeding, GameObject.Find("YellowTPIco").transform);
                Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);
            }
            else
            {
                print("Bossuv Skill nemohl nic odecist, hrac nema TP.");
            }

            waitingTime = 1;
        }
        //Steal 1 Deffence
        else if (bossID == 12)
        {
            // IDs 12 and 14 both run on a period of 1, so each qualifying event takes one point of
            // defence or attack.
            gControl.UpdatePlayerDeffense(-1);
            Instantiate(gControl.bleeding, GameObject.Find("Player Deff Ico").transform);
            Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);
            waitingTime = 1;
        }
        //Destroy one path
        else if (bossID == 13)
        {

            // Which path closes is decided inside tilesManager.OneRoomTPminus.
            gControl.tilesManager.OneRoomTPminus();
            waitingTime = 1;
        }
        //Steal 1 attack
        else if (bossID == 14)
        {
            gControl.UpdatePlayerAttack(-1);
            Instantiate(gControl.bleeding, GameObject.Find("Player Attack Ico").transform);
            Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);
            waitingTime = 1;
        }
        //Fires 2 lifes from player every 3rd move
        else if (bossID == 15)
        {
            // Fires on every third qualifying event, taking 2 life per shot.
            SoundsFX.Instance.Play("fireball01");
            gControl.ChangePlayerLife(-2, "dragonfire");
            waitingTime = 3;
        }
        //Summons helper every 3rd turn
        else if (bossID == 16)
        {
            SoundsFX.Instance.Play("monsterlaugh01");
            Instantiate(skillEffect, GameObject.Find("Boss Skill").transform);
            Instantiate(skillEffect, GameObject.Find("Minion").transform);
            // Effects are spawned under Minion before DestroyMinion, and then a new minion is
            // hired, so the existing minion is replaced.
            GameObject.Find("Minion").GetComponent<Minion_Script>().DestroyMinion();
            gControl.MinionControl("hire");
            waitingTime = 3;
        }

        // Every branch above resets the wait to 1 or 3, so for IDs 1 to 16 only the first or third
        // of these cases is reached.
        if (waitingTime >= 3)
        {
            waitingTimeIco1.SetActive(true);
            waitingTimeIco2.SetActive(true);
            waitingTimeIco3.SetActive(true);
        }
        else if (waitingTime == 2)
        {
            waitingTimeIco1.SetActive(true);
            waitingTimeIco2.SetActive(true);
            waitingTimeIco3.SetActive(false);
        }
        else if (waitingTime == 1)
        {
            waitingTimeIco1.SetActive(true);
            waitingTimeIco2.SetActive(false);
            waitingTimeIco3.SetActive(false);
        }
        else if (waitingTime == 0)
        {
            waitingTimeIco1.SetActive(false);
            waitingTimeIco2.SetActive(false);
            waitingTimeIco3.SetActive(false);
        }

    }

    /// <summary>
    /// Purely visual: spawns one falling coin and a sound per coin taken, capped at 5, so 12 taken
    /// shows 5. A random pause of up to 0.2 seconds separates the coins.
    /// </summary>
    public IEnumerator CoinsTheft(int howMuch)
    {
        if (howMuch > 5) { howMuch = 5; }
        for (int i = 1; i <= howMuch; i++)
        {
            Instantiate(coinDown, GameObject.Find("CoinIco").transform);
            SoundsFX.Instance.Play("coin01");
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.2f));
        }
        yield return null;
    }
 }
