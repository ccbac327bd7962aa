/*
 * Builds the hero's card deck for a dungeon run and carries out what each card does when played.
 * CManagerStart reads the hero's saved deck string from PlayerPrefs, turns each character into an
 * instance of the matching card prefab, and then starts the first room through the game
 * controller. ShuffleDeck and ReshuffleBackup pack and shuffle the deck and deal its first four
 * cards into the four hand slots. The slots are tracked by cardOnPos1–4, and cardOnTop is the
 * index of the next card to draw; NextDeckCard, NextCardDiscard and NextCardShow all read from it.
 * Each card handler takes the played card object, blocks input, checks whether the play is
 * allowed, and then either applies its effect through the game controller or calls IncorrectPlay.
 * Item cards record first ownership in the saved collection through IsItNewCard and
 * ChangeCardStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

/// <summary>
/// Scene component that owns the run's deck array and the four hand slots. Most public methods take
/// the played card object as their only argument, and they rely on the references that
/// CManagerStart fills in, so CManagerStart has to run first.
/// </summary>
public class Cards_Manager : MonoBehaviour {
	public GameObject trashCanAnim;
	public GameObject coin, sorcererSkill;
	public Game_Controller gControl;
	public Rooms roomControl;
	public Dungeon_Room room;
	public Tilepowers_manager tpManager;
	public SFX_Manager sfxManager;
	/// <summary>
	/// Anchors whose positions are hand slots 1–4. The slot numbers passed to MoveCard and
	/// NextDeckCard use the same 1–4 numbering, and 0 is written to cardPosition for cards taken
	/// out of a slot.
	/// </summary>
	public GameObject cardPosition1, cardPosition2, cardPosition3, cardPosition4;
	/// <summary>
	/// Off-screen point where hidden, discarded and undealt cards are parked.
	/// </summary>
	public GameObject cardsHideout;
	/// <summary>
	/// Indices into deck of the cards now shown in slots 1–4. The shuffles and NextDeckCard set
	/// them; DiscardHand, Paladin01 and ShuffleRestOfDeck read them. They hold meaningful values
	/// only after a shuffle has dealt a hand.
	/// </summary>
	private int cardOnPos1, cardOnPos2, cardOnPos3, cardOnPos4;
	public GameObject cardTest;
	public GameObject cardRedDown, cardGreenDown, cardBlueDown, cardYellowDown, card10CoinsDown;
	public GameObject cardRedUp, cardGreenUp, cardBlueUp, cardYellowUp, card5CoinsUp;
	public GameObject cardBase;
	public GameObject cardAttack;
	public GameObject cardFireball;
	public GameObject cardMagicShield;
	public GameObject cardBarrier;
	public GameObject cardDetection;
	public GameObject cardSleep;
	public GameObject cardRegeneration;
	public GameObject cardVampirise;
	public GameObject cardMercenary;
	public GameObject cardCoinsup;
	public GameObject cardReflection;
	public GameObject cardTPChange;
	public GameObject cardBossAttack;
	public GameObject cardBossDeff;
	public GameObject cardBarbar01, cardThief01, cardSorcerer01, cardPaladin01;
	public GameObject cardPoisonStab, cardDeadArm, cardParalyze;
	public GameObject cardSwap, cardEvilBlood, cardMercenaryPlus, cardNightShadow, cardCardShred;
	public GameObject cardMaxLifeUp;
	public GameObject cardMinionFatalKill, cardWendigo;
	//new
	public GameObject cardBackup, cardFairPlay, cardHealingSpree, cardBalance, cardGodMode;
	/// <summary>
	/// Instantiated cards for this run, in draw order after a shuffle. Entries below cardOnTop have
	/// been dealt or discarded, and entries from cardOnTop onward are still undealt.
	/// </summary>
	public GameObject[] deck;
	/// <summary>
	/// Prefab table filled in CManagerStart. Index i holds the prefab whose deck code is i + 1, and
	/// the same index is the collection position passed to IsItNewCard; for example Backup is index
	/// 30 and code 31.
	/// </summary>
	public GameObject[] allCards;
	/// <summary>
	/// Index of the next card to take from deck. ShuffleDeck and ReshuffleBackup reset it to 4
	/// after dealing indices 0–3. NextDeckCard and NextCardDiscard each move it forward by one
	/// until it reaches deck.Length.
	/// </summary>
	public int cardOnTop;

	/// <summary>
	/// Finds its collaborators, builds the deck and starts the first room. It looks the
	/// collaborators up by scene object name, so renaming "Game Controller", "Rooms", "Room", "SFX
	/// Manager" or "Hide Card Place" breaks it. Every card handler depends on the references set
	/// here.
	/// </summary>
	public void CManagerStart(){
		gControl = GameObject.Find ("Game Controller").GetComponent<Game_Controller> ();
		roomControl = GameObject.Find ("Rooms").GetComponent<Rooms> ();
		room = GameObject.Find ("Room").GetComponent<Dungeon_Room> ();
		tpManager = GameObject.Find ("Game Controller").GetComponent<Tilepowers_manager> ();
		sfxManager = GameObject.Find ("SFX Manager").GetComponent<SFX_Manager> ();
		// The order here must match the code-to-prefab chain below, where code n uses the prefab
		// at index n - 1. It must also match the collection indices passed to IsItNewCard. Every
		// prefab field has to be assigned, because the colour loop below reads each entry.
		allCards = new GameObject[35];
		allCards [0] = cardBase;
		allCards [1] = cardAttack;
		allCards [2] = cardFireball;
		allCards [3] = cardMagicShield;
		allCards [4] = cardBarrier;
		allCards [5] = cardDetection;
		allCards [6] = cardSleep;
		allCards [7] = cardRegeneration;
		allCards [8] = cardVampirise;
		allCards [9] = cardMercenary;
		allCards [10] = cardCoinsup;
		allCards [11] = cardReflection;
		allCards [12] = cardTPChange;
		allCards [13] = cardBossAttack;
		allCards [14] = cardBossDeff;
		allCards [15] = cardBarbar01;
		allCards [16] = cardThief01;
		allCards [17] = cardSorcerer01;
		allCards [18] = cardPaladin01;
		allCards [19] = cardPoisonStab;
		allCards [20] = cardDeadArm;
		allCards [21] = cardParalyze;
		allCards [22] = cardSwap;
		allCards [23] = cardEvilBlood;
		allCards [24] = cardMercenaryPlus;
		allCards [25] = cardNightShadow;
		allCards [26] = cardCardShred;
		allCards [27] = cardMaxLifeUp;
		allCards [28] = cardMinionFatalKill;
		allCards [29] = cardWendigo;
		allCards [30] = cardBackup;
		allCards [31] = cardFairPlay;
		allCards [32] = cardHealingSpree;
		allCards [33] = cardBalance;
		allCards [34] = cardGodMode;
		
		// Sets each prefab's Image colour to opaque white before any instance is created, so every
		// card instantiated below starts fully visible whatever tint the prefab had.
		for (int i = 0; i < allCards.Length; i++) {
			Color appear = allCards [i].GetComponent<UnityEngine.UI.Image>().color;
			appear.a = 1f;
			appear.r = 1f;
			appear.g = 1f;
			appear.b = 1f;
			allCards [i].GetComponent<UnityEngine.UI.Image>().color = appear;
		}
		int cardLength = 0;
		// The saved deck holds one character per card. A heroType other than the four named ones
		// keeps this default of cardsDeck1.
		string cardDeck = PlayerPrefs.GetString ("cardsDeck1");
		if (gControl.heroType == "barbar") {
			cardDeck = PlayerPrefs.GetString ("cardsDeck1");
		} else if (gControl.heroType == "thief") {
			cardDeck = PlayerPrefs.GetString ("cardsDeck2");
		} else if (gControl.heroType == "sorcerer") {
			cardDeck = PlayerPrefs.GetString ("cardsDeck3");
		} else if (gControl.heroType == "paladin") {
			cardDeck = PlayerPrefs.GetString ("cardsDeck4");
		}
		// This first pass only sizes the array. A character with code 0, which is '0', is skipped
		// and every other character counts; for "1203" the codes are 1, 2, 0 and 3, giving a
		// length of 3.
		for (int i = 0; i < cardDeck.Length; i++) {
			if (NumberOfCard (cardDeck [i]) != 0) {
				cardLength++;
			}
		}
		deck = new GameObject[cardLength];
		int j = 0;
		// This second pass instantiates the prefab for codes 1 to 35 under this transform and
		// parks it at "Hide Card Place". j only advances when a card is created, so deck stays
		// packed with no gaps. Codes above 9 come from characters after '9' in the character
		// table: ':' gives 10 (Mercenary) and 'A' gives 17 (Thief01).
		for (int i = 0; i < cardDeck.Length; i++) {
			if (NumberOfCard (cardDeck [i]) == 1) {
				deck [j] = Instantiate (cardBase, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 2) {
				deck [j] = Instantiate (cardAttack, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 3) {
				deck [j] = Instantiate (cardFireball, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 4) {
				deck [j] = Instantiate (cardMagicShield, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 5) {
				deck [j] = Instantiate (cardBarrier, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 6) {
				deck [j] = Instantiate (cardDetection, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 7) {
				deck [j] = Instantiate (cardSleep, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 8) {
				deck [j] = Instantiate (cardRegeneration, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 9) {
				deck [j] = Instantiate (cardVampirise, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 10) {
				deck [j] = Instantiate (cardMercenary, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 11) {
				deck [j] = Instantiate (cardCoinsup, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 12) {
				deck [j] = Instantiate (cardReflection, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 13) {
				deck [j] = Instantiate (cardTPChange, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 14) {
				deck [j] = Instantiate (cardBossAttack, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 15) {
				deck [j] = Instantiate (cardBossDeff, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 16) {
				deck [j] = Instantiate (cardBarbar01, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 17) {
				deck [j] = Instantiate (cardThief01, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 18) {
				deck [j] = Instantiate (cardSorcerer01, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 19) {
				deck [j] = Instantiate (cardPaladin01, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 20) {
				deck [j] = Instantiate (cardPoisonStab, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 21) {
				deck [j] = Instantiate (cardDeadArm, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 22) {
				deck [j] = Instantiate (cardParalyze, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 23) {
				deck [j] = Instantiate (cardSwap, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 24) {
				deck [j] = Instantiate (cardEvilBlood, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 25) {
				deck [j] = Instantiate (cardMercenaryPlus, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 26) {
				deck [j] = Instantiate (cardNightShadow, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 27) {
				deck [j] = Instantiate (cardCardShred, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 28) {
				deck [j] = Instantiate (cardMaxLifeUp, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 29) {
				deck [j] = Instantiate (cardMinionFatalKill, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 30) {
				deck [j] = Instantiate (cardWendigo, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 31) {
				deck [j] = Instantiate (cardBackup, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 32) {
				deck [j] = Instantiate (cardFairPlay, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 33) {
				deck [j] = Instantiate (cardHealingSpree, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 34) {
				deck [j] = Instantiate (cardBalance, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			} else if (NumberOfCard (cardDeck [i]) == 35) {
				deck [j] = Instantiate (cardGodMode, this.transform);
				deck [j].transform.position = GameObject.Find ("Hide Card Place").transform.position;
				j++;
			}
		}
		// Instantiate appends "(Clone)" to names. Removing it keeps card.name equal to the prefab
		// name, which is what Transactions receives and what CardTPUp compares against exact
		// strings such as "Card REDUP".
		string removeCloneText = "(Clone)";
		for(int i = 0;i < deck.Length;i++){
			string currentName = deck[i].name;
			string newName = currentName.Replace(removeCloneText, string.Empty);
			deck [i].name = newName; 
		}
		// The first room is started last, after the deck array is complete.
		gControl.NewRoom ();
	}
	
	/// <summary>
	/// Moves this manager's transform, and with it every card parented under it, to "Show Card
	/// Place".
	/// </summary>
	public void ShowCards(){
		int myroom = GameObject.Find ("Rooms").GetComponent<Rooms> ().activeRoom;
		this.transform.position = GameObject.Find ("Show Card Place").transform.position;
	}
	/// <summary>
	/// Sends every object tagged "card" to cardsHideout, each one starting 0.05 s after the
	/// previous one, so the first starts at 0 and the third at 0.1 s. The tag search covers the
	/// whole scene, not only the entries in deck.
	/// </summary>
	public void HideCards(){
		GameObject[] cards = GameObject.FindGameObjectsWithTag ("card");
		float delay = 0.0f;
		foreach (GameObject card in cards) {
			card.GetComponent<Card_Script> ().MoveCard (true, delay, cardsHideout.transform.position, 0);
			delay += 0.05f;
		}
	}

	/// <summary>
	/// Simplest play handler. It uses up the card and sets removeFromDeck, so the next ShuffleDeck
	/// or ReshuffleBackup destroys the card instead of keeping it.
	/// </summary>
	public void CardTest(GameObject card){
		// Every card handler starts by blocking input through the blocking canvas. Of the
		// handlers, only Paladin01 calls Unblock itself.
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel + 1;
		SoundsFX.Instance.Play ("monsterlaugh01");
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		card.GetComponent<Card_Script> ().removeFromDeck = true;
	}

	/// <summary>
	/// Claims the active room as the base in the saved dungeon string, heals the player to full,
	/// charges the card's coin price and marks the base. Level 0 rewrites one character; levels 1–3
	/// read and rewrite the first two, three or four characters, so the string must be at least
	/// level + 1 characters long.
	/// </summary>
	public void Base(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cardLevel = card.GetComponent<Card_Script> ().cardLevel;
		print ("BASE Card Level " + cardLevel);
		bool inUse = false;
		// Two-step lookup: the "Dungeon" key holds the name of another key, and that key's value
		// is the dungeon as a string of room digits.
		string dungeon = PlayerPrefs.GetString (PlayerPrefs.GetString ("Dungeon"));
		for (int i = 0; i < dungeon.Length; i++) {
			// Convert.ToInt32 on a char gives its character code, and subtracting 48, the code of
			// '0', gives the digit, so '3' becomes 3. inUse becomes true if any position already
			// holds the active room.
			int dungeonRoom = Convert.ToInt32 (dungeon [i]) - 48;
			if (dungeonRoom == roomControl.activeRoom) {
				inUse = true;
			}
		}
		if (!inUse && cardLevel == 0) {
			// Adding 48 turns the room number back into its digit character: room 3 becomes code
			// 51, '3', which replaces the first character.
			int activeRoom = roomControl.activeRoom + 48;
			StringBuilder sb = new StringBuilder (dungeon);
			print ("Strpred=" + sb);
			sb [0] = (char)activeRoom;
			print ("Strpo=" + sb);
			dungeon = sb.ToString ();
			PlayerPrefs.SetString (PlayerPrefs.GetString ("Dungeon"), dungeon);
			card.GetComponent<Card_Script> ().CardPlayed ();
			// Amount needed to reach full life; with max 10 and current 6 it is 4. At full life it
			// is 0, and the heal effect below is skipped.
			int toSafeHouse = gControl.playerLifeAmountMax - gControl.playerLifeAmount;
			gControl.ChangePlayerLife (toSafeHouse, "hospital");
			// Only the level 0 branch turns on shrineFull.
			gControl.shrineFull.SetActive (true);
			if (toSafeHouse > 0) {
				StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, toSafeHouse, GameObject.Find("Cards Show Position").transform.position));
			}
			// The card's priceCoins is passed as a negative amount, so a price of 5 reaches
			// CoinsCalc as -5.
			int usedCoins = card.GetComponent<Card_Script> ().priceCoins;
			gControl.CoinsCalc (-(usedCoins));
			card.GetComponent<Button> ().enabled = false;
			//show and hide windows
			roomControl.ShowWindows (false);
			// The windows are hidden first, then MarkTheBase runs as a coroutine on this
			// component.
			StartCoroutine(roomControl.MarkTheBase());
		} else if (!inUse && cardLevel == 1) {
			// The values stay as raw character codes here, without subtracting 48. Codes sort in
			// the same order as the digits they stand for, so SortArray can work on them directly.
			int[] intDungeon = { Convert.ToInt32(dungeon[0]), Convert.ToInt32(dungeon[1]) };
			print (intDungeon[0] + " " + intDungeon[1]);
			intDungeon = gControl.systemTools.SortArray (intDungeon);
			print (intDungeon[0] + " " + intDungeon[1]);
			int activeRoom = roomControl.activeRoom + 48;
			StringBuilder sb = new StringBuilder (dungeon);
			print ("Strpred=" + sb);
			sb [0] = (char)intDungeon[0];
			sb [1] = (char)intDungeon[1];
			// The sorted codes are written back first and then position 0 is overwritten with the
			// active room. The room therefore lands in the first slot, and positions 1 onward keep
			// the values from SortArray.
			sb [0] = (char)activeRoom;
			print ("Strpo=" + sb);
			dungeon = sb.ToString ();
			PlayerPrefs.SetString (PlayerPrefs.GetString ("Dungeon"), dungeon);
			card.GetComponent<Card_Script> ().CardPlayed ();
			int toSafeHouse = gControl.playerLifeAmountMax - gControl.playerLifeAmount;
			gControl.ChangePlayerLife (toSafeHouse, "hospital");
			if (toSafeHouse > 0) {
				StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, toSafeHouse, GameObject.Find("Cards Show Position").transform.position));
			}
			int usedCoins = card.GetComponent<Card_Script> ().priceCoins;
			gControl.CoinsCalc (-(usedCoins));
			card.GetComponent<Button> ().enabled = false;
			roomControl.ShowWindows (false);
			StartCoroutine(roomControl.MarkTheBase());
		} else if (!inUse && cardLevel == 2) {
			// Same steps as level 1, but over the first three characters.
			int[] intDungeon = { Convert.ToInt32(dungeon[0]), Convert.ToInt32(dungeon[1]), Convert.ToInt32(dungeon[2]) }; 
			print (intDungeon[0] + " " + intDungeon[1] + " " + intDungeon[2]);
			intDungeon = gControl.systemTools.SortArray (intDungeon);
			print (intDungeon[0] + " " + intDungeon[1] + " " + intDungeon[2]);
			int activeRoom = roomControl.activeRoom + 48;
			StringBuilder sb = new StringBuilder (dungeon);
			print ("Strpred=" + sb);
			sb [0] = (char)intDungeon[0];
			sb [1] = (char)intDungeon[1];
			sb [2] = (char)intDungeon[2];
			sb [0] = (char)activeRoom;
			print ("Strpo=" + sb);
			dungeon = sb.ToString ();
			PlayerPrefs.SetString (PlayerPrefs.GetString ("Dungeon"), dungeon);
			card.GetComponent<Card_Script> ().CardPlayed ();
			int toSafeHouse = gControl.playerLifeAmountMax - gControl.playerLifeAmount;
			gControl.ChangePlayerLife (toSafeHouse, "hospital");
			if (toSafeHouse > 0) {
				StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, toSafeHouse, GameObject.Find("Cards Show Position").transform.position));
			}
			int usedCoins = card.GetComponent<Card_Script> ().priceCoins;
			gControl.CoinsCalc (-(usedCoins));
			card.GetComponent<Button> ().enabled = false;
			roomControl.ShowWindows (false);
			StartCoroutine(roomControl.MarkTheBase());
		} else if (!inUse && cardLevel == 3) {
			// Level 3 runs the same steps over the first four characters.
			int[] intDungeon = { Convert.ToInt32(dungeon[0]), Convert.ToInt32(dungeon[1]), Convert.ToInt32(dungeon[2]), Convert.ToInt32(dungeon[3]) };
			print (intDungeon[0] + " " + intDungeon[1] + " " + intDungeon[2] + " " + intDungeon[3]);
			intDungeon = gControl.systemTools.SortArray (intDungeon);
			print (intDungeon[0] + " " + intDungeon[1] + " " + intDungeon[2] + " " + intDungeon[3]);
			int activeRoom = roomControl.activeRoom + 48;
			StringBuilder sb = new StringBuilder (dungeon);
			print ("Strpred=" + sb);
			sb [0] = (char)intDungeon[0];
			sb [1] = (char)intDungeon[1];
			sb [2] = (char)intDungeon[2];
			sb [3] = (char)intDungeon[3];
			sb [0] = (char)activeRoom;
			print ("Strpo=" + sb);
			dungeon = sb.ToString ();
			PlayerPrefs.SetString (PlayerPrefs.GetString ("Dungeon"), dungeon);
			card.GetComponent<Card_Script> ().CardPlayed ();
			int toSafeHouse = gControl.playerLifeAmountMax - gControl.playerLifeAmount;
			gControl.ChangePlayerLife (toSafeHouse, "hospital");
			if (toSafeHouse > 0) {
				StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, toSafeHouse, GameObject.Find("Cards Show Position").transform.position));
			}
			int usedCoins = card.GetComponent<Card_Script> ().priceCoins;
			gControl.CoinsCalc (-(usedCoins));
			card.GetComponent<Button> ().enabled = false;
			roomControl.ShowWindows (false);
			StartCoroutine(roomControl.MarkTheBase());
		} else {
			// Reached when the active room is already in the dungeon string or the card level is
			// above 3. Nothing is saved, healed or charged.
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Adds 1 + card level to player attack, so level 0 gives +1 and level 3 gives +4, and shows
	/// the same number as an attack effect.
	/// </summary>
	public void Attack(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		gControl.UpdatePlayerAttack (1 + cLevel);
		StartCoroutine (sfxManager.HADeffects ("A", gControl.playerIco, 1 + cLevel, GameObject.Find("Cards Show Position").transform.position));
		gControl.Transactions ("Card ATTACK", false);
		card.GetComponent<Button> ().enabled = false;
	}

	/// <summary>
	/// Deals cLevel + 1 damage. Below level 2 it hits only the minion if one is present, otherwise
	/// the boss. From level 2 it hits both the living, visible boss and the minion, so level 2
	/// deals 3 to each.
	/// </summary>
	public void Fireball(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		if (cLevel < 2) {
			if (!gControl.minion) {
				if (!gControl.monsterHidden && !gControl.monsterDead) {
					card.GetComponent<Card_Script> ().CardPlayed ();
					SoundsFX.Instance.Play ("fireball01");
					//sfx, anim
					StartCoroutine (sfxManager.Flames (gControl.monsterIco.transform));
					gControl.ChangeBossLife (-1 * (cLevel + 1), "FIREBALL");
				} else {
					card.GetComponent<Card_Script> ().IncorrectPlay ();
					// The early returns skip Transactions and leave the card's button enabled, so
					// a refused card stays playable.
					return;
				}
			} else {
				card.GetComponent<Card_Script> ().CardPlayed ();
				SoundsFX.Instance.Play ("fireball01");
				//sfx, anim
				StartCoroutine (sfxManager.Flames (gControl.minionPrfb.transform));
				gControl.ChangeMinionLife (-1 * (cLevel + 1), "FIREBALL");
			}
		} else {
			// && binds tighter than ||, so this reads as (boss visible and alive) or minion
			// present.
			if (!gControl.monsterHidden && !gControl.monsterDead || gControl.minion) {
				card.GetComponent<Card_Script> ().CardPlayed ();
				SoundsFX.Instance.Play ("fireball01");
				//sfx, anim
				if (!gControl.monsterHidden && !gControl.monsterDead) {
					StartCoroutine (sfxManager.Flames (gControl.monsterIco.transform));
					gControl.ChangeBossLife (-1 * (cLevel + 1), "FIREBALL");
				}
				if (gControl.minion) {
					StartCoroutine (sfxManager.Flames (gControl.minionPrfb.transform));
					gControl.ChangeMinionLife (-1 * (cLevel + 1), "FIREBALL");
				}
			} else {
				card.GetComponent<Card_Script> ().IncorrectPlay ();
				return;
			}
		}
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
	}

	/// <summary>
	/// Adds 1 + card level to player defense and shows it, in the same way Attack does for attack.
	/// </summary>
	public void MagicShield(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		gControl.UpdatePlayerDeffense (1 + cLevel);
		StartCoroutine (sfxManager.HADeffects ("D", gControl.playerIco, 1 + cLevel, GameObject.Find("Cards Show Position").transform.position));
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
	}

	/// <summary>
	/// Moves up to cLevel + 1 attack points, and separately up to cLevel + 1 defense points, from
	/// the enemies to the player. The minion is taken from first, and whatever is left of each
	/// budget goes to the boss. Attack is never taken below 1; defense may drop to 0.
	/// </summary>
	public void Magnet(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		int points = cLevel + 1;//points je pocet atributov - A alebo D, ktore presuniem na knata
		int deffPoints = points;
		int attackPoints = points;
		int transaction = 0;
		// Playable only when there is something to take: a visible boss with defense above 0 or
		// attack above 1, or a present minion with defense above 0 or attack above 1.
		if (((gControl.bDValue > 0 || gControl.bAValue > 1) && !gControl.monsterHidden) || ((gControl.minionDValue > 0 || gControl.minionAValue > 1) && gControl.minion)) {
		//Boss Attack
			card.GetComponent<Card_Script> ().CardPlayed ();
			if((gControl.minionAValue > 1) && gControl.minion){
				SoundsFX.Instance.Play ("collect01");
				// rest is how much attack can be taken while leaving 1; a minion attack of 3
				// allows 2. The transfer is the smaller of rest and the attack points still
				// available.
				int rest = gControl.minionAValue - 1;
				if(rest <= attackPoints){
					transaction = rest;
				}else{
					transaction = attackPoints;
				}
				gControl.UpdateMinionAttack (-(transaction));
				gControl.UpdatePlayerAttack (transaction);
				// Only the points the minion did not absorb go on to the boss. A level 1 card (2
				// points) against a minion with attack 2 takes 1, leaving 1 point for the boss.
				attackPoints -= transaction;
			}
			if((gControl.bAValue > 1) && !gControl.monsterHidden && attackPoints > 0){
				SoundsFX.Instance.Play ("collect01");
				int rest = gControl.bAValue - 1;
				if (rest <= attackPoints) {
					transaction = rest;
				}else{
					transaction = attackPoints;
				}
				gControl.UpdateBossAttack(-(transaction));
				gControl.UpdatePlayerAttack(transaction);
			}
		//Boss Deff
			transaction = 0;
			if(gControl.minionDValue > 0 && gControl.minion){
				SoundsFX.Instance.Play ("shield01");
				// Defense can be drained completely, so rest here is the whole value rather than
				// value - 1.
				int rest = gControl.minionDValue;
				if (rest <= deffPoints) {
					transaction = rest;
				}else{
					transaction = deffPoints;
				}
				gControl.UpdateMinionDeffense(-(transaction));
				gControl.UpdatePlayerDeffense(transaction);
				deffPoints -= transaction;
			}
			if(gControl.bDValue > 0 && !gControl.monsterHidden){
				SoundsFX.Instance.Play ("shield01");
				int rest = gControl.bDValue;
				if (rest <= deffPoints) {
					transaction = rest;
				}else{
					transaction = deffPoints;
				}
				gControl.UpdateBossDeffense(-(transaction));
				gControl.UpdatePlayerDeffense(transaction);
			}
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// room.ShowItem receives 1 + card level, and its result decides the play: on true the card is
	/// used up, on false it is refused as an incorrect play.
	/// </summary>
	public void Detection(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		if (room.ShowItem (cLevel + 1)) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Targets the minion whenever one is present, otherwise the living, visible boss. The boss is
	/// not put to sleep while a minion is out.
	/// </summary>
	public void Sleep(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		if (gControl.minion) {
			print (">> uspavam miniona <<");
			card.GetComponent<Card_Script> ().CardPlayed ();
			SoundsFX.Instance.Play ("sleep01");
			// Sleep turns add up: a minion already sleeping 2 turns that is hit by a level 1 card
			// sleeps 4. The counter label is refreshed from the new total, and the minion's Spine
			// animation is set to a looping "Sleep".
			gControl.minionSleepTime += 1 + cLevel;
			print ("bude spat " + gControl.minionSleepTime + " kola");
			gControl.minionSleepCounter.SetActive (true);
			gControl.minionSleepCounterText.text = "" + gControl.minionSleepTime;
			GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Sleep",true);
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			if ((!gControl.minion) && (!gControl.monsterDead) && (!gControl.monsterHidden)) {
				card.GetComponent<Card_Script> ().CardPlayed ();
				SoundsFX.Instance.Play ("sleep01");
				// For the boss, 1 + level is added to nrOfAtempts and monsterSleep is set.
				// NightShadow requires monsterSleep to be true.
				gControl.nrOfAtempts += 1 + cLevel;
				gControl.monsterSleep = true;
				GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Sleep",true);
				gControl.UpdateAttempts ();
				gControl.Transactions (card.name, false);
				card.GetComponent<Button> ().enabled = false;
			} else {
				card.GetComponent<Card_Script> ().IncorrectPlay ();
			}
		}
	}


	/// <summary>
	/// Playable when the player is below max life or poisoned. The heal of 1 + level applies only
	/// below max, and any poison count is cleared to 0 with its counter hidden, so one play can do
	/// either or both.
	/// </summary>
	public void Regeneration(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		if ((gControl.playerLifeAmount < gControl.playerLifeAmountMax) || gControl.pPoisoned > 0) {
			// The heal effect is shown on every successful play, including one that only cures
			// poison.
			StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, 1 + cLevel, GameObject.Find("Cards Show Position").transform.position));
			card.GetComponent<Card_Script> ().CardPlayed ();
			if (gControl.playerLifeAmount < gControl.playerLifeAmountMax) {
				gControl.ChangePlayerLife (1 + cLevel, "cardregen");
			}
			if (gControl.pPoisoned > 0) {
				SoundsFX.Instance.Play ("heal01");
				gControl.pPoisoned = 0;
				gControl.poisonCounterText.text = "" + gControl.pPoisoned;
				gControl.poisonCounter.SetActive (false);
			}
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();	
		}
	}

	/// <summary>
	/// Drains up to cLevel + 1 life, first from the minion and then the remainder from the boss,
	/// and gives each drained amount to the player. At level 2 the budget is 3: a minion with 1
	/// life gives 1, and the remaining 2 come from a boss with 5 life.
	/// </summary>
	public void Vampirise(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		int cValue = cLevel + 1;
		int transaction = 0;
		// Requires the player to be below max life, and either a visible boss with life left or a
		// minion present.
		if (((gControl.playerLifeAmount < gControl.playerLifeAmountMax) && gControl.bossLifeAmount > 0 && !gControl.monsterHidden) || (gControl.playerLifeAmount < gControl.playerLifeAmountMax && gControl.minion)) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			if(gControl.minion){
				int rest = gControl.minionLifeAmount;
				if(rest <= cValue){
					transaction = rest;
				}else{
					transaction = cValue;
				}
				gControl.ChangeMinionLife(-(transaction), "VAMPIRISE");
				gControl.ChangePlayerLife(transaction, "vampiriseminion");
				cValue -= transaction;
			}
			// The cValue > 0 test skips the boss when the minion already absorbed the whole
			// amount.
			if(cValue > 0 && !gControl.monsterHidden && !gControl.monsterDead){
				int rest = gControl.bossLifeAmount;
				if(rest <= cValue){
					transaction = rest;
				}else{
					transaction = cValue;
				}
				gControl.ChangeBossLife(-(transaction), "VAMPIRISE");
				gControl.ChangePlayerLife(transaction, "vampiriseboss");
			}
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Hires a mercenary through MercenaryControl with card level + 1 as its strength.
	/// </summary>
	public void Mercenary(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel + 1;
		SoundsFX.Instance.Play ("yessir01");
		gControl.MercenaryControl("hire", cLevel);
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
	}

	/// <summary>
	/// Grants a share of the saved coin total. Levels 1–4 (cardLevel + 1) give 30%, 50%, 80% or
	/// 100%, truncated, and then raised to at least 1, 2, 3 or 4 coins. With 7 saved coins at level
	/// 2, 7 × 0.5 = 3.5 truncates to 3, which is above the minimum of 2.
	/// </summary>
	public void CoinsUp(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;
		float coinsToAdd = 0.3f;
		if (cLevel == 1) {
			coinsToAdd = 0.3f;
		} else if (cLevel == 2) {
			coinsToAdd = 0.5f;
		} else if (cLevel == 3) {
			coinsToAdd = 0.8f;
		} else if (cLevel == 4) {
			coinsToAdd = 1f;
		}
		// The cast to int truncates, so 3 coins at 30% give 0.9 → 0 before the minimum raises it
		// to 1.
		int coins = (int)(PlayerPrefs.GetInt ("coins") * coinsToAdd);
		if (coins < 1 && cLevel < 2) {
			coins = 1;
		} else if (coins < 2 && cLevel == 2) {
			coins = 2;
		} else if (coins < 3 && cLevel == 3) {
			coins = 3;
		} else if (coins < 4 && cLevel > 3) {
			coins = 4;
		}
		gControl.Transactions (card.name, false);
		StartCoroutine (sfxManager.CGupEffects ("C", coins, GameObject.Find("Cards Show Position").transform.position));
		// The saved total is read again with a default of 0 and stored back with the gain.
		// gameCoins is a separate counter and only grows when the gain is positive.
		int memory = PlayerPrefs.GetInt ("coins", 0);
		memory += coins;
		if (coins > 0) {
			gControl.gameCoins += coins;
		}
		PlayerPrefs.SetInt ("coins", memory);
		gControl.UpdateCoins ();
		card.GetComponent<Button> ().enabled = false;
	}

	/// <summary>
	/// Checks the same condition as HealingSpree: reflectLevel below 1 and the healingSpree object
	/// inactive. ReflectionCast receives card level + 1.
	/// </summary>
	public void Reflection(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel + 1;
		if (gControl.reflectLevel < 1 && !gControl.healingSpree.activeSelf) {//Reflection
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.ReflectionCast (cLevel);
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Needs at least one object tagged "tilepower" in the scene. tpManager.TPowerChange receives
	/// card level + 1.
	/// </summary>
	public void TPChange(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel + 1;//TP Change
		GameObject[] tilepowers = GameObject.FindGameObjectsWithTag ("tilepower");
		if (tilepowers.Length < 1) {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		} else {
			card.GetComponent<Card_Script> ().CardPlayed ();
			tpManager.TPowerChange(cLevel);
			SoundsFX.Instance.Play ("magic01");
			gControl.Transactions (card.name, false);
		}
	}

	/// <summary>
	/// Lowers the minion's attack if it has attack above 1, otherwise the visible boss's. Power by
	/// level (cardLevel + 1): 1 → 1; 2 → half the attack, at least 2; 3 → 80%, at least 3; 4 →
	/// attack - 1. The result is capped at attack - 1, so the target keeps at least 1.
	/// </summary>
	public void BossAttack(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cardLevel = card.GetComponent<Card_Script> ().cardLevel+1;//BossAttack:
		print(card.name + " LEVEL " + cardLevel);
		int bAttack = gControl.bAValue;
		int minAttack = gControl.minionAValue;
		if (gControl.minion && minAttack > 1) {//Pokial je pritomny minion
			int minAtckBefore = minAttack - 1;
			card.GetComponent<Card_Script> ().CardPlayed ();
			int cardPower = 0;
			if (cardLevel == 1) {
				cardPower = 1; // v tom pripade nevadi ak by zadavala vysledne cislo menej ako 2 := minAttack - 1, kedze minAttack bude 1 
			}else if(cardLevel == 2){
				cardPower = (int)(minAttack*0.5f); //v tom pripade mi moze vo vypocte vysla hodnota 1, takto sa jej vyhnem
				if(cardPower < 2){
					cardPower = 2;
				}
			}else if(cardLevel == 3){
				cardPower = (int)(minAttack*0.8f);
				if(cardPower < 3){
					cardPower = 3;
				}
			}else if(cardLevel == 4){
				cardPower = minAttack-1;
			}
			// Cap example: a minion with attack 2 at level 2 gives (int)1.0 = 1, raised to 2, then
			// capped at 1, which leaves attack 1.
			if (cardPower > minAtckBefore) {
				cardPower = minAtckBefore;
			}
			gControl.UpdateMinionAttack (-cardPower);
			SoundsFX.Instance.Play ("break01");
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			if (!gControl.monsterHidden && bAttack > 1) {//BossAttack
				if (!gControl.minion || minAttack <= 1) {
					int bAtckBefore = bAttack - 1;
					card.GetComponent<Card_Script> ().CardPlayed ();
					int cardPower = 0;
					if (cardLevel == 1) {
						cardPower = 1; // v tom pripade nevadi ak by zadavala vysledne cislo menej ako 2 := bAttack - 1, kedze bAttack bude 1 
					}else if(cardLevel == 2){
						cardPower = (int)(bAttack*0.5f); //v tom pripade mi moze vo vypocte vysla hodnota 1, takto sa jej vyhnem
						if(cardPower < 2){
							cardPower = 2;
						}
					}else if(cardLevel == 3){
						cardPower = (int)(bAttack*0.8f);
						if(cardPower < 3){
							cardPower = 3;
						}
					}else if(cardLevel == 4){
						cardPower = bAttack-1;
					}
					// Example: boss attack 7 at level 3 gives (int)5.6 = 5, which is under the cap
					// of 6, so attack drops to 2.
					if (cardPower > bAtckBefore) {
						cardPower = bAtckBefore;
					}
					gControl.UpdateBossAttack (-cardPower);
					SoundsFX.Instance.Play ("break01");
					gControl.Transactions (card.name, false);
					card.GetComponent<Button> ().enabled = false;
				} else {
					card.GetComponent<Card_Script> ().IncorrectPlay ();
				}
			} else {
				card.GetComponent<Card_Script> ().IncorrectPlay ();
			}
		}
	}

	/// <summary>
	/// Lowers the minion's defense if it has any, otherwise the visible boss's. Power by level
	/// (cardLevel + 1): 1 → 1; 2 → 2; 3 → 35%, at least 3; 4 → 75%, at least 4. The result is
	/// capped at the full value, so defense can reach 0.
	/// </summary>
	public void BossDeff(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel + 1;//BossDeff
		int bDeff = gControl.bDValue;
		int minDeff = gControl.minionDValue;
		if (gControl.minion && minDeff > 0) {//Pokial je pritomny minion
			int minDefBefore = minDeff;
			card.GetComponent<Card_Script> ().CardPlayed ();
			int cardPower = 0;
			if (cLevel == 1) {
				cardPower = 1;
			}else if(cLevel == 2){
				cardPower = 2;
			}else if(cLevel == 3){
				cardPower = (int)(minDeff*0.35f);
				if(cardPower < 3){
					cardPower = 3;
				}
			}else if(cLevel == 4){
				cardPower = (int)(minDeff*0.75f);
				if(cardPower < 4){
					cardPower = 4;
				}
			}
			// Example: minion defense 2 at level 3 gives (int)0.7 = 0, raised to 3, then capped at
			// 2, which removes all defense.
			if (cardPower > minDefBefore) {
				cardPower = minDefBefore;
			}
			gControl.UpdateMinionDeffense (-cardPower);
			// A shieldBlock effect is spawned under "Minion" and moved to the position of the
			// object tagged "minion".
			GameObject shield01 = Instantiate (gControl.shieldBlock, GameObject.Find("Minion").transform);
			shield01.transform.position = GameObject.FindGameObjectWithTag ("minion").transform.position;
			SoundsFX.Instance.Play ("break01");
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else {
			if (!gControl.monsterHidden && bDeff > 0) {//BossDeff
				if (!gControl.minion || minDeff <= 0) {
					int bDefBefore = bDeff;
					card.GetComponent<Card_Script> ().CardPlayed ();
					int cardPower = 0;
					if (cLevel == 1) {
						cardPower = 1;
					}else if(cLevel == 2){
						cardPower = 2;
					}else if(cLevel == 3){
						cardPower = (int)(bDeff*0.35f);
						if(cardPower < 3){
							cardPower = 3;
						}
					}else if(cLevel == 4){
						cardPower = (int)(bDeff*0.75f);
						if(cardPower < 4){
							cardPower = 4;
						}
					}
					// Example: boss defense 10 at level 4 gives (int)7.5 = 7, which is under the
					// cap, leaving defense 3.
					if (cardPower > bDefBefore) {
						cardPower = bDefBefore;
					}
					gControl.UpdateBossDeffense (-cardPower);
					GameObject shield01 = Instantiate (gControl.shieldBlock, gControl.monsterIco.transform);
					shield01.transform.position = GameObject.FindGameObjectWithTag ("boss").transform.position;
					SoundsFX.Instance.Play ("break01");
					gControl.Transactions (card.name, false);
					card.GetComponent<Button> ().enabled = false;
				} else {
					card.GetComponent<Card_Script> ().IncorrectPlay ();
				}
			} else {
				card.GetComponent<Card_Script> ().IncorrectPlay ();
			}
		}
	}


	/// <summary>
	/// Adds a fixed 20 gems whatever the card level and spawns a magic effect on "GemsIco".
	/// </summary>
	public void Thief01(GameObject card){// Thief skill
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;//Thief skill
		gControl.GemsCalc (20);
		Instantiate(gControl.magicEffect, GameObject.Find("GemsIco").transform);
		SoundsFX.Instance.Play ("magic01");
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
	}


	/// <summary>
	/// Sets saved coins to 0 and heals the player's missing life in full, then burns the whole hand
	/// and deals four replacement cards from the deck.
	/// </summary>
	public void Paladin01(GameObject card){// Paladin skill
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();//nastav na NEinteractable karty vo funkcii
		card.GetComponent<Card_Script> ().CardPlayed ();
		// The played card is flagged as played and taken out of its slot before the hand is
		// burned.
		card.GetComponent<Card_Script> ().cardWasPlayed = true;
		card.GetComponent<Card_Script> ().cardPosition = 0;
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;//Paladin skill
		int myMissingLife = gControl.playerLifeAmountMax - gControl.playerLifeAmount;
		// The coin effect only appears when there were coins to lose; the sound and the reset to 0
		// happen either way.
		if (PlayerPrefs.GetInt ("coins") > 0) {
			Instantiate(coin, GameObject.Find("CoinIco").transform);
		} 
		SoundsFX.Instance.Play ("coin01");
		PlayerPrefs.SetInt ("coins", 0);
		gControl.UpdateCoins ();
		gControl.ChangePlayerLife (myMissingLife, "PALADIN01");
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		// The hero plays "Spell" once, and the completion callback queues a looping "Idle1" on the
		// same track.
		GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Spell",false).Complete += delegate(Spine.TrackEntry e) {
			GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.AddAnimation(0,"Idle1",true,0);		
		};
		SoundsFX.Instance.Play ("explosion01");
		// For each slot, the card is marked played, its slot number cleared and the card parked at
		// cardsHideout; then the slot burns and NextDeckCard refills it. A slot stays empty once
		// the deck is used up. Slots are refilled in order 1 to 4, so consecutive deck indices
		// land in that order.
		deck[cardOnPos1].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos1].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos1].transform.position = cardsHideout.transform.position;
		StartCoroutine (sfxManager.Flames (cardPosition1.transform));
		NextDeckCard (1);

		deck[cardOnPos2].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos2].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos2].transform.position = cardsHideout.transform.position;
		StartCoroutine (sfxManager.Flames (cardPosition2.transform));
		NextDeckCard (2);

		deck[cardOnPos3].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos3].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos3].transform.position = cardsHideout.transform.position;
		StartCoroutine (sfxManager.Flames (cardPosition3.transform));
		NextDeckCard (3);

		deck[cardOnPos4].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos4].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos4].transform.position = cardsHideout.transform.position;	
		StartCoroutine (sfxManager.Flames (cardPosition4.transform));			
		NextDeckCard (4);
		// Unlike the other card handlers, this one unblocks input itself before returning.
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Unblock ();//nastav na interactable karty vo funkcii
	}

	/// <summary>
	/// Deals damage equal to the player's current defense, to the boss or to the minion if one is
	/// present. It needs defense above 0 and either a minion or a visible boss.
	/// </summary>
	public void Barbar01(GameObject card){// Barabar skill
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;//Barbar skill: ak zahras kartu Barbara, tvoja DEF (aj docasna) sa presunie na knata.
		if (gControl.pDValue > 0) {
			if (!gControl.monsterHidden || gControl.minion) {
				card.GetComponent<Card_Script> ().CardPlayed ();
				//sfx, anim
				SoundsFX.Instance.Play ("shield01");
				if (!gControl.minion) {
					gControl.ChangeBossLife (-(gControl.pDValue), "SHIELD");
				} else {
					gControl.ChangeMinionLife (-(gControl.pDValue), "SHIELD");
				}
				gControl.Transactions (card.name, false);
				card.GetComponent<Button> ().enabled = false;
			} else {
				card.GetComponent<Card_Script> ().IncorrectPlay ();
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}


	/// <summary>
	/// Playable only while the boss skill sign is active. It deactivates the skill and sets
	/// canBossSkill to false.
	/// </summary>
	public void Sorcerer01(GameObject card){// Sorcerer skill
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;// Sorcerer skill: ak ma knat aktivny skill, Sorcerer ho znicii.
		if (gControl.bossSkill.bossSkillSign.activeSelf) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			//sfx, anim
			SoundsFX.Instance.Play ("explosion01");
			Instantiate(gControl.detonation, GameObject.Find("SkillCounter").transform);
			gControl.bossSkill.DeactivateSkill ();
			gControl.bossSkill.canBossSkill = false;
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
		} else{
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Apart from the sound and the Transactions call, this handler changes no values itself.
	/// removeFromDeck makes the next full shuffle destroy the card.
	/// </summary>
	public void CardTPDown(GameObject card){// Karta Poskodenie TP
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;
		SoundsFX.Instance.Play ("monsterlaugh01");
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		card.GetComponent<Card_Script> ().removeFromDeck = true;
	}
	/// <summary>
	/// Shows "-howmuch" at the card show position and at the coin icon, with a bleeding effect on
	/// the icon; no coin value is changed in this method. The card leaves the deck at the next full
	/// shuffle.
	/// </summary>
	public void CardCoinsDown(GameObject card, int howmuch){// Karta Poskodenie coins
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;
		SoundsFX.Instance.Play ("monsterlaugh01");
		BattlefieldInfoManager.Instance.CreateSmallText("-" + howmuch, GameObject.Find("Cards Show Position").transform.position);
		BattlefieldInfoManager.Instance.CreateSmallText("-" + howmuch, GameObject.Find("CoinIco").transform.position);
		Instantiate(gControl.bleeding, GameObject.Find("CoinIco").transform);
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		card.GetComponent<Card_Script> ().removeFromDeck = true;
	}
	
	/// <summary>
	/// Adds howmuch to the saved coin total in PlayerPrefs. gameCoins only grows for a positive
	/// amount, so a negative howmuch lowers only the saved total.
	/// </summary>
	public void CardCoinsUp(GameObject card, int howmuch){// Karta Zisk coins
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel+1;
		StartCoroutine (sfxManager.CGupEffects ("C", howmuch, GameObject.Find("Cards Show Position").transform.position));
		int memory = PlayerPrefs.GetInt ("coins", 0);
		memory += howmuch;
		if (howmuch > 0) {
			gControl.gameCoins += howmuch;
		}
		PlayerPrefs.SetInt ("coins", memory);
		gControl.UpdateCoins ();
		card.GetComponent<Button> ().enabled = false;
		card.GetComponent<Card_Script> ().removeFromDeck = true;
	}
	
	/// <summary>
	/// Picks the tile power colour by exact card name, which depends on "(Clone)" having been
	/// removed from names. Each match adds 1 to that colour; any other name only plays the sound.
	/// </summary>
	public void CardTPUp(GameObject card){// Karta Prospech TP
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		card.GetComponent<Card_Script> ().CardPlayed ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel + 1;
		SoundsFX.Instance.Play ("magic01");
		if (card.name == "Card REDUP") {
			gControl.ChangeTPower ("TP Red", 1);
			StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
		} else if (card.name == "Card GREENUP") {//ChangeTPower si vyziada aj SFX,anim
			gControl.ChangeTPower ("TP Green", 1);
			StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
		} else if (card.name == "Card BLUEUP") {
			gControl.ChangeTPower ("TP Blue", 1);
			StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
		} else if (card.name == "Card YELLOWUP") {
			gControl.ChangeTPower ("TP Yellow", 1);
			StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
		}
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		card.GetComponent<Card_Script> ().removeFromDeck = true;
	}

	/// <summary>
	/// Counts cards that were played in this pass and are not flagged for removal, and needs at
	/// least one. The rest of the effect runs in the card's BackupCard coroutine.
	/// </summary>
	public void Backup(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		int cardsPlayed = 0;
		for (int i = 0; i < deck.Length; i++) {
			if (deck [i].GetComponent<Card_Script> ().cardWasPlayed && !deck [i].GetComponent<Card_Script> ().removeFromDeck) {
				cardsPlayed++;
			}
		}
		if (cardsPlayed > 0) {
			print ("Zahranych vlastnenych karet: " + cardsPlayed);
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			// An item card is recorded in the collection at index 30 and flagged for removal from
			// the run deck.
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 30);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			StartCoroutine(card.GetComponent<Card_Script>().BackupCard());
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}
	
	/// <summary>
	/// Sets attack and defense to the number systemTools.BiggestNumber returns for life, attack and
	/// defense, and sets life to that number capped at max. The values are assigned directly, and
	/// the Update calls afterwards pass 0 as the amount.
	/// </summary>
	public void Balance(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (gControl.playerLifeAmount > 0) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 33);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			int lifeSave = gControl.playerLifeAmount;
			int attackSave = gControl.pAValue;
			int deffSave = gControl.pDValue;
			int sameStat = gControl.systemTools.BiggestNumber (lifeSave, attackSave, deffSave);
			gControl.pAValue = sameStat;
			gControl.pDValue = sameStat;
			// Cap example: a result of 12 with max life 10 sets life to 10.
			if (gControl.playerLifeAmountMax >= sameStat) {
				gControl.playerLifeAmount = sameStat;
			} else {
				gControl.playerLifeAmount = gControl.playerLifeAmountMax;
			}
			gControl.UpdatePlayerLife ();
			gControl.UpdatePlayerAttack (0);
			gControl.UpdatePlayerDeffense (0);
			Instantiate(gControl.magicEffect, GameObject.Find("Life").transform);
			Instantiate(gControl.magicEffect, GameObject.Find("Attack").transform);
			Instantiate(gControl.magicEffect, GameObject.Find("Deffense").transform);
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}
	
	/// <summary>
	/// Discards the next deck card and grants tile powers by level: 0 → two random +1, 1 → four
	/// random +1, 2 → +1 to each of the four colours, 3 → +2 to each.
	/// </summary>
	public void CardShred(GameObject card){//Rozparad kariet
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		// Requires cardOnTop + 1 < deck.Length; with 10 cards, cardOnTop must be 8 or less.
		if (cardOnTop+1 < deck.Length) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 26);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			// The next undealt card is discarded in "shred" mode with a wait of 1.5 s, and
			// cardOnTop moves past it.
			NextCardDiscard (1.5f, "shred");
			SoundsFX.Instance.Play ("magic01");
			int randomTileP = 0;
			if (cLevel == 0) {
				for (int i = 2; i > 0; i--) {
					// The integer form of Random.Range excludes the upper bound, so this picks 1–4
					// evenly, one per colour. The same colour can come up more than once.
					randomTileP = UnityEngine.Random.Range (1, 5);
					if (randomTileP == 1) {
						gControl.ChangeTPower ("TP Red", 1);
						StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 2) {
						gControl.ChangeTPower ("TP Green", 1);
						StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 3) {
						gControl.ChangeTPower ("TP Blue", 1);
						StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 4) {
						gControl.ChangeTPower ("TP Yellow", 1);
						StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
					}
				}
			} else if (cLevel == 1) {
				for (int i = 4; i > 0; i--) {
					randomTileP = UnityEngine.Random.Range (1, 5);
					if (randomTileP == 1) {
						gControl.ChangeTPower ("TP Red", 1);
						StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 2) {
						gControl.ChangeTPower ("TP Green", 1);
						StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 3) {
						gControl.ChangeTPower ("TP Blue", 1);
						StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 4) {
						gControl.ChangeTPower ("TP Yellow", 1);
						StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
					}
				}
			} else if (cLevel == 2) {
				gControl.ChangeTPower ("TP Red", 1);
				StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Green", 1);
				StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Blue", 1);
				StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Yellow", 1);
				StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
			} else if (cLevel == 3) {
				gControl.ChangeTPower ("TP Red", 2);
				StartCoroutine (sfxManager.TPupEffects ("R", 2, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Green", 2);
				StartCoroutine (sfxManager.TPupEffects ("G", 2, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Blue", 2);
				StartCoroutine (sfxManager.TPupEffects ("B", 2, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Yellow", 2);
				StartCoroutine (sfxManager.TPupEffects ("Y", 2, GameObject.Find("Cards Show Position").transform.position));
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}
	
	/// <summary>
	/// Deals cLevel + 1 damage to the minion if present, otherwise to the living, visible boss.
	/// removeFromDeck is set on every successful play, item or not.
	/// </summary>
	public void DeadArm(GameObject card){//Zhnity soudruh
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;//DeadArm:
		if (!gControl.minion) {
			if (!gControl.monsterHidden && !gControl.monsterDead) {
				card.GetComponent<Card_Script> ().CardPlayed ();
				SoundsFX.Instance.Play ("plesk01");
				gControl.ChangeBossLife (-1 * (cLevel + 1), "");
			} else {
				card.GetComponent<Card_Script> ().IncorrectPlay ();
				return;
			}
		} else {
			card.GetComponent<Card_Script> ().CardPlayed ();
			SoundsFX.Instance.Play ("plesk01");
			gControl.ChangeMinionLife (-1 * (cLevel + 1), "");
		}
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		card.GetComponent<Card_Script> ().removeFromDeck = true;
		if (card.GetComponent<Card_Script> ().item) {
			IsItNewCard (card, 20);
			card.GetComponent<Card_Script> ().removeFromDeck = true;
		}
	}

	/// <summary>
	/// Costs 2 life and requires more than 2. Grants attack/defense by level: 0 → +1/+1, 1 → +1/+2,
	/// 2 → +2/+2, 3 → +3/+3; other levels grant nothing.
	/// </summary>
	public void EvilBlood(GameObject card){//Krv zradcu
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;//EvilBlood:
		print("cardLevel karty EvilBlood:" + cLevel);
		if (gControl.playerLifeAmount > 2) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 23);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			gControl.ChangePlayerLife (-2, "VAMPIRISE");
			int attckBuff = 0;
			int deffBuff = 0;
			if (cLevel == 0) {
				attckBuff = 1;
				deffBuff = 1;
			}else if(cLevel == 1){
				attckBuff = 1;
				deffBuff = 2; 
				}else if(cLevel == 2){
				attckBuff = 2;
				deffBuff = 2; 
				}else if(cLevel == 3){
				attckBuff = 3;
				deffBuff = 3; 
				}
			gControl.UpdatePlayerAttack (attckBuff);
			gControl.UpdatePlayerDeffense (deffBuff);
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Copies the boss's life, attack and defense onto the player, and requires a living, visible
	/// boss. Life is assigned without comparing it to the player's max.
	/// </summary>
	public void FairPlay(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (!gControl.monsterDead && !gControl.monsterHidden) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 31);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			gControl.playerLifeAmount = gControl.bossLifeAmount;
			gControl.pAValue = gControl.bAValue;
			gControl.pDValue = gControl.bDValue;
			gControl.UpdatePlayerLife ();
			gControl.UpdatePlayerAttack (0);
			gControl.UpdatePlayerDeffense (0);
			Instantiate(gControl.magicEffect, GameObject.Find("Life").transform);
			Instantiate(gControl.magicEffect, GameObject.Find("Attack").transform);
			Instantiate(gControl.magicEffect, GameObject.Find("Deffense").transform);
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Playable in every state. Heals by a share of current life: level 0 → 25%, at least 1; 1 →
	/// 50%, at least 2; 2 → 75%, at least 3; 3 → 100%, at least 4. Life 6 at level 1 heals 3,
	/// giving 9.
	/// </summary>
	public void GodMode(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		card.GetComponent<Card_Script> ().CardPlayed ();
		gControl.Transactions (card.name, false);
		card.GetComponent<Button> ().enabled = false;
		if (card.GetComponent<Card_Script> ().item) {
			IsItNewCard (card, 34);
			card.GetComponent<Card_Script> ().removeFromDeck = true;
		}
		float healValue = gControl.playerLifeAmount;
		if (cLevel == 0) {
			healValue *= 0.25f;
			if(healValue < 1){
				healValue = 1;
			}
		}else if(cLevel == 1){
			healValue *= 0.5f;
			if(healValue < 2){
				healValue = 2;
			}
		}else if(cLevel == 2){
			healValue *= 0.75f;
			if(healValue < 3){
				healValue = 3;
			}
		}else if(cLevel == 3){
			healValue *= 1f;
			if(healValue < 4){
				healValue = 4;
			}
		}
		// The heal is truncated to int and added to playerLifeAmount directly, without
		// ChangePlayerLife or playerLifeAmountMax.
		gControl.playerLifeAmount += (int)healValue;
		StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, (int)healValue, GameObject.Find("Cards Show Position").transform.position));
		Instantiate(gControl.magicEffect, GameObject.Find("Life").transform);
		gControl.UpdatePlayerLife ();
	}

	/// <summary>
	/// Turns on the healingSpree object, stores the card level in hSpreeLevel and clears poison. It
	/// is refused while reflectLevel is 1 or more or healingSpree is already active.
	/// </summary>
	public void HealingSpree(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;//Healing Spree
		print("cardLevel karty HealingSpree:" + cLevel);
		if (gControl.reflectLevel < 1 && !gControl.healingSpree.activeSelf) {//Reflection
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 32);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			gControl.healingSpree.SetActive (true);
			gControl.hSpreeLevel = cLevel;
			if(gControl.pPoisoned > 0){
				SoundsFX.Instance.Play ("heal01");
				gControl.pPoisoned = 0;
				gControl.poisonCounterText.text = "" + gControl.pPoisoned;
				gControl.poisonCounter.SetActive (false);
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Raises max life by 1 without changing current life, and requires life above 0.
	/// </summary>
	public void MaxLifeUp(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (gControl.playerLifeAmount > 0) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 27);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			gControl.playerLifeAmountMax += 1;
			gControl.UpdatePlayerLife ();
			BattlefieldInfoManager.Instance.CreateSmallText("+",GameObject.Find("Player Ico").transform.position);
			BattlefieldInfoManager.Instance.CreateSmallText("+",GameObject.Find("Life").transform.position);
			Instantiate(gControl.magicEffect, GameObject.Find("Life").transform);
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Needs a hired mercenary. Buffs by level: 0 → +1 attack; 1 → +1 attack, +1 defense; 2 → +2
	/// attack, +1 defense, +1 life; 3 → +2 attack, +2 defense, +2 life.
	/// </summary>
	public void MercenaryPlus(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (gControl.mercenary) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 24);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			if(cLevel == 0){
				gControl.UpdateMercenaryAttack(1);
			}else if(cLevel == 1){
				gControl.UpdateMercenaryAttack(1);
				gControl.UpdateMercenaryDeffense(1); 
			}else if(cLevel == 2){
				gControl.UpdateMercenaryAttack(2);
				gControl.UpdateMercenaryDeffense(1); 
				gControl.ChangeMercenaryLife(1, string.Empty); 
			}else if(cLevel == 3){
				gControl.UpdateMercenaryAttack(2);
				gControl.UpdateMercenaryDeffense(2); 
				gControl.ChangeMercenaryLife(2, string.Empty); 
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Requires a minion. Sets minion life to 0 directly and then calls MinionIsDead.
	/// </summary>
	public void MinionFatalKill(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (gControl.minion) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 28);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			gControl.minionLifeAmount = 0;
			gControl.UpdateMinionLife ();
			Instantiate(gControl.bleeding, GameObject.Find("Minion").transform);
			gControl.MinionIsDead ();
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Uses the same tile power table as CardShred, but requires the boss to be alive, visible and
	/// asleep (monsterSleep) and discards no card.
	/// </summary>
	public void NightShadow(GameObject card){//Nocny tien
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (!gControl.monsterDead && !gControl.monsterHidden && gControl.monsterSleep) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 25);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			SoundsFX.Instance.Play ("magic01");
			int randomTileP = 0;
			if (cLevel == 0) {
				for (int i = 2; i > 0; i--) {
					randomTileP = UnityEngine.Random.Range (1, 5);
					if (randomTileP == 1) {
						gControl.ChangeTPower ("TP Red", 1);
						StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 2) {
						gControl.ChangeTPower ("TP Green", 1);
						StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 3) {
						gControl.ChangeTPower ("TP Blue", 1);
						StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 4) {
						gControl.ChangeTPower ("TP Yellow", 1);
						StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
					}
				}
			} else if (cLevel == 1) {
				for (int i = 4; i > 0; i--) {
					randomTileP = UnityEngine.Random.Range (1, 5);
					if (randomTileP == 1) {
						gControl.ChangeTPower ("TP Red", 1);
						StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 2) {
						gControl.ChangeTPower ("TP Green", 1);
						StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 3) {
						gControl.ChangeTPower ("TP Blue", 1);
						StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
					} else if (randomTileP == 4) {
						gControl.ChangeTPower ("TP Yellow", 1);
						StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
					}
				}
			} else if (cLevel == 2) {
				gControl.ChangeTPower ("TP Red", 1);
				StartCoroutine (sfxManager.TPupEffects ("R", 1, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Green", 1);
				StartCoroutine (sfxManager.TPupEffects ("G", 1, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Blue", 1);
				StartCoroutine (sfxManager.TPupEffects ("B", 1, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Yellow", 1);
				StartCoroutine (sfxManager.TPupEffects ("Y", 1, GameObject.Find("Cards Show Position").transform.position));
			} else if (cLevel == 3) {
				gControl.ChangeTPower ("TP Red", 2);
				StartCoroutine (sfxManager.TPupEffects ("R", 2, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Green", 2);
				StartCoroutine (sfxManager.TPupEffects ("G", 2, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Blue", 2);
				StartCoroutine (sfxManager.TPupEffects ("B", 2, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangeTPower ("TP Yellow", 2);
				StartCoroutine (sfxManager.TPupEffects ("Y", 2, GameObject.Find("Cards Show Position").transform.position));
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Adds cLevel + 1 to the paralysis counter of the minion if present, otherwise of the living,
	/// visible boss, and loops its "Paralyzed" animation. The count builds up over repeated plays.
	/// </summary>
	public void Paralyze(GameObject card){//Paralyz
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (gControl.minion || (!gControl.monsterDead && !gControl.monsterHidden)) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 21);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			SoundsFX.Instance.Play ("spider01");
			if (gControl.minion) {
				gControl.minionParalyzedCounter.SetActive (true);
				gControl.minionParalyzed += cLevel + 1;
				gControl.minionParalyzedCounterText.text = "" + gControl.minionParalyzed;
				GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Paralyzed",true);
			} else if (!gControl.minion && !gControl.monsterDead && !gControl.monsterHidden) {
				gControl.bossParalyzedCounter.SetActive (true);
				gControl.bossParalyzed += cLevel + 1;
				gControl.bossParalyzedCounterText.text = "" + gControl.bossParalyzed;
				GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Paralyzed",true);
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Deals 1 damage at once and adds cLevel + 1 to the target's poison count, targeting the
	/// minion first and otherwise the boss.
	/// </summary>
	public void PoisonStab(GameObject card){//Bodnutie jedovou
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (gControl.minion || (!gControl.monsterDead && !gControl.monsterHidden)) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				print (card.name + "will be removed from deck.");
				IsItNewCard (card, 19);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			SoundsFX.Instance.Play ("poison01");
			if (gControl.minion) {
				gControl.ChangeMinionLife(-1, "stab");
				gControl.minionPoisonCounter.SetActive (true);
				gControl.minionPoisoned += cLevel + 1;
				gControl.minionPoisonCounterText.text = "" + gControl.minionPoisoned;
			} else if (!gControl.minion && !gControl.monsterDead && !gControl.monsterHidden) {
				gControl.ChangeBossLife(-1, "stab");
				gControl.bossPoisonCounter.SetActive (true);
				gControl.bossPoisoned += cLevel + 1;
				gControl.bossPoisonCounterText.text = "" + gControl.bossPoisoned;
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Exchanges the boss's attack and defense, so attack 5 and defense 2 become attack 2 and
	/// defense 5. The values are set directly and both labels are rewritten here.
	/// </summary>
	public void Swap(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script>().cardLevel;
		if (!gControl.monsterDead && !gControl.monsterHidden) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 22);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			int formerDef = gControl.bDValue;//Swap - Vymena
			int formerAtt = gControl.bAValue;
			Instantiate(gControl.itemsManager.magicCloud, gControl.bDeff.transform);
			Instantiate(gControl.itemsManager.magicCloud, gControl.bAttack.transform);
			SoundsFX.Instance.Play ("magic02");
			gControl.bDValue = formerAtt;
			gControl.bAValue = formerDef;
			BattlefieldInfoManager.Instance.CreateSmallText(""+gControl.bAValue, gControl.bAttack.transform.position);
			BattlefieldInfoManager.Instance.CreateSmallText(""+gControl.bDValue, gControl.bDeff.transform.position);
			gControl.bDeff.GetComponentInChildren<UnityEngine.UI.Text>().text = "" + gControl.bDValue;
			gControl.bAttack.GetComponentInChildren<UnityEngine.UI.Text>().text = "" + gControl.bAValue;
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Drains the mercenary into the player. Levels 0–2 take 1, 2 or 3 each of attack, defense and
	/// life, and level 3 takes all of them. Each amount is capped at what the mercenary has. Life
	/// is also capped at the player's missing life and is only taken when the player is below max.
	/// </summary>
	public void Wendigo(GameObject card){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
		int cLevel = card.GetComponent<Card_Script> ().cardLevel;
		if (gControl.mercenary) {
			card.GetComponent<Card_Script> ().CardPlayed ();
			gControl.Transactions (card.name, false);
			card.GetComponent<Button> ().enabled = false;
			if (card.GetComponent<Card_Script> ().item) {
				IsItNewCard (card, 29);
				card.GetComponent<Card_Script> ().removeFromDeck = true;
			}
			Instantiate(gControl.bleeding, GameObject.Find("Mercenary").transform);
			int attckBite = 0;
			int deffBite = 0;
			int lifeBite = 0;
			if (cLevel == 0) {
				attckBite = 1;
				deffBite = 1;
				lifeBite = 1;
			}else if(cLevel == 1){
				attckBite = 2;
				deffBite = 2; 
				lifeBite = 2;
			}else if(cLevel == 2){
				attckBite = 3;
				deffBite = 3; 
				lifeBite = 3;
			}else if(cLevel == 3){
				attckBite = gControl.merAValue;
				deffBite = gControl.merDValue; 
				lifeBite = gControl.merLifeAmount;
			}
			if (attckBite > gControl.merAValue) {
				attckBite = gControl.merAValue;
			}
			if (deffBite > gControl.merDValue) {
				deffBite = gControl.merDValue;
			}
			if (lifeBite > gControl.merLifeAmount) {
				lifeBite = gControl.merLifeAmount;
			}
			print ("attckBite:" + attckBite + " deffBite:" + deffBite + " lifeBite:" + lifeBite);
			if (lifeBite > 0 && gControl.playerLifeAmount < gControl.playerLifeAmountMax) {
				// Example: level 1 with the player at 8/10 gives lifeBite min(2, 2) = 2; at 9/10
				// it drops to 1.
				int toFull = gControl.playerLifeAmountMax - gControl.playerLifeAmount;
				if (toFull < lifeBite) {
					lifeBite = toFull;
				}
				StartCoroutine (sfxManager.HADeffects ("H", gControl.playerIco, lifeBite, GameObject.Find("Cards Show Position").transform.position));
				gControl.ChangePlayerLife (lifeBite, "");
				gControl.ChangeMercenaryLife (-lifeBite, "VAMPIRISE");
			}
			if (attckBite > 0) {
				StartCoroutine (sfxManager.HADeffects ("A", gControl.playerIco, attckBite, GameObject.Find("Cards Show Position").transform.position));
				gControl.UpdatePlayerAttack (attckBite);
				// Attack is lowered on merAValue directly and its label is rewritten here, while
				// defense goes through UpdateMercenaryDeffense with a negative amount.
				gControl.merAValue -= attckBite;
				BattlefieldInfoManager.Instance.CreateSmallText(""+attckBite, gControl.merAttack.transform.position);
				gControl.merAttack.GetComponentInChildren<UnityEngine.UI.Text>().text = "" + gControl.merAValue;
			}
			if (deffBite > 0) {
				StartCoroutine (sfxManager.HADeffects ("D", gControl.playerIco, deffBite, GameObject.Find("Cards Show Position").transform.position));
				gControl.UpdatePlayerDeffense (deffBite);
				gControl.UpdateMercenaryDeffense (-deffBite);
			}
		} else {
			card.GetComponent<Card_Script> ().IncorrectPlay ();
		}
	}

	/// <summary>
	/// Burns the four hand slots in order 1–4 and refills each one from the deck. Flames and ash
	/// only appear over cards still unplayed; a slot whose card was played is just cleared and
	/// refilled.
	/// </summary>
	public  void DiscardHand(){
		SoundsFX.Instance.Play ("burning01");
		if(!deck [cardOnPos1].GetComponent<Card_Script> ().cardWasPlayed){
			Instantiate (sfxManager.ash01, cardPosition1.transform);
			GameObject fl = Instantiate (sfxManager.flames01, cardPosition1.transform);
			fl.transform.localScale = fl.transform.localScale * 2f;
		}
		deck[cardOnPos1].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos1].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos1].transform.position = cardsHideout.transform.position;
		NextDeckCard (1);
		
		if(!deck [cardOnPos2].GetComponent<Card_Script> ().cardWasPlayed){
			Instantiate (sfxManager.ash01, cardPosition2.transform);
			GameObject fl = Instantiate (sfxManager.flames01, cardPosition2.transform);
			fl.transform.localScale = fl.transform.localScale * 2f;
		}
		deck[cardOnPos2].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos2].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos2].transform.position = cardsHideout.transform.position;
		NextDeckCard (2);

		if(!deck [cardOnPos3].GetComponent<Card_Script> ().cardWasPlayed){
			Instantiate (sfxManager.ash01, cardPosition3.transform);
			GameObject fl = Instantiate (sfxManager.flames01, cardPosition3.transform);
			fl.transform.localScale = fl.transform.localScale * 2f;
		}
		deck[cardOnPos3].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos3].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos3].transform.position = cardsHideout.transform.position;
		NextDeckCard (3);

		if(!deck [cardOnPos4].GetComponent<Card_Script> ().cardWasPlayed){
			Instantiate (sfxManager.ash01, cardPosition4.transform);
			GameObject fl = Instantiate (sfxManager.flames01, cardPosition4.transform);
			fl.transform.localScale = fl.transform.localScale * 2f;
		}
		deck[cardOnPos4].GetComponent<Card_Script> ().cardWasPlayed = true;
		deck[cardOnPos4].GetComponent<Card_Script> ().cardPosition = 0;
		deck[cardOnPos4].transform.position = cardsHideout.transform.position;
		NextDeckCard (4);
	}

	/// <summary>
	/// Starts a new pass through the deck: drops flagged cards, shuffles the rest, gives each
	/// card's button its new index and deals the first four, then shows the hero skill.
	/// </summary>
	public void ShuffleDeck(){
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
//	zamiesam dupecku
//	kazdej karcte priradim jej poradie, aby som mohol tahat vsetky v poradi
		int newDeckLength = 0;
		// newDeckLength counts the cards without removeFromDeck. The flagged cards are destroyed
		// in the next loop and left out of the new array.
		for(int i = 0; i < deck.Length; i++){
			newDeckLength++;
			if (deck [i].GetComponent<Card_Script> ().removeFromDeck) {
				newDeckLength--;
			}
		}
		GameObject[] prepareDeck = new GameObject[newDeckLength];
		int getthere = 0;
		for (int i = 0; i < deck.Length; i++) {
			if (!deck [i].GetComponent<Card_Script> ().removeFromDeck) {
				prepareDeck [getthere] = deck [i];
				getthere++;
			} else {
				Destroy (deck [i]);
			}
		}
		deck = prepareDeck;
		// Fisher–Yates shuffle. The integer Random.Range excludes its upper bound, so j runs 0..i
		// and a card may stay where it is.
		for (int i = deck.Length-1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0,i + 1);
			GameObject tempCard = deck[i];
			deck[i] = deck[j];
			deck[j] = tempCard;
		}
		for(int i = 0;i < deck.Length;i++){
			if (deck [i] != null) {
				// AddButtListener is given the card's new index in deck after the shuffle.
				deck [i].GetComponent<Card_Script> ().AddButtListener (i);
				deck [i].transform.position = cardsHideout.transform.position;
				deck [i].GetComponent<Card_Script> ().cardWasPlayed = false;
			}else{
				print("NECO JE V RITI!");
			}
		}
		// The first four cards go to slots 1–4 with delays of 0, 0.1, 0.2 and 0.3 s, and their
		// indices are stored in cardOnPos1–4.
		for (int i = 0; i < deck.Length; i++) {
			deck [i].GetComponent<Button> ().enabled = true;
			if(i == 0){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0f, cardPosition1.transform.position, 1);
				cardOnPos1 = i;
			}else if(i == 1){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0.1f, cardPosition2.transform.position, 2);
				cardOnPos2 = i;
			}else if(i == 2){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0.2f, cardPosition3.transform.position, 3);
				cardOnPos3 = i;
			}else if(i == 3){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0.3f, cardPosition4.transform.position, 4);
				cardOnPos4 = i;
			}
		}
		StartCoroutine(gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().UnblockAfterTime (1.0f));
		// Dealing used indices 0–3, so the next draw is index 4.
		cardOnTop = 4;
		StartCoroutine (GameObject.Find ("Heroes Skill Manager").GetComponent<heroes_skill_manager> ().ShowHeroSkill ());
	}

	/// <summary>
	/// Same packing, shuffle and deal as ShuffleDeck, but without blocking input, the timed unblock
	/// or the hero skill display.
	/// </summary>
	public void ReshuffleBackup(){
		int newDeckLength = 0;
		for(int i = 0; i < deck.Length; i++){
			newDeckLength++;
			if (deck [i].GetComponent<Card_Script> ().removeFromDeck) {
				newDeckLength--;
			}
		}
		GameObject[] prepareDeck = new GameObject[newDeckLength];
		int getthere = 0;
		for (int i = 0; i < deck.Length; i++) {
			if (!deck [i].GetComponent<Card_Script> ().removeFromDeck) {
				prepareDeck [getthere] = deck [i];
				getthere++;
			} else {
				Destroy (deck [i]);
			}
		}
		deck = prepareDeck;
		for (int i = deck.Length-1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0,i + 1);
			GameObject tempCard = deck[i];
			deck[i] = deck[j];
			deck[j] = tempCard;
		}
		for(int i = 0;i < deck.Length;i++){
			if (deck [i] != null) {
				deck [i].GetComponent<Card_Script> ().AddButtListener (i);
				deck [i].transform.position = cardsHideout.transform.position;
				deck [i].GetComponent<Card_Script> ().cardWasPlayed = false;
			}else{
				print("NECO JE V RITI!");
			}
		}
		for (int i = 0; i < deck.Length; i++) {
			deck [i].GetComponent<Button> ().enabled = true;
			if(i == 0){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0f, cardPosition1.transform.position, 1);
				cardOnPos1 = i;
			}else if(i == 1){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0.1f, cardPosition2.transform.position, 2);
				cardOnPos2 = i;
			}else if(i == 2){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0.2f, cardPosition3.transform.position, 3);
				cardOnPos3 = i;
			}else if(i == 3){
				deck[i].GetComponent<Card_Script>().MoveCard(false, 0.3f, cardPosition4.transform.position, 4);
				cardOnPos4 = i;
			}
		}
		cardOnTop = 4;
	}

	/// <summary>
	/// Reshuffles the cards not yet played, hand and undealt together, while played cards keep
	/// their positions. The cards now at the stored slot indices are then moved into slots 1–4.
	/// </summary>
	public void ShuffleRestOfDeck(){
		sorcererSkill.SetActive (false);
		gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();

		int newDeckLength = (deck.Length - cardOnTop);
		if (newDeckLength > 0) {	//pokial je v dupecke este nieco pred miesanim, inak to nema ani zmysel
			newDeckLength += 4;
		}
		// The count reaches 5 or more only when at least one card is undealt. With none undealt,
		// newDeckLength stays 0 and nothing is reshuffled.
		if (newDeckLength >= 5) {
			GameObject[] prepareDeck = new GameObject[newDeckLength];
			int getthere = 0;
			for (int i = 0; i < deck.Length; i++) {
				// Every card, played or not, is parked at cardsHideout first, and unplayed cards
				// lose their slot number.
				deck [i].transform.position = cardsHideout.transform.position;
				if (!deck [i].GetComponent<Card_Script> ().cardWasPlayed) {
					deck [i].GetComponent<Card_Script> ().cardPosition = 0;
					prepareDeck [getthere] = deck [i];
					getthere++;
				}
			}
			for (int i = prepareDeck.Length - 1; i > 0; i--) {//zamiesanie
				// Here j runs 0..i-1 because the upper bound is excluded, so each step swaps with
				// a strictly earlier card.
				int j = UnityEngine.Random.Range (0, i);
				GameObject tempCard = prepareDeck [i];
				prepareDeck [i] = prepareDeck [j];
				prepareDeck [j] = tempCard;
			}
			getthere = 0;
			// Writes the shuffled cards back, in order, into the positions that held unplayed
			// cards, so played cards keep their indices.
			for (int i = 0; i < deck.Length; i++) {
				if (!deck [i].GetComponent<Card_Script> ().cardWasPlayed) {
					deck [i] = prepareDeck [getthere];
					getthere++;
				}
			}
			// The stored cardOnPos indices are reused, so whichever cards now sit at those indices
			// move into slots 1–4.
			for (int i = 0; i < 4; i++) {
				if (i == 0) {
					deck [cardOnPos1].GetComponent<Card_Script> ().MoveCard (false, 0f, cardPosition1.transform.position, 1);
				} else if (i == 1) {
					deck [cardOnPos2].GetComponent<Card_Script> ().MoveCard (false, 0.1f, cardPosition2.transform.position, 2);
				} else if (i == 2) {
					deck [cardOnPos3].GetComponent<Card_Script> ().MoveCard (false, 0.2f, cardPosition3.transform.position, 3);
				} else if (i == 3) {
					deck [cardOnPos4].GetComponent<Card_Script> ().MoveCard (false, 0.3f, cardPosition4.transform.position, 4);
				}
			}
			StartCoroutine (gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().UnblockAfterTime (1.0f));
		}
	}

	/// <summary>
	/// Shuffles only deck from cardOnTop onward and leaves dealt cards untouched; at least two
	/// undealt cards are needed.
	/// </summary>
	public void ShuffleUndealed(){
		
		int newDeckLength = deck.Length-(cardOnTop);
		if (newDeckLength > 1) {	//v tomto pripade zamiesavame so vsetkymi neodkrytymi kartami
			GameObject[] prepareDeck = new GameObject[newDeckLength];
			int getthere = 0;
			for (int i = cardOnTop; i < deck.Length; i++) {
				prepareDeck [getthere] = deck [i];
				getthere++;
			}
			for (int i = prepareDeck.Length - 1; i > 0; i--) {//zamiesanie
				// As in ShuffleRestOfDeck, j stays below i, so each step swaps with an earlier
				// card.
				int j = UnityEngine.Random.Range (0, i);
				GameObject tempCard = prepareDeck [i];
				prepareDeck [i] = prepareDeck [j];
				prepareDeck [j] = tempCard;
			}
			getthere = 0;
			for (int i = cardOnTop; i < deck.Length; i++) {
				deck [i] = prepareDeck [getthere];
				getthere++;
			}
		}
	}

	/// <summary>
	/// Deals deck[cardOnTop] into the given slot (1–4), makes it clickable again and records its
	/// index. Once the deck is used up, nothing is dealt, and for the sorcerer sorcererSkill is
	/// hidden.
	/// </summary>
	public void NextDeckCard(int position){//dam kartu s urcitou poziciou na k ruke
		if(cardOnTop < deck.Length){
			deck[cardOnTop].GetComponent<Button> ().enabled = true;
			deck[cardOnTop].GetComponent<Image> ().raycastTarget = true;
			if (position == 1) {
				deck [cardOnTop].GetComponent<Card_Script> ().MoveCard (false, 0f, cardPosition1.transform.position, 1);
				cardOnPos1 = cardOnTop;
			} else if (position == 2) {
				deck [cardOnTop].GetComponent<Card_Script> ().MoveCard (false, 0f, cardPosition2.transform.position, 2);	
				cardOnPos2 = cardOnTop;
			} else if (position == 3) {
				deck [cardOnTop].GetComponent<Card_Script> ().MoveCard (false, 0f, cardPosition3.transform.position, 3);	
				cardOnPos3 = cardOnTop;
			} else if (position == 4) {
				deck [cardOnTop].GetComponent<Card_Script> ().MoveCard (false, 0f, cardPosition4.transform.position, 4);	
				cardOnPos4 = cardOnTop;
			}
			cardOnTop += 1;
		}else{
			if (gControl.heroType == "sorcerer") {
				sorcererSkill.SetActive (false);
			}
		}
	} 

	/// <summary>
	/// Moves the next card to the discard without dealing it. The card is marked played, loses its
	/// slot and clicks, and its CardToDiscard coroutine receives waitTime and how.
	/// </summary>
	public void NextCardDiscard(float waitTime, string how){
		if (cardOnTop < deck.Length) {
			deck [cardOnTop].GetComponent<Button> ().enabled = false;
			deck [cardOnTop].GetComponent<Card_Script> ().cardWasPlayed = true;
			deck [cardOnTop].GetComponent<Card_Script> ().cardPosition = 0;
			deck[cardOnTop].GetComponent<Image> ().raycastTarget = false;
			StartCoroutine (deck [cardOnTop].GetComponent<Card_Script> ().CardToDiscard (waitTime, how));
			cardOnTop += 1;
		}else{
			if (gControl.heroType == "sorcerer") {
				sorcererSkill.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Previews the next card by showing an unclickable copy; deck and cardOnTop stay unchanged.
	/// The thief skill object is hidden whether or not a card remains.
	/// </summary>
	public void NextCardShow(){
		if (cardOnTop < deck.Length) {
			GameObject.Find ("Heroes Skill Manager").GetComponent<heroes_skill_manager> ().skillThief.SetActive (false);
			gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script> ().Block ();
			GameObject showCard = Instantiate (deck [cardOnTop], this.transform);
			showCard.GetComponent<Button> ().enabled = false;
			showCard.GetComponent<Card_Script> ().cardWasPlayed = true;
			showCard.GetComponent<Card_Script> ().cardPosition = 0;
			showCard.GetComponent<Image> ().raycastTarget = false;
			SoundsFX.Instance.Play ("magic01");
			print (showCard.name);
			StartCoroutine (showCard.GetComponent<Card_Script> ().ShowNextCard ());
		} else {//odchyt
			GameObject.Find ("Heroes Skill Manager").GetComponent<heroes_skill_manager> ().skillThief.SetActive (false);
		}
	}

	/// <summary>
	/// Appends newCard at the end of deck and prepares it like a card built in CManagerStart. It
	/// then shuffles the undealt part, so the new card can end up anywhere among the undealt cards.
	/// </summary>
	public void AddCardToDeck(GameObject newCard){
		int pom = deck.Length;
		GameObject[] tempDeck = new GameObject[pom+1];
		for (int i = 0; i < deck.Length; i++) {
			tempDeck [i] = deck [i];
		}
		tempDeck [tempDeck.Length - 1] = newCard;
		deck = tempDeck;
		deck [deck.Length - 1].transform.position = cardsHideout.transform.position;
		deck [deck.Length - 1].name = deck [deck.Length - 1].name.Replace ("(Clone)", string.Empty);
		deck [deck.Length - 1].GetComponent<Card_Script> ().AddButtListener (deck.Length - 1);
		deck [deck.Length - 1].GetComponent<Card_Script> ().cardWasPlayed = false;
		ShuffleUndealed ();
	}

	/// <summary>
	/// Returns true for any card.
	/// </summary>
	public bool IsInteractable (GameObject card){
		return true;
	}
	/// <summary>
	/// Returns the fixed string "DESCRIPTION" for any name.
	/// </summary>
	public string CardDescription(string cName){
		return "DESCRIPTION";
	}

	/// <summary>
	/// Writes the character with code `to` at position id of a saved card string and stores it.
	/// Kind "deck" picks the current hero's deck key, with cardsDeck1 as the default; "collection1"
	/// and "collection2" pick the collection keys. For example, to = 49 writes '1'. Card level
	/// displays are rebuilt afterwards.
	/// </summary>
	public void ChangeCardStatus(string kind, int id, int to){
		string deckTemp = string.Empty;
		string deckKey = "cardsDeck1";
		if (kind == "deck" && gControl.heroType == "barbar") {
			deckTemp = PlayerPrefs.GetString ("cardsDeck1");
		}
		if (kind == "deck" && gControl.heroType == "thief") {
			deckTemp = PlayerPrefs.GetString ("cardsDeck2");
			deckKey = "cardsDeck2";
		}
		if (kind == "deck" && gControl.heroType == "sorcerer") {
			deckTemp = PlayerPrefs.GetString ("cardsDeck3");
			deckKey = "cardsDeck3";
		}
		// For the collection kinds this test fails, so the else-if branches below load the
		// collection string.
		if (kind == "deck" && gControl.heroType == "paladin") {
			deckTemp = PlayerPrefs.GetString ("cardsDeck4");
			deckKey = "cardsDeck4";
		}else if(kind == "collection1"){
			deckTemp = PlayerPrefs.GetString ("cardsColl1");
		}else if(kind == "collection2"){
			deckTemp = PlayerPrefs.GetString ("cardsColl2");
		}
		StringBuilder sb = new StringBuilder (deckTemp);
		// id must lie inside the string, or the StringBuilder indexer throws.
		sb [id] = (char)to;
		deckTemp = sb.ToString ();
		if (kind == "deck") {
			PlayerPrefs.SetString (deckKey, deckTemp);
		}else if(kind == "collection1"){
			PlayerPrefs.SetString ("cardsColl1", deckTemp);
		}else if(kind == "collection2"){
			PlayerPrefs.SetString ("cardsColl2", deckTemp);
		}
		SetCardLevels ();
	}
	/// <summary>
	/// Card code of a deck character: its character code minus 48, so '0' → 0, '5' → 5 and ':' →
	/// 10.
	/// </summary>
	public int NumberOfCard(char pismeno){
		int code = pismeno;
		return (code - 48);
	}
	/// <summary>
	/// Destroys every object tagged "cardlevel", then asks each deck card to rebuild its level
	/// display.
	/// </summary>
	public void SetCardLevels(){
		GameObject[] cardLevels = GameObject.FindGameObjectsWithTag ("cardlevel");
		for (int i = 0; i < cardLevels.Length; i++) {
			Destroy (cardLevels [i]);
		}
		for (int i = 0; i < deck.Length; i++) {
			deck [i].GetComponent<Card_Script> ().CardLevel ();
		}
	}
	/// <summary>
	/// Checks position cardID of the "cardsColl1" string. If that character is '0', it shows a copy
	/// of the card under "Game UI" with its CardNowOwned coroutine, writes '1' at that position and
	/// returns true. Otherwise it returns false and changes nothing.
	/// </summary>
	public bool IsItNewCard(GameObject card, int cardID){
		bool newCard = false;
		if (PlayerPrefs.GetString ("cardsColl1")[cardID] == '0') {
			GameObject iAmNew = Instantiate(card, GameObject.Find("Game UI").transform);
			StartCoroutine(iAmNew.GetComponent<Card_Script> ().CardNowOwned());
			ChangeCardStatus ("collection1", cardID, 49);
			newCard = true;
		}
		return newCard;
	}

	/// <summary>
	/// Only "trashcanbite" is handled: it plays a bite sound and spawns the trash can animation
	/// under "Drop Card Position", which is destroyed when "Bite1" completes.
	/// </summary>
	public void StartAnim(string whichAnim){
		if (whichAnim == "trashcanbite") {
			SoundsFX.Instance.Play ("bite01");
			GameObject animObject = Instantiate(trashCanAnim, GameObject.Find ("Drop Card Position").transform);
			animObject.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"Bite1",false).Complete += delegate(Spine.TrackEntry e) {
				Destroy(animObject);
			};
		}
	}

	/// <summary>
	/// Coroutine overload of CoinsUp. It adds a given number of coins to the saved total, shows the
	/// gain as text, and spawns coin effects separated by random waits of up to 0.2 s.
	/// </summary>
	public IEnumerator CoinsUp(int coins)
	{	//efekt pigy
		if (coins > 0) {
			gControl.gameCoins += coins;
		}
		int allCoins = PlayerPrefs.GetInt ("coins", 0);
		allCoins += coins;
		PlayerPrefs.SetInt ("coins", allCoins);
		gControl.UpdateCoins ();
		BattlefieldInfoManager.Instance.CreateSmallText("+" + coins, GameObject.Find("Cards Show Position").transform.position);
		BattlefieldInfoManager.Instance.CreateSmallText("+" + coins, GameObject.Find("CoinIco").transform.position);
		SoundsFX.Instance.Play ("chestopen01");
		int coinsReal = coins;	//realny pocet coinsov
		if (coins > 3) {				//efekt mincí len v poctu 3, alebo aj menej
			coins = 3;
		}
		for (int i = 1; i <= coins; i++) {	//(max 3) efekt coins
			Instantiate(coin, GameObject.Find("CoinIco").transform);//Vytvor objekt mince
			SoundsFX.Instance.Play ("coin01");
			yield return new WaitForSeconds (UnityEngine.Random.Range (0.0f, 0.2f));
		}
		// Example: 7 coins produce three coin effects and then "+7" here. The text is placed at
		// the object named "Card COINSUP", so that object must exist in the scene.
		BattlefieldInfoManager.Instance.CreateSmallText("+" + coinsReal, GameObject.Find("Card COINSUP").transform.position);//textovy
		yield return null;
	}
}
