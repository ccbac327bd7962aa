/*
 * Runs one dungeon game: stats of hero, boss, minion and mercenary, rooms, turns, damage, rewards
 * and game over, with the on-screen counters kept in step. Start finds the other managers and UI
 * by name, builds the hero from the saved hero type and then starts the Cards Manager. Each room
 * begins in NewRoom, which resets per-room state and sets a boss; RoomMap waits until the map
 * unpauses before showing cards. A turn begins in ButtonPressed or AttackPressed, which block
 * input, and ends in EnemiesTurn and EndOfTurn, which unblocks it. Coins, gems, records and
 * trophies live in PlayerPrefs.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class Game_Controller : MonoBehaviour {

	//Numbers of the game: rooms where floors 2..6 and the final room start (Dungeon_Room lays its rooms out by them too);
	//gems for a kill; one boss in sleepChance sleeps at the start for sleepAttempts turns. Hero, boss and mercenary: Start, SetBoss, MercenaryControl.
	public int[] floorStarts = { 8, 19, 29, 38, 45, 49 };
	const int bossGems = 10, minionGems = 2, sleepChance = 3, sleepAttempts = 3;

	public Cards_Manager cardManager;
	public Items_Manager itemsManager;
	public Boss_Skill_Script bossSkill;
	public Tilepowers_manager tilesManager;
	public Dungeon_Room room;
	public SystemTools systemTools;

	public string heroType;
	/// <summary>
	/// TurnStart sets turnBy to "tile" or "button"; PoisonCheck reads it to choose whether the
	/// heroes or the enemies strike first.
	/// </summary>
	public string usedTunnels = "00000";
	public string turnBy = "tile";
	/// <summary>
	/// attackBStatus remembers whether the flag was last lowered ("active") or raised ("hidden"),
	/// so RefreshAttackButton plays each flag clip only on a change.
	/// </summary>
	public string attackBStatus = "hidden";

	/// <summary>
	/// roomsCounter sets the floor both in SetBoss and in Dungeon_Room.CreateRoom, while gameRooms
	/// counts rooms entered for the record.
	/// </summary>
	public int roomsCounter;
	public int playerLifeAmount, playerLifeAmountMax, pAValue, pDValue, pPoisoned, pParalyzed;
	public int bossID, bossLifeAmount, bossLifeAmountMax, bAValue, bDValue, bossPoisoned, bossParalyzed;
	public int minionLifeAmount, minionLifeMax, minionAValue, minionAValueMax, minionDValue, minionDValueMax;
	public int minionPoisoned, minionParalyzed, minionSleepTime;
	public int merAValue, merDValue, merLifeAmount;
	public int tPowerRed, tPowerGreen, tPowerBlue, tPowerYellow;
	public int nrOfAtempts, reflectLevel, hSpreeLevel, bombCounter;
	public int gameCoins, gameKills, gameRooms, gameTeeth, gameLoot, gameTiles, gameDamage, gameLives;
	/// <summary>
	/// Earliest Time.time at which Escape is read again.
	/// </summary>
	public float timeToEscape;

	public bool minion, mercenary, monsterHidden, monsterDead, monsterSleep, monsterAhead;
	public bool doorsDiscovered, key, pause, canUnpause, canDropCard, buildShrine;

	public GameObject blockingCanvas, bleeding, magicEffect, detonation, poisoning, shieldBlock, dDoorOpened, dDoorClosed;
	public GameObject playerIco, monsterIco, minionPrfb, attackButton, attackButtonAnimation, attemptCircle;
	public GameObject healingSpree, shrineFull, reflectEffBoss, reflectEffMinion;
	public GameObject poisonCounter, paralyzedCounter, bossPoisonCounter, bossParalyzedCounter;
	public GameObject minionPoisonCounter, minionParalyzedCounter, minionSleepCounter;
	public GameObject playerLife, pAttack, pDeff, bossLife, bAttack, bDeff, rooms;
	public GameObject minionLife, minionAttack, minionDeff, mercenaryGuy, merLife, merAttack, merDeff;
	public GameObject statistics, trophyWindow;
	public GameObject[] heroPrefabs, bossPrefabs;
	public Text poisonCounterText, paralyzedCounterText, bossPoisonCounterText, bossParalyzedCounterText;
	public Text minionPoisonCounterText, minionParalyzedCounterText, minionSleepCounterText;
	public Text gemsText, coinsText, redTPtext, greenTPtext, blueTPtext, yellowTPtext;

	SFX_Manager sfxManager;
	Minion_Script minionScript;
	HeroAnimScript hero;
	GameObject heroGO, boss, bossGO;
	/// <summary>
	/// Where the boss anchor stood at Start; SetBoss moves it back there for each room.
	/// </summary>
	Vector3 bossHome;
	/// <summary>
	/// Rises with the mercenary's life, so the bar never shows more than full.
	/// </summary>
	int merLifeMax;
	/// <summary>
	/// Taken at TurnStart, so an enemy woken, revealed or hired later in the turn does not strike
	/// until the next one.
	/// </summary>
	bool bossFights, minionFights, heroStuck, gameOver;

	void Start () {
		cardManager = GameObject.Find ("Cards Manager").GetComponent<Cards_Manager> ();
		itemsManager = GameObject.Find ("Items Manager").GetComponent<Items_Manager> ();
		bossSkill = GameObject.Find ("Boss Skill").GetComponent<Boss_Skill_Script> ();
		tilesManager = GetComponent<Tilepowers_manager> ();
		room = GameObject.Find ("Room").GetComponent<Dungeon_Room> ();
		systemTools = FindObjectOfType<SystemTools> ();
		sfxManager = GameObject.Find ("SFX Manager").GetComponent<SFX_Manager> ();
		minionScript = GameObject.Find ("Minion").GetComponent<Minion_Script> ();
		rooms = GameObject.Find ("Rooms");
		boss = GameObject.Find ("Boss");
		bossHome = boss.transform.position;
		playerIco = GameObject.Find ("Player Ico");
		monsterIco = GameObject.Find ("Boss Ico");
		playerLife = GameObject.Find ("Life");
		pAttack = GameObject.Find ("Attack");
		pDeff = GameObject.Find ("Deffense");
		bossLife = GameObject.Find ("BossLife");
		bAttack = GameObject.Find ("Attack Boss");
		bDeff = GameObject.Find ("Deffense Boss");
		coinsText = GameObject.Find ("Coins Text").GetComponent<Text> ();
		gemsText = GameObject.Find ("Gems Text").GetComponent<Text> ();
		redTPtext = GameObject.Find ("RedTP Text").GetComponent<Text> ();
		greenTPtext = GameObject.Find ("GreenTP Text").GetComponent<Text> ();
		blueTPtext = GameObject.Find ("BlueTP Text").GetComponent<Text> ();
		yellowTPtext = GameObject.Find ("YellowTP Text").GetComponent<Text> ();

		// The saved type picks both the prefab index h (barbar 0, thief 1, sorcerer 2, paladin 3)
		// and the hero's life, attack and defence.
		heroType = PlayerPrefs.GetString ("hero");
		int h = -1;
		if (heroType == "barbar") {
			h = 0;
			playerLifeAmountMax = 10; pAValue = 3; pDValue = 1;
		} else if (heroType == "thief") {
			h = 1;
			playerLifeAmountMax = 8; pAValue = 2; pDValue = 1;
		} else if (heroType == "sorcerer") {
			h = 2;
			playerLifeAmountMax = 8; pAValue = 2; pDValue = 2;
		} else if (heroType == "paladin") {
			h = 3;
			playerLifeAmountMax = 10; pAValue = 2; pDValue = 2;
		}
		playerLifeAmount = playerLifeAmountMax;
		heroGO = Instantiate (heroPrefabs [h], GameObject.Find ("Player Guy").transform);
		hero = heroGO.GetComponent<HeroAnimScript> ();

		// Zero amounts only write the current values onto the texts; Stat shows no floating number
		// when the amount is 0.
		UpdateCoins ();
		UpdateGems ();
		ChangeTPower ("TP Red", 0);
		ChangeTPower ("TP Green", 0);
		ChangeTPower ("TP Blue", 0);
		ChangeTPower ("TP Yellow", 0);
		UpdatePlayerLife ();
		UpdatePlayerAttack (0);
		UpdatePlayerDeffense (0);
		// The Cards Manager is started last, once stats and counters are in place.
		cardManager.CManagerStart ();
	}

	void Update () {
		// After Escape pauses the map, further presses are ignored for one second.
		if (Input.GetKeyDown (KeyCode.Escape) && Time.time > timeToEscape) {
			if (!pause) {
				pause = true;
				canUnpause = false;
				timeToEscape = Time.time + 1f;
				rooms.GetComponent<Rooms> ().PauseMap ();
			} else if (canUnpause) {
				// A second Escape unpauses only while canUnpause is true; this class itself only
				// ever sets it false.
				GameObject.Find ("Buttons Manager").GetComponent<Buttons_Manager> ().PauseMapOff (rooms.GetComponent<Rooms> ().mapPause);
			}
		}
	}

	#region Rooms
	public void NewRoom () {
		// RoomMap below waits for pause to fall before the room goes on.
		pause = true;
		canUnpause = false;
		monsterHidden = true;
		monsterDead = false;
		monsterAhead = false;
		key = false;
		doorsDiscovered = false;
		canDropCard = true;
		bossPoisoned = 0;
		bossParalyzed = 0;
		ShowCounter (bossPoisonCounter, bossPoisonCounterText, 0);
		ShowCounter (bossParalyzedCounter, bossParalyzedCounterText, 0);
		reflectLevel = 0;
		reflectEffBoss.SetActive (false);
		reflectEffMinion.SetActive (false);
		healingSpree.SetActive (false);
		shrineFull.SetActive (false);
		// The old minion is cleared before SetBoss, and SetBoss comes before RefreshAttackButton,
		// which then hides the button because the new boss is still hidden.
		minionScript.DestroyMinion ();
		minion = false;
		ResetMinionCounters ();
		SetBoss ();
		RefreshAttackButton ();
		cardManager.HideCards ();
		StartCoroutine (RoomMap ());
	}

	//The room is laid out when the map is closed (Buttons_Manager.TurnOffMap); a tunnel taken on the map changes the room.
	IEnumerator RoomMap () {
		// The room number is kept so a change made while the map was open can be noticed.
		int mapRoom = roomsCounter;
		yield return StartCoroutine (rooms.GetComponent<Rooms> ().WaitBeforeLights ());
		while (pause) {
			yield return null;
		}
		if (roomsCounter != mapRoom) {
			// SetBoss runs again so the boss fits the floor of the room reached through the
			// tunnel.
			SetBoss ();
		}
		cardManager.ShowCards ();
		cardManager.ShuffleDeck ();
		if (buildShrine) {
			buildShrine = false;
			shrineFull.SetActive (true);
			Instantiate (magicEffect, playerLife.transform);
			// The shrine heals to full: at 3 of 10 life it adds 7.
			ChangePlayerLife (playerLifeAmountMax - playerLifeAmount, "hospital");
		}
	}

	//Floor 0..6 by room; the boss is one of four by floor, stronger on deeper floors.
	void SetBoss () {
		// Example: roomsCounter 20 passes 8 and 19 and stops at 29, so floor is 2; rooms 0 to 7
		// are floor 0, and 49 on are floor 6.
		int floor = 0;
		while (floor < floorStarts.Length && roomsCounter >= floorStarts [floor]) {
			floor++;
		}
		// Random.Range(1, 5) gives 1 to 4, so floor 2 yields boss 5 to 8 with life 8, attack 3 and
		// defence 1.
		bossID = Random.Range (1, 5) + 2 * floor;
		if (bossID > 16) {
			bossID = 16;
		}
		bossLifeAmountMax = bossLifeAmount = 4 + 2 * floor;
		bAValue = 2 + floor / 2;
		bDValue = 1 + floor / 3;
		// One boss in three starts asleep, with three turns of sleep shown on the attempt circle.
		monsterSleep = Random.Range (0, sleepChance) == 0;
		nrOfAtempts = 0;
		if (monsterSleep) {
			nrOfAtempts = sleepAttempts;
		}
		UpdateAttempts ();
		// The previous boss is destroyed before the new one is made under the boss anchor from
		// prefab bossID - 1.
		if (bossGO) {
			Destroy (bossGO);
		}
		boss.transform.position = bossHome;
		bossGO = Instantiate (bossPrefabs [bossID - 1], boss.transform);
		string clip = "Idle1";
		if (monsterSleep) {
			clip = "Sleep";
		}
		bossGO.GetComponent<SkeletonAnimation> ().state.SetAnimation (0, clip, true);
		ShowLife (bossLife, bossLifeAmount, bossLifeAmountMax);
		UpdateBossAttack (0);
		UpdateBossDeffense (0);
		// The skill is switched off and armed again for the new bossID.
		bossSkill.DeactivateSkill ();
		bossSkill.canBossSkill = true;
		bossSkill.ActivateSkill (bossID);
	}

	public void EnterDoor () {
		roomsCounter++;
		gameRooms++;
		NewRoom ();
	}

	public void KeyTaken () {
		key = true;
		SoundsFX.Instance.Play ("collect01");
		OpenDoor ();
	}

	void OpenDoor () {
		GameObject door = GameObject.FindGameObjectWithTag ("roomdoor");
		// The door opens only with the key taken and the boss at 0 life; both KeyTaken and
		// BossIsDead call this, so either order works, and StartsWith also matches copies Unity
		// names "Door Closed(Clone)".
		if (key && bossLifeAmount <= 0 && door != null && door.name.StartsWith ("Door Closed")) {
			Instantiate (dDoorOpened, door.transform.parent);
			Destroy (door);
			SoundsFX.Instance.Play ("dooropen01");
		}
	}
	#endregion

	#region Turns
	//A tile press: items, bombs, poison, then the blows of the enemies that were ahead and awake.
	public void ButtonPressed (int tile) {
		// Counts tile presses for the tiles record.
		gameTiles++;
		TurnStart ("tile");
		// The boss skill hears the tap before the tile's item is handled.
		SkillEvent ("tiletap");
		itemsManager.CheckItems (tile);
	}

	//The attack button: poison, then the heroes strike and the enemies strike back.
	public void AttackPressed () {
		TurnStart ("button");
		SkillEvent ("attacktap");
		attackButton.SetActive (false);
		// turnBy is now "button", so without poison PoisonCheck goes on to HeroesAttackingFirst.
		PoisonCheck (-1);
	}

	void TurnStart (string by) {
		// Input stays blocked until EndOfTurn, or for good once the hero dies.
		blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		turnBy = by;
		bossFights = monsterAhead;
		minionFights = minion;
		// A paralysed hero loses this turn's strike and one turn of paralysis.
		heroStuck = pParalyzed > 0;
		if (heroStuck) {
			pParalyzed--;
			ShowCounter (paralyzedCounter, paralyzedCounterText, pParalyzed);
		}
		// Example: a boss asleep with 3 attempts counts 2, then 1, and wakes on the third turn; it
		// still sits out that turn because bossFights was taken above.
		if (monsterSleep && !monsterDead) {
			nrOfAtempts--;
			if (nrOfAtempts <= 0) {
				WakeBoss ();
			}
			UpdateAttempts ();
		}
	}

	void WakeBoss () {
		monsterSleep = false;
		nrOfAtempts = 0;
		UpdateAttempts ();
		// A boss that wakes while hidden is not set ahead, so it cannot strike until revealed.
		if (!monsterHidden) {
			monsterAhead = true;
			bossGO.GetComponent<BossAnimScript> ().CharacterIdle ();
		}
		SkillEvent ("bosssleep");
	}

	//Bombs on other tiles tick; those at zero explode on everyone. The turn goes on through the hero's bomb clip or PoisonCheck.
	public void BombCheck (int tile) {
		// Counts the bombs that explode during this call.
		bombCounter = 0;
		for (int i = 0; i < room.roomArrayV.Length; i++) {
			BombItem bomb = room.roomArrayV [i].GetComponentInChildren<BombItem> ();
			// The bomb on the pressed tile does not tick; every other live bomb loses one, and one
			// going from 1 to 0 explodes.
			if (i != tile && bomb != null && bomb.countdown > 0) {
				bomb.countdown--;
				bomb.GetComponentInChildren<Text> ().text = "" + bomb.countdown;
				SoundsFX.Instance.Play ("clocktic01");
				if (bomb.countdown == 0) {
					bombCounter++;
					Instantiate (detonation, room.roomArrayV [i].transform);
					bomb.DestroyBomb ();
				}
			}
		}
		// No explosion: the turn goes straight on to poison.
		if (bombCounter == 0) {
			PoisonCheck (tile);
			return;
		}
		SoundsFX.Instance.Play ("explosion01");
		GetComponent<CameraShake> ().Shake (0.02f, 0.2f, 2f);
		if (monsterSleep && !monsterDead) {
			WakeBoss ();
		}
		if (!monsterHidden && !monsterDead) {
			bossGO.GetComponent<BossAnimScript> ().BombExploded ();
		}
		if (minion) {
			minionPrfb.GetComponent<MinionAnimScript> ().BombExploded ();
		}
		if (mercenary) {
			mercenaryGuy.GetComponentInChildren<SidekickAnimScript> ().BombExploded ();
		}
		// One bomb costs the hero nothing here; two cost 1 life and three cost 2.
		if (bombCounter > 1) {
			ChangePlayerLife (1 - bombCounter, "bomb");
		}
		hero.BombExploded (tile);
	}

	public void PoisonCheck (int tile) {
		// Poison needs a living hero; the poisoned clip is started instead of either attack path.
		if (pPoisoned > 0 && playerLifeAmount > 0) {
			Instantiate (poisoning, playerIco.transform);
			hero.CharacterPoisoned ();
		} else if (turnBy == "button") {
			HeroesAttackingFirst ();
		} else {
			EnemiesAttackingFirst ();
		}
	}

	public void HeroesAttackingFirst () {
		if (gameOver) return;
		// Nobody strikes when the hero is paralysed or there is neither a minion nor a visible,
		// living boss; the enemies then act at once.
		if (heroStuck || (!minion && (monsterHidden || monsterDead))) {
			StartCoroutine (EnemiesTurn ());
		} else if (mercenary) {
			mercenaryGuy.GetComponentInChildren<SidekickAnimScript> ().AttackFirst (monsterSleep);
		} else {
			hero.AttackFirst (monsterSleep);
		}
	}

	public void EnemiesAttackingFirst () {
		if (gameOver) return;
		StartCoroutine (EnemiesTurn ());
	}

	public void PlayerAttack () {
		SoundsFX.Instance.Play ("sword01");
		SkillEvent ("heroattack");
		// A hero strike always leads into the enemies' turn; MercenaryAttack below does not start
		// one.
		Strike (pAValue, "heroattack");
		StartCoroutine (EnemiesTurn ());
	}

	public void MercenaryAttack () {
		SoundsFX.Instance.Play ("sword01");
		Strike (merAValue, "mercenary");
	}

	//Defence takes the blow first and is spent by what it holds; the rest goes to life.
	void Strike (int power, string reason) {
		// The minion takes the strike when present, otherwise a visible, living boss; power 3 on
		// defence 1 leaves defence 0 and costs 2 life, power 1 on defence 3 leaves defence 2 and
		// costs none.
		if (minion) {
			int held = minionDValue;
			if (held > power) {
				held = power;
			}
			UpdateMinionDeffense (-held);
			ChangeMinionLife (held - power, reason);
		} else if (!monsterHidden && !monsterDead) {
			int held = bDValue;
			if (held > power) {
				held = power;
			}
			UpdateBossDeffense (-held);
			ChangeBossLife (held - power, reason);
		}
	}

	//The mercenary stands in front of the hero and takes the blows while he lives.
	void HitHeroes (int power, string reason) {
		// With a living mercenary the hero is untouched; without one, power 2 on defence 1 spends
		// the defence, plays the hit clip and costs 1 life.
		if (mercenary) {
			int held = merDValue;
			if (held > power) {
				held = power;
			}
			UpdateMercenaryDeffense (-held);
			SidekickAnimScript sidekick = mercenaryGuy.GetComponentInChildren<SidekickAnimScript> ();
			if (power > held) {
				sidekick.StartBossAnim ("Hit");
			} else {
				sidekick.StartBossAnim ("Defend");
			}
			StartCoroutine (sfxManager.FlashRoutineGO (sidekick.gameObject));
			ChangeMercenaryLife (held - power, reason);
			return;
		}
		int shield = pDValue;
		if (shield > power) {
			shield = power;
		}
		// The shield effect, sound and skill event come only when defence actually held something.
		if (shield > 0) {
			UpdatePlayerDeffense (-shield);
			Instantiate (shieldBlock, playerIco.transform);
			SoundsFX.Instance.Play ("shield01");
			SkillEvent ("heroshield");
		}
		if (power > shield) {
			hero.StartBossAnim ("Hit");
			SoundsFX.Instance.Play ("ouch01");
			StartCoroutine (sfxManager.FlashRoutineGO (heroGO));
		} else {
			hero.StartBossAnim ("Defend");
		}
		ChangePlayerLife (shield - power, reason);
	}

	//Waits a frame so that the hero's clip has given the attack button back before it is settled here.
	IEnumerator EnemiesTurn () {
		yield return null;
		// The boss strikes only if it was ahead at turn start and is still alive, visible and
		// awake now.
		if (bossFights && !monsterDead && !monsterHidden && !monsterSleep) {
			// A paralysed boss spends its strike on one turn of paralysis and goes back to idle
			// when it runs out.
			if (bossParalyzed > 0) {
				bossParalyzed--;
				ShowCounter (bossParalyzedCounter, bossParalyzedCounterText, bossParalyzed);
				if (bossParalyzed == 0) {
					bossGO.GetComponent<BossAnimScript> ().CharacterIdle ();
				}
			} else {
				// Waiting on Blow keeps the boss's and the minion's blows one after the other.
				yield return StartCoroutine (Blow (bossGO, reflectEffBoss));
			}
		}
		if (minionFights && minion && !gameOver) {
			// Sleep is used up before paralysis, so a minion with both spends its sleeping turns
			// first.
			if (minionSleepTime > 0) {
				minionSleepTime--;
				ShowCounter (minionSleepCounter, minionSleepCounterText, minionSleepTime);
				if (minionSleepTime == 0) {
					minionPrfb.GetComponent<MinionAnimScript> ().CharacterIdle ();
				}
			} else if (minionParalyzed > 0) {
				minionParalyzed--;
				ShowCounter (minionParalyzedCounter, minionParalyzedCounterText, minionParalyzed);
				if (minionParalyzed == 0) {
					minionPrfb.GetComponent<MinionAnimScript> ().CharacterIdle ();
				}
			} else {
				yield return StartCoroutine (Blow (minionPrfb, reflectEffMinion));
			}
		}
		// Reached even when neither enemy strikes.
		EndOfTurn ();
	}

	//A mirror on the attacker (Reflection card, Reflect Switch item) turns the blow back on it.
	IEnumerator Blow (GameObject attacker, GameObject mirror) {
		// Half a second passes before the attack clip starts.
		yield return new WaitForSeconds (0.5f);
		bool done = false;
		bool isBoss = attacker == bossGO;
		if (isBoss) {
			bossGO.GetComponent<BossAnimScript> ().StartBossAnim ("Attack");
		} else {
			attacker.GetComponent<MinionAnimScript> ().StartBossAnim ("Attack");
		}
		// done is set when the attack clip on track 0 completes.
		attacker.GetComponent<SkeletonAnimation> ().state.GetCurrent (0).Complete += delegate {
			done = true;
		};
		// A destroyed attacker compares false in Unity, which ends the wait; it then deals no
		// blow.
		while (!done && attacker) {
			yield return null;
		}
		if (!attacker) yield break;
		int power = minionAValue;
		string reason = "minionattack";
		if (isBoss) {
			power = bAValue;
			reason = "bossattack";
			SkillEvent ("bossattack");
		}
		// Without the mirror the blow falls on the heroes; with it the attacker takes its own
		// power.
		if (!mirror.activeSelf) {
			HitHeroes (power, reason);
			yield break;
		}
		if (isBoss) {
			ChangeBossLife (-power, "reflect");
		} else {
			ChangeMinionLife (-power, "reflect");
		}
		// reflectLevel is shared by both mirrors; at level 2 two blows come back and the second
		// drops the mirror.
		reflectLevel--;
		if (reflectLevel < 1) {
			reflectLevel = 0;
			mirror.SetActive (false);
			sfxManager.BubleBoom (mirror.transform);
		}
	}

	void EndOfTurn () {
		// After death this returns before Unblock, so input stays blocked.
		if (gameOver) return;
		// Poison costs the boss and the minion 1 life and one turn of poison each per turn.
		if (bossPoisoned > 0 && !monsterDead) {
			bossPoisoned--;
			ShowCounter (bossPoisonCounter, bossPoisonCounterText, bossPoisoned);
			ChangeBossLife (-1, "poison");
		}
		if (minionPoisoned > 0 && minion) {
			minionPoisoned--;
			ShowCounter (minionPoisonCounter, minionPoisonCounterText, minionPoisoned);
			ChangeMinionLife (-1, "poison");
		}
		// The healing spree gives 1 + hSpreeLevel only to a living hero below full, and
		// ChangePlayerLife caps it at max.
		if (healingSpree.activeSelf && playerLifeAmount > 0 && playerLifeAmount < playerLifeAmountMax) {
			ChangePlayerLife (1 + hSpreeLevel, "healingspree");
		}
		RefreshAttackButton ();
		// Input is released last, once the button state is settled.
		blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Unblock ();
	}

	void RefreshAttackButton () {
		SkeletonAnimation flag = attackButtonAnimation.GetComponent<SkeletonAnimation> ();
		// Hidden at game over or when there is nothing to attack.
		if (gameOver || (!minion && (monsterHidden || monsterDead))) {
			if (attackBStatus == "active" || attackButton.activeSelf) {
				attackBStatus = "hidden";
				flag.state.SetAnimation (0, "flag up", false);
			}
			attackButton.SetActive (false);
		} else {
			attackButton.SetActive (true);
			if (attackBStatus == "hidden") {
				attackBStatus = "active";
				// After the lowering clip completes, the idle flag loops.
				flag.state.SetAnimation (0, "flag down", false).Complete += delegate {
					flag.state.AddAnimation (0, "flag idle", true, 0);
				};
			}
		}
	}

	//A skill that is firing (waitingTime 0) must not be counted down again by its own effects.
	void SkillEvent (string evnt) {
		if (bossSkill.waitingTime > 0) {
			bossSkill.CheckSkill (evnt);
		}
	}
	#endregion

	#region Lives
	public void ChangePlayerLife (int amount, string reason) {
		int before = playerLifeAmount;
		playerLifeAmount += amount;
		// Healing stops at max, except that life already above max is kept as it was rather than
		// cut: with max 8, 6 + 5 gives 8 and 10 + 2 stays 10.
		if (amount > 0 && playerLifeAmount > playerLifeAmountMax) {
			playerLifeAmount = playerLifeAmountMax;
			if (before > playerLifeAmountMax) {
				playerLifeAmount = before;
			}
		}
		// Damage floors at 0.
		if (playerLifeAmount < 0) {
			playerLifeAmount = 0;
		}
		int change = playerLifeAmount - before;
		UpdatePlayerLife ();
		// A clamped change of 0 updates the bar but fires no text, skill event or death check.
		if (change == 0) return;
		print ("Hero life " + Signed (change) + " (" + reason + ")");
		BattlefieldInfoManager.Instance.CreateBigText (Signed (change), playerLife.transform.position);
		SkillEvent ("life");
		if (change > 0) {
			SkillEvent ("herolife+");
		} else {
			// Adds up life lost, so -2 adds 2.
			gameLives -= change;
			Instantiate (bleeding, playerIco.transform);
		}
		if (playerLifeAmount <= 0) {
			HeroIsDead ();
		}
	}

	public void ChangeBossLife (int amount, string reason) {
		int before = bossLifeAmount;
		bossLifeAmount += amount;
		if (bossLifeAmount < 0) {
			bossLifeAmount = 0;
		}
		// Boss life stays within 0..max.
		if (bossLifeAmount > bossLifeAmountMax) {
			bossLifeAmount = bossLifeAmountMax;
		}
		int change = bossLifeAmount - before;
		ShowLife (bossLife, bossLifeAmount, bossLifeAmountMax);
		if (change != 0) {
			print ("Boss life " + Signed (change) + " (" + reason + ")");
			BattlefieldInfoManager.Instance.CreateBigText (Signed (change), bossLife.transform.position);
		}
		if (change < 0) {
			gameDamage -= change;
			Instantiate (bleeding, monsterIco.transform);
			SkillEvent ("bosslife-");
		}
		// monsterDead keeps BossIsDead from running twice for the same boss.
		if (bossLifeAmount <= 0 && !monsterDead) {
			BossIsDead ();
		}
	}

	public void ChangeMinionLife (int amount, string reason) {
		int before = minionLifeAmount;
		minionLifeAmount += amount;
		if (minionLifeAmount < 0) {
			minionLifeAmount = 0;
		}
		// Minion healing has no cap; the max grows with it, so 3/3 + 2 shows 5/5.
		if (minionLifeMax < minionLifeAmount) {
			minionLifeMax = minionLifeAmount;
		}
		UpdateMinionLife ();
		int change = minionLifeAmount - before;
		if (change != 0) {
			BattlefieldInfoManager.Instance.CreateInfoText3 (Signed (change), minionLife.transform.position);
		}
		if (change < 0) {
			gameDamage -= change;
		}
		if (minionLifeAmount <= 0) {
			MinionIsDead ();
		}
	}

	public void ChangeMercenaryLife (int amount, string reason) {
		int before = merLifeAmount;
		merLifeAmount += amount;
		if (merLifeAmount < 0) {
			merLifeAmount = 0;
		}
		if (merLifeMax < merLifeAmount) {
			merLifeMax = merLifeAmount;
		}
		ShowLife (merLife, merLifeAmount, merLifeMax);
		if (merLifeAmount != before) {
			BattlefieldInfoManager.Instance.CreateInfoText3 (Signed (merLifeAmount - before), merLife.transform.position);
		}
		// At 0 life the mercenary stops taking blows at once; MercenaryGone hides it a second
		// later.
		if (merLifeAmount <= 0) {
			mercenary = false;
			mercenaryGuy.GetComponentInChildren<SidekickAnimScript> ().CharacterDeath ();
			StartCoroutine (MercenaryGone ());
		}
	}

	IEnumerator MercenaryGone () {
		yield return new WaitForSeconds (1f);
		// A mercenary hired again during that second stays visible.
		if (!mercenary) {
			mercenaryGuy.SetActive (false);
		}
	}

	void BossIsDead () {
		monsterDead = true;
		monsterAhead = false;
		monsterSleep = false;
		nrOfAtempts = 0;
		UpdateAttempts ();
		bossPoisoned = 0;
		bossParalyzed = 0;
		ShowCounter (bossPoisonCounter, bossPoisonCounterText, 0);
		ShowCounter (bossParalyzedCounter, bossParalyzedCounterText, 0);
		DropMirror (reflectEffBoss);
		gameKills++;
		bossSkill.DeactivateSkill ();
		bossGO.GetComponent<BossAnimScript> ().CharacterDeath ();
		GemsCalc (bossGems);
		StartCoroutine (sfxManager.BossGemsBonus (1, bossGems));
		// "bosses" holds one character per boss, read at bossID - 1, so it must have at least
		// bossID characters; the trophy window opens only while that character is below '2', then
		// it is set to '2'.
		StringBuilder trophies = new StringBuilder (PlayerPrefs.GetString ("bosses"));
		if (trophies [bossID - 1] < '2') {
			trophies [bossID - 1] = '2';
			PlayerPrefs.SetString ("bosses", trophies.ToString ());
			trophyWindow.SetActive (true);
			trophyWindow.GetComponentInChildren<trophy_show> ().ShowBossTrophy (bossID);
		}
		// Opens the door at once if the key was already taken.
		OpenDoor ();
		RefreshAttackButton ();
	}

	public void MinionIsDead () {
		minion = false;
		gameKills++;
		ResetMinionCounters ();
		DropMirror (reflectEffMinion);
		GemsCalc (minionGems);
		StartCoroutine (sfxManager.MinionGemsBonus (1, minionGems));
		minionPrfb.GetComponent<MinionAnimScript> ().CharacterDeath ();
		// The minion is destroyed after 1 s unless another was hired meanwhile.
		StartCoroutine (MinionGone ());
		RefreshAttackButton ();
	}

	IEnumerator MinionGone () {
		yield return new WaitForSeconds (1f);
		if (!minion) {
			minionScript.DestroyMinion ();
		}
	}

	//Game over: records that were beaten, one more grave, the end map and the statistics.
	void HeroIsDead () {
		// gameOver halts the attack paths and EndOfTurn from here on.
		gameOver = true;
		pause = true;
		canUnpause = false;
		blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		hero.CharacterDeath ();
		RefreshAttackButton ();
		// Each record is saved only if this game beat it; RoomMaximum takes the room reached.
		Record ("killsRecord", gameKills);
		Record ("roomsRecord", gameRooms);
		Record ("coinsRecord", gameCoins);
		Record ("teethRecord", gameTeeth);
		Record ("lootRecord", gameLoot);
		Record ("tilesRecord", gameTiles);
		Record ("damageRecord", gameDamage);
		Record ("lostlifesRecord", gameLives);
		Record ("RoomMaximum", roomsCounter);
		PlayerPrefs.SetInt ("dead", PlayerPrefs.GetInt ("dead") + 1);
		cardManager.HideCards ();
		StartCoroutine (GameOver ());
	}

	void Record (string record, int value) {
		if (value > PlayerPrefs.GetInt (record)) {
			PlayerPrefs.SetInt (record, value);
		}
	}

	IEnumerator GameOver () {
		// The end map and statistics come up after 2 s.
		yield return new WaitForSeconds (2f);
		rooms.GetComponent<Rooms> ().EndMap ();
		statistics.SetActive (true);
	}
	#endregion

	#region Minion and mercenary
	public void MinionControl (string action) {
		// Only "hire" is handled; any other action does nothing.
		if (action == "hire") {
			minionPrfb = Instantiate (minionScript.MinionBorn (), minionScript.transform);
			minionScript.minionValues.SetActive (true);
			// A mirror left from an earlier minion is dropped.
			DropMirror (reflectEffMinion);
			minion = true;
			// The minion starts at the max values already stored in minionLifeMax, minionAValueMax
			// and minionDValueMax.
			minionLifeAmount = minionLifeMax;
			minionAValue = minionAValueMax;
			minionDValue = minionDValueMax;
			ResetMinionCounters ();
			UpdateMinionLife ();
			UpdateMinionAttack (0);
			UpdateMinionDeffense (0);
			SkeletonAnimation anim = minionPrfb.GetComponent<SkeletonAnimation> ();
			// The attack button is refreshed only when the jump clip ends, after which the minion
			// idles.
			anim.state.SetAnimation (0, "Jump", false).Complete += delegate {
				anim.state.AddAnimation (0, "Idle1", true, 0f);
				RefreshAttackButton ();
			};
		}
	}

	//A mercenary hired with a card of level L (1..4) has attack L, defence L-1 and life L+1.
	public void MercenaryControl (string action, int level) {
		if (action == "hire") {
			mercenary = true;
			mercenaryGuy.SetActive (true);
			mercenaryGuy.GetComponentInChildren<SkeletonAnimation> ().state.SetAnimation (0, "Idle1", true);
			merAValue = level;
			merDValue = level - 1;
			// Example level 2: attack 2, defence 1, life 3 of 3.
			merLifeMax = merLifeAmount = level + 1;
			UpdateMercenaryAttack (0);
			UpdateMercenaryDeffense (0);
			ShowLife (merLife, merLifeAmount, merLifeMax);
		}
	}

	void ResetMinionCounters () {
		minionPoisoned = 0;
		minionParalyzed = 0;
		minionSleepTime = 0;
		ShowCounter (minionPoisonCounter, minionPoisonCounterText, 0);
		ShowCounter (minionParalyzedCounter, minionParalyzedCounterText, 0);
		ShowCounter (minionSleepCounter, minionSleepCounterText, 0);
	}

	//level blows of the enemy in front come back at it.
	public void ReflectionCast (int level) {
		reflectLevel = level;
		SoundsFX.Instance.Play ("magic01");
		// The minion, if present, gets the mirror, otherwise the living boss; with neither,
		// reflectLevel is set but no mirror shows.
		if (minion) {
			reflectEffMinion.SetActive (true);
			reflectEffMinion.transform.position = minionPrfb.transform.position;
		} else if (!monsterDead) {
			reflectEffBoss.SetActive (true);
			reflectEffBoss.transform.position = bossGO.transform.position;
		}
	}

	void DropMirror (GameObject mirror) {
		// reflectLevel resets only when that mirror was up.
		if (mirror.activeSelf) {
			reflectLevel = 0;
			mirror.SetActive (false);
		}
	}
	#endregion

	#region Coins, gems, tile powers and cards
	public void CoinsCalc (int amount) {
		// gameCoins counts only coins gained; the saved total never goes below 0, so 5 coins minus
		// 10 saves 0.
		if (amount > 0) {
			gameCoins += amount;
		}
		int coins = PlayerPrefs.GetInt ("coins") + amount;
		if (coins < 0) {
			coins = 0;
		}
		PlayerPrefs.SetInt ("coins", coins);
		UpdateCoins ();
	}

	public void GemsCalc (int amount) {
		// Likewise gameTeeth counts only gems gained, and saved gems floor at 0.
		if (amount > 0) {
			gameTeeth += amount;
		}
		int gems = PlayerPrefs.GetInt ("gems") + amount;
		if (gems < 0) {
			gems = 0;
		}
		PlayerPrefs.SetInt ("gems", gems);
		UpdateGems ();
	}

	public void UpdateCoins () {
		coinsText.text = "" + PlayerPrefs.GetInt ("coins");
	}

	public void UpdateGems () {
		gemsText.text = "" + PlayerPrefs.GetInt ("gems");
	}

	/// <summary>
	/// Unknown names change nothing; each power floors at 0 and its text is rewritten even for
	/// amount 0.
	/// </summary>
	public void ChangeTPower (string which, int amount) {
		if (which == "TP Red") {
			tPowerRed += amount;
			if (tPowerRed < 0) {
				tPowerRed = 0;
			}
			redTPtext.text = "" + tPowerRed;
		} else if (which == "TP Green") {
			tPowerGreen += amount;
			if (tPowerGreen < 0) {
				tPowerGreen = 0;
			}
			greenTPtext.text = "" + tPowerGreen;
		} else if (which == "TP Blue") {
			tPowerBlue += amount;
			if (tPowerBlue < 0) {
				tPowerBlue = 0;
			}
			blueTPtext.text = "" + tPowerBlue;
		} else if (which == "TP Yellow") {
			tPowerYellow += amount;
			if (tPowerYellow < 0) {
				tPowerYellow = 0;
			}
			yellowTPtext.text = "" + tPowerYellow;
		}
	}

	//Whether the card's price can be paid; unless onlyCheck, it is paid. A curse card (name ending in DOWN) takes
	//what its name says and can always be played: "Card 10COINSDOWN" ten coins, "Card REDDOWN" one red tile power.
	public bool Transactions (string cardName, bool onlyCheck) {
		if (cardName.EndsWith ("DOWN")) {
			if (!onlyCheck && cardName == "Card 10COINSDOWN") {
				CoinsCalc (-10);
			} else if (!onlyCheck) {
				// Example "Card REDDOWN" (12 characters): Substring(5, 3) gives "RED", which
				// becomes "TP Red".
				string colour = cardName.Substring (5, cardName.Length - 9);
				ChangeTPower ("TP " + colour.Substring (0, 1) + colour.Substring (1).ToLower (), -1);
			}
			return true;
		}
		Card_Script card = null;
		// The first deck card with that exact name sets the price.
		foreach (GameObject c in cardManager.deck) {
			if (c.name == cardName) {
				card = c.GetComponent<Card_Script> ();
				break;
			}
		}
		// Coins and gems are read from PlayerPrefs, tile powers from the fields.
		bool canPay = PlayerPrefs.GetInt ("coins") >= card.priceCoins && PlayerPrefs.GetInt ("gems") >= card.priceGems
			&& tPowerRed >= card.priceRed && tPowerGreen >= card.priceGreen && tPowerBlue >= card.priceBlue && tPowerYellow >= card.priceYellow;
		if (!onlyCheck) {
			// Paying goes through CoinsCalc, GemsCalc and ChangeTPower, so each total floors at 0.
			CoinsCalc (-card.priceCoins);
			GemsCalc (-card.priceGems);
			ChangeTPower ("TP Red", -card.priceRed);
			ChangeTPower ("TP Green", -card.priceGreen);
			ChangeTPower ("TP Blue", -card.priceBlue);
			ChangeTPower ("TP Yellow", -card.priceYellow);
		}
		return canPay;
	}

	public void RefreshCards () {
		foreach (GameObject card in cardManager.deck) {
			// A card is pressable only while its price can be paid; curse cards always are.
			card.GetComponent<Button> ().interactable = Transactions (card.name, true);
		}
	}
	#endregion

	#region Counters on screen
	public void UpdatePlayerLife () {
		ShowLife (playerLife, playerLifeAmount, playerLifeAmountMax);
	}

	public void UpdateMinionLife () {
		ShowLife (minionLife, minionLifeAmount, minionLifeMax);
	}

	public void UpdatePlayerAttack (int amount) {
		pAValue = Stat (pAttack, pAValue, amount);
	}

	public void UpdatePlayerDeffense (int amount) {
		pDValue = Stat (pDeff, pDValue, amount);
	}

	public void UpdateBossAttack (int amount) {
		bAValue = Stat (bAttack, bAValue, amount);
	}

	public void UpdateBossDeffense (int amount) {
		bDValue = Stat (bDeff, bDValue, amount);
	}

	public void UpdateMinionAttack (int amount) {
		minionAValue = Stat (minionAttack, minionAValue, amount);
	}

	public void UpdateMinionDeffense (int amount) {
		minionDValue = Stat (minionDeff, minionDValue, amount);
	}

	public void UpdateMercenaryAttack (int amount) {
		merAValue = Stat (merAttack, merAValue, amount);
	}

	public void UpdateMercenaryDeffense (int amount) {
		merDValue = Stat (merDeff, merDValue, amount);
	}

	public void UpdateAttempts () {
		// The circle shows only while turns remain.
		attemptCircle.SetActive (nrOfAtempts > 0);
		if (nrOfAtempts > 0) {
			attemptCircle.GetComponentInChildren<Text> ().text = "" + nrOfAtempts;
		}
	}

	int Stat (GameObject shown, int value, int amount) {
		// Values floor at 0, but the floating text shows the requested amount: defence 1 with -3
		// ends at 0 and shows "-3".
		value += amount;
		if (value < 0) {
			value = 0;
		}
		shown.GetComponentInChildren<Text> ().text = "" + value;
		if (amount != 0) {
			BattlefieldInfoManager.Instance.CreateSmallText (Signed (amount), shown.transform.position);
		}
		return value;
	}

	void ShowLife (GameObject bar, int life, int max) {
		// The float cast avoids integer division: 3 of 8 fills 0.375.
		bar.GetComponent<Image> ().fillAmount = (float)life / max;
		bar.GetComponentInChildren<Text> ().text = life + "/" + max;
	}

	void ShowCounter (GameObject counter, Text counterText, int value) {
		// The counter hides at 0, but its text is still written.
		counter.SetActive (value > 0);
		counterText.text = "" + value;
	}

	/// <summary>
	/// Gives "+3" for 3, "-2" for -2 and "0" for 0.
	/// </summary>
	string Signed (int value) {
		if (value > 0) {
			return "+" + value;
		}
		return "" + value;
	}
	#endregion
}
