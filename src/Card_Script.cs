/*
 * Drives one card object. It reads the card's upgrade level from a saved digit string, adds level
 * overlays and price badges, and wires its button to the matching Cards_Manager action by
 * GameObject name. It also animates the card between hideout, hand, center and discard using
 * frame-by-frame coroutines. Start finds the managers by object name for the active scene, then
 * calls CardLevel, which calls PriceOfCard and through it DifferentPriceByLevels. In play,
 * MoveCard, CardPlayed, IncorrectPlay and BackupCard start coroutines that move the card, and
 * several of those end by calling Unblock on the game controller's blocking canvas. Many steps
 * move a fixed fraction per frame, so their speed depends on frame rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

/// <summary>
/// Each instance is one card. The scene object's name selects which action it triggers and which
/// price table applies, so renaming a card object changes how it behaves.
/// </summary>
public class Card_Script : MonoBehaviour {

	public bool item;
	/// <summary>
	/// Target point for BackupCard's shuffle, written on every remaining deck card and on this card
	/// before they move.
	/// </summary>
	public Vector3 randomPosition;
	public GameObject levelUpButton;
	public Game_Controller gControl;
	public Cards_Manager cardManager;
	public CardCollectionManager cCManager;
	public GameObject glassHours;
	public GameObject fireworks01;
	public GameObject dust;
	/// <summary>
	/// One-based index into the saved "cardsColl1" string, so cardID 1 reads character 0. The value
	/// 666 skips the saved level lookup and can never be levelled.
	/// </summary>
	public int cardID;
	/// <summary>
	/// Hand slot 1 to 4 that IncorrectPlay snaps back to. CardToCenter and BackupCard set it to 0
	/// once the card leaves the hand.
	/// </summary>
	public int cardPosition;
	public bool cardWasPlayed;
	/// <summary>
	/// BackupCard skips deck cards with this set.
	/// </summary>
	public bool removeFromDeck;
	public Quaternion originalRotation;
	/// <summary>
	/// Handle to the most recent HideCard coroutine, kept so MoveCard can stop it.
	/// </summary>
	IEnumerator hiding;
	/// <summary>
	/// Scale captured in Start. The animations scale relative to it and restore it when they
	/// finish.
	/// </summary>
	public Vector3 originalSize;
	/// <summary>
	/// Overlay prefabs added as children for saved levels 1 to 3.
	/// </summary>
	public GameObject cardLevel1;
	public GameObject cardLevel2;
	public GameObject cardLevel3;
	/// <summary>
	/// Ranges 0 to 3, derived from the saved digit ('1' gives 0, '4' gives 3). It selects the
	/// upgrade cost and the price table row.
	/// </summary>
	public int cardLevel;
	/// <summary>
	/// Gem cost to upgrade from level 0, 1 and 2 respectively.
	/// </summary>
	public int level1Price = 100;
	public int level2Price = 500;
	public int level3Price = 1000;
	/// <summary>
	/// Per-currency costs filled by PriceOfCard. Only positive values get a badge in CardLevel.
	/// </summary>
	public int priceGems;
	public int priceCoins;
	public int priceRed;
	public int priceYellow;
	public int priceBlue;
	public int priceGreen;
	/// <summary>
	/// Badge prefabs whose child Text shows the matching price.
	/// </summary>
	public GameObject goGemPrice;
	public GameObject goCoinsPrice;
	public GameObject goRedPrice;
	public GameObject goYellowPrice;
	public GameObject goBluePrice;
	public GameObject goGreenPrice;

	void Start () {
		// The baseline is identity rather than the current rotation, so every reset puts the card
		// upright.
		originalRotation = Quaternion.identity;
		originalSize = transform.localScale;

		// Managers are looked up by exact object name, which must exist in that scene. In other
		// scenes these fields keep whatever the inspector assigned.
		if (SceneManager.GetActiveScene().name == "Game") {
			cardManager = GameObject.Find ("Cards Manager").GetComponent<Cards_Manager> ();
			gControl = GameObject.Find ("Game Controller").GetComponent<Game_Controller> ();
		}
		if (SceneManager.GetActiveScene().name == "Menu") {
			cCManager = GameObject.Find ("Card Collection Manager").GetComponent<CardCollectionManager> ();
			DeckButtListener (cardID);
		}
		CardLevel ();
	}

	public void CardLevel () {
		// In the Tutorial scene the saved level is not read, so cardLevel keeps its inspector
		// value, but price badges are still created. Calling this again adds another set of
		// children, since nothing is removed first.
		if (SceneManager.GetActiveScene ().name != "Tutorial") {
			int i = cardID - 1;
			if (cardID != 666) {
				// Every branch reads the same character. For example, with cardID 3 and a third
				// character of '3', cardLevel becomes 2 and the cardLevel2 overlay is added. Any
				// character other than '1' to '4' leaves cardLevel unchanged and adds no overlay.
				// The string must hold at least cardID characters, or the index throws.
				if (PlayerPrefs.GetString ("cardsColl1") [i] == '1') {
					cardLevel = 0;
				} else if (PlayerPrefs.GetString ("cardsColl1") [i] == '2') {
					cardLevel = 1;
					Instantiate (cardLevel1, transform);
				} else if (PlayerPrefs.GetString ("cardsColl1") [i] == '3') {
					cardLevel = 2;
					Instantiate (cardLevel2, transform);
				} else if (PlayerPrefs.GetString ("cardsColl1") [i] == '4') {
					cardLevel = 3;
					Instantiate (cardLevel3, transform);
				}
			}
		}
		// Instantiate Card Prices
		PriceOfCard();
		// Badges are parented to the card in this fixed order: gems, coins, red, yellow, blue,
		// green.
		if (priceGems > 0) {
			GameObject gemPrice = Instantiate (goGemPrice, transform);
			Text txt = gemPrice.GetComponentInChildren<Text>();
			txt.text = ""+priceGems;
		}
		if (priceCoins > 0) {
			GameObject coinsPrice = Instantiate (goCoinsPrice, transform);
			Text txt = coinsPrice.GetComponentInChildren<Text>();
			txt.text = ""+priceCoins;
		}
		if (priceRed > 0) {
			GameObject redPrice = Instantiate (goRedPrice, transform);
			Text txt = redPrice.GetComponentInChildren<Text>();
			txt.text = ""+priceRed;
		}
		if (priceYellow > 0) {
			GameObject yellowPrice = Instantiate (goYellowPrice, transform);
			Text txt = yellowPrice.GetComponentInChildren<Text>();
			txt.text = ""+priceYellow;
		}
		if (priceBlue > 0) {
			GameObject bluePrice = Instantiate (goBluePrice, transform);
			Text txt = bluePrice.GetComponentInChildren<Text>();
			txt.text = ""+priceBlue;
		}
		if (priceGreen > 0) {
			GameObject greenPrice = Instantiate (goGreenPrice, transform);
			Text txt = greenPrice.GetComponentInChildren<Text>();
			txt.text = ""+priceGreen;
		}
	}

	// Next Card Level
	public int NextLevelPrice () {
		// Maps the current level to the gem cost of the next one. With the default prices, 0 gives
		// 100, 1 gives 500 and 2 gives 1000; level 3 or any other value returns 0.
		if (cardLevel == 0) {
			return level1Price;
		} else if (cardLevel == 1) {
			return level2Price;
		} else if (cardLevel == 2) {
			return level3Price;
		} else {
			return 0; // max level
		}
	}

	// Can Upgrade the Card?
	public bool CouldBeLeveled() {
		// Compares the saved gem balance with the cost for the current cardLevel. Level 3, any
		// other level, or cardID 666 returns false. It only reports; LevelUpCard itself does not
		// check the balance.
		if (cardID != 666) {
			if (cardLevel == 0 && (PlayerPrefs.GetInt ("gems") >= level1Price)) {
				return true;
			} else if (cardLevel == 1 && (PlayerPrefs.GetInt ("gems") >= level2Price)) {
				return true;
			} else if (cardLevel == 2 && (PlayerPrefs.GetInt ("gems") >= level3Price)) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	// Level Up Card
	public void LevelUpCard() {
		// Works from the saved character rather than from cardLevel, and does not change cardLevel
		// or add an overlay itself. Example: a saved '2' with 700 gems leaves 200 gems and passes
		// the code of '3' on. It uses gControl and cardManager, which Start fills only in the Game
		// scene unless the inspector sets them.
		SoundsFX.Instance.Play ("collect01");
		SoundsFX.Instance.Play ("magic01");
		Instantiate (fireworks01, transform);
		string cardsState = PlayerPrefs.GetString ("cardsColl1");
		int cardIndex = cardID - 1;
		char levelChar = cardsState [cardIndex];
		int gemsLeft = PlayerPrefs.GetInt ("gems");
		// '0' is treated like '1': both pay level1Price, and '0' is first raised to '1', so the
		// value passed on is the code of '2'. A saved '4' costs nothing.
		if (levelChar == '0' || levelChar == '1') {
			levelChar = '1';
			gemsLeft -= level1Price;
		} else if (levelChar == '2') {
			gemsLeft -= level2Price;
		} else if (levelChar == '3') {
			gemsLeft -= level3Price;
		} else if (levelChar == '4') {
		}
		// The deduction is written straight to PlayerPrefs, with no lower bound applied here.
		PlayerPrefs.SetInt ("gems", gemsLeft);
		// upd text
		gControl.UpdateGems();
		// Level
		int tmp_lvl = levelChar;
		// tmp_lvl holds the character's UTF-16 code, not its digit value, so adding 1 gives the
		// code of the next digit character: '2' (50) becomes 51, the code of '3'.
		tmp_lvl += 1;

		// The index is passed in the same zero-based form used to read cardsState.
		cardManager.ChangeCardStatus ("collection1", cardIndex, tmp_lvl);
	}

	// Add Buttons Listener
	public void AddButtListener (int id) {
		// Clearing first stops repeated calls from stacking handlers. Each check is a separate if
		// on the exact GameObject name, so a name that matches none leaves the button with no
		// listener. The id parameter is not read. The lambdas read cardManager when clicked, so it
		// must be set by then.
		GetComponent<Button> ().onClick.RemoveAllListeners ();

		if (name == "Card TEST") {
			print ("Adding listener to TEST card.");
			GetComponent<Button> ().onClick.AddListener (() => cardManager.CardTest (this.gameObject));
		}
		if (name == "Card ATTACK") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Attack (this.gameObject));
		}
		if (name == "Card FIREBALL") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Fireball (this.gameObject));
		}
		if (name == "Card MAGIC SHIELD") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.MagicShield (this.gameObject));
		}
		if (name == "Card MAGNET") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Magnet (this.gameObject));
		}
		if (name == "Card DETECTION") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Detection (this.gameObject));
		}
		if (name == "Card SLEEP") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Sleep (this.gameObject));
		}
		if (name == "Card REGENERATION") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Regeneration (this.gameObject));
		}
		if (name == "Card VAMPIRISE") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Vampirise (this.gameObject));
		}
		if (name == "Card BASE") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Base (this.gameObject));
		}
		if (name == "Card MERCENARY") {
			GetComponent<Button> ().onClick.AddListener (() => cardManager.Mercenary (this.gameObject));
		}
		if (name == "Card COINSUP") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.CoinsUp(this.gameObject));
		}
		if (name == "Card REFLECTION") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Reflection(this.gameObject));
		}
		if (name == "Card TPCHANGE") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.TPChange(this.gameObject));
		}
		if (name == "Card BOSSATTACK") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.BossAttack(this.gameObject));
		}
		if (name == "Card BOSSDEFF") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.BossDeff(this.gameObject));
		}
		if (name == "Card BARBAR01") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Barbar01(this.gameObject));
		}
		if (name == "Card THIEF01") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Thief01(this.gameObject));
		}
		if (name == "Card SORCERER01") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Sorcerer01(this.gameObject));
		}
		if (name == "Card PALADIN01") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Paladin01(this.gameObject));
		}
		// The four colour variants share one handler and pass only the card object.
		if (name == "Card REDDOWN" || name == "Card GREENDOWN" || name == "Card BLUEDOWN" || name == "Card YELLOWDOWN") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.CardTPDown(this.gameObject));
		}
		if (name == "Card REDUP" || name == "Card GREENUP" || name == "Card BLUEUP" || name == "Card YELLOWUP") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.CardTPUp(this.gameObject));
		}
		if (name == "Card 10COINSDOWN") {
			// Coin cards pass a fixed amount: 10 for the down card and 5 for the up card.
			GetComponent<Button>().onClick.AddListener(() => cardManager.CardCoinsDown(this.gameObject, 10));
		}
		if (name == "Card 5COINSUP") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.CardCoinsUp(this.gameObject, 5));
		}
		if (name == "Card BACKUP") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Backup(this.gameObject));
		}
		if (name == "Card BALANCE") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Balance(this.gameObject));
		}
		if (name == "Card CARDSHRED") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.CardShred(this.gameObject));
		}
		if (name == "Card DEADARM") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.DeadArm(this.gameObject));
		}
		if (name == "Card EVILBLOOD") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.EvilBlood(this.gameObject));
		}
		if (name == "Card FAIRPLAY") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.FairPlay(this.gameObject));
		}
		if (name == "Card GODMODE") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.GodMode(this.gameObject));
		}
		if (name == "Card HEALINGSPREE") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.HealingSpree(this.gameObject));
		}
		if (name == "Card MAXLIFEUP") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.MaxLifeUp(this.gameObject));
		}
		if (name == "Card MERCENARYPLUS") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.MercenaryPlus(this.gameObject));
		}
		if (name == "Card MINIONFATALKILL") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.MinionFatalKill(this.gameObject));
		}
		if (name == "Card NIGHTSHADOW") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.NightShadow(this.gameObject));
		}
		if (name == "Card PARALYZE") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Paralyze(this.gameObject));
		}
		if (name == "Card POISONSTAB") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.PoisonStab(this.gameObject));
		}
		if (name == "Card SWAP") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Swap(this.gameObject));
		}
		if (name == "Card WENDIGO") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Wendigo(this.gameObject));
		}
		// Names with the " Copy" suffix map to the same handlers as the originals. Only these ten
		// cards have such entries.
		if (name == "Card ATTACK Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Attack(this.gameObject));
		}
		if (name == "Card FIREBALL Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Fireball(this.gameObject));
		}
		if (name == "Card MAGIC SHIELD Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.MagicShield(this.gameObject));
		}
		if (name == "Card MAGNET Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Magnet(this.gameObject));
		}
		if (name == "Card DETECTION Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Detection(this.gameObject));
		}
		if (name == "Card SLEEP Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Sleep(this.gameObject));
		}
		if (name == "Card REGENERATION Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Regeneration(this.gameObject));
		}
		if (name == "Card VAMPIRISE Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Vampirise(this.gameObject));
		}
		if (name == "Card BASE Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Base(this.gameObject));
		}
		if (name == "Card MERCENARY Copy") {
			GetComponent<Button>().onClick.AddListener(() => cardManager.Mercenary(this.gameObject));
		}
	}

	// Deck Button Listener
	public void DeckButtListener (int id) {
		// Opens the collection menu for this card. cardID is read at click time, so the id
		// argument has no effect. Existing listeners are not removed, so each call adds another.
		GetComponent<Button> ().onClick.AddListener (() => cCManager.ShowCardMenu (cardID));
	}

	// Play This Card
	public void PlayThisCard () {
		// Uses the same name-to-handler table as AddButtListener but runs the handler at once.
		// Names ending in " Copy" are not listed here, so such a card matches nothing.
		if (name == "Card TEST") {
			cardManager.CardTest (this.gameObject);
		}
		if (name == "Card ATTACK") {
			cardManager.Attack (this.gameObject);
		}
		if (name == "Card FIREBALL") {
			cardManager.Fireball (this.gameObject);
		}
		if (name == "Card MAGIC SHIELD") {
			cardManager.MagicShield (this.gameObject);
		}
		if (name == "Card MAGNET") {
			cardManager.Magnet (this.gameObject);
		}
		if (name == "Card DETECTION") {
			cardManager.Detection (this.gameObject);
		}
		if (name == "Card SLEEP") {
			cardManager.Sleep (this.gameObject);
		}
		if (name == "Card REGENERATION") {
			cardManager.Regeneration (this.gameObject);
		}
		if (name == "Card VAMPIRISE") {
			cardManager.Vampirise (this.gameObject);
		}
		if (name == "Card BASE") {
			cardManager.Base (this.gameObject);
		}
		if (name == "Card MERCENARY") {
			cardManager.Mercenary (this.gameObject);
		}

		if (name == "Card COINSUP") {
			cardManager.CoinsUp (this.gameObject);
		}
		if (name == "Card REFLECTION") {
			cardManager.Reflection (this.gameObject);
		}
		if (name == "Card TPCHANGE") {
			cardManager.TPChange (this.gameObject);
		}
		if (name == "Card BOSSATTACK") {
			cardManager.BossAttack (this.gameObject);
		}
		if (name == "Card BOSSDEFF") {
			cardManager.BossDeff (this.gameObject);
		}
		if (name == "Card BARBAR01") {
			cardManager.Barbar01 (this.gameObject);
		}
		if (name == "Card THIEF01") {
			cardManager.Thief01 (this.gameObject);
		}
		if (name == "Card SORCERER01") {
			cardManager.Sorcerer01 (this.gameObject);
		}
		if (name == "Card PALADIN01") {
			cardManager.Paladin01 (this.gameObject);
		}


		if (name == "Card REDDOWN" || name == "Card GREENDOWN" || name == "Card BLUEDOWN" || name == "Card YELLOWDOWN") {
			cardManager.CardTPDown (this.gameObject);
		}
		if (name == "Card REDUP" || name == "Card GREENUP" || name == "Card BLUEUP" || name == "Card YELLOWUP") {
			cardManager.CardTPUp (this.gameObject);
		}
		if (name == "Card 10COINSDOWN") {
			cardManager.CardCoinsDown (this.gameObject, 10);
		}
		if (name == "Card 5COINSUP") {
			cardManager.CardCoinsUp (this.gameObject, 5);
		}

		if (name == "Card BACKUP") {
			cardManager.Backup (this.gameObject);
		}
		if (name == "Card BALANCE") {
			cardManager.Balance (this.gameObject);
		}
		if (name == "Card CARDSHRED") {
			cardManager.CardShred (this.gameObject);
		}
		if (name == "Card DEADARM") {
			cardManager.DeadArm (this.gameObject);
		}
		if (name == "Card EVILBLOOD") {
			cardManager.EvilBlood (this.gameObject);
		}
		if (name == "Card FAIRPLAY") {
			cardManager.FairPlay (this.gameObject);
		}
		if (name == "Card GODMODE") {
			cardManager.GodMode (this.gameObject);
		}
		if (name == "Card HEALINGSPREE") {
			cardManager.HealingSpree (this.gameObject);
		}
		if (name == "Card MAXLIFEUP") {
			cardManager.MaxLifeUp (this.gameObject);
		}
		if (name == "Card MERCENARYPLUS") {
			cardManager.MercenaryPlus (this.gameObject);
		}
		if (name == "Card MINIONFATALKILL") {
			cardManager.MinionFatalKill (this.gameObject);
		}
		if (name == "Card NIGHTSHADOW") {
			cardManager.NightShadow (this.gameObject);
		}
		if (name == "Card PARALYZE") {
			cardManager.Paralyze (this.gameObject);
		}
		if (name == "Card POISONSTAB") {
			cardManager.PoisonStab (this.gameObject);
		}
		if (name == "Card SWAP") {
			cardManager.Swap (this.gameObject);
		}
		if (name == "Card WENDIGO") {
			cardManager.Wendigo (this.gameObject);
		}
	}

	// Move a player card to the hideout or to its hand position.
	public void MoveCard (bool hide, float delay, Vector3 where, int position) {
		// The hand slot is stored first so IncorrectPlay and CardToCenter use it later. Hiding
		// waits one sixth of the delay; for example, 0.6 gives 0.1 seconds.
		cardPosition = position; // Set the card's position
		if (hide == true) {
			StartCoroutine (hiding = HideCard (delay / 6)); // Hide cards from the center
		} else {
			// Stopping the stored HideCard keeps it from pulling the card back to the hideout
			// every frame while ShowCard moves it.
			if (hiding != null) StopCoroutine (hiding);
			// Every show starts from the hideout and upright, so ShowCard follows the same path
			// wherever the card was before.
			transform.position = GameObject.Find ("Cards Hideout").transform.position;
			transform.rotation = originalRotation;
			StartCoroutine (ShowCard (delay, where));  // Hide and then show cards in different positions
		}
	}


	// When we play a card.
	public void CardPlayed () {
		// cardWasPlayed is set before the boss skill check runs with "cardplayed".
		cardWasPlayed = true;
		gControl.bossSkill.CheckSkill ("cardplayed");
		SoundsFX.Instance.Play ("magic02");
		// The Complete handler is attached to the track entry returned by SetAnimation, so the
		// looping Idle1 is queued only after this Spell play ends. The hero is found by tag on
		// each call, so an object tagged hero must exist.
		GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Spell", false).Complete += delegate {
            GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Idle1", true, 0);
        };
		// CardToCenter later hands the slot back to the manager and unblocks input.
		StartCoroutine (CardToCenter ());
	}

	// If we dont correctly play a card.
	public void IncorrectPlay () {
		// Snaps back to the slot stored by MoveCard. With cardPosition 0 or above 4, the card
		// stays where it is. ShakeCard unblocks input when it ends.
		if (cardPosition == 1) {
			this.transform.position = cardManager.cardPosition1.transform.position;
		} else if (cardPosition == 2) {
			this.transform.position = cardManager.cardPosition2.transform.position;
		} else if (cardPosition == 3) {
			this.transform.position = cardManager.cardPosition3.transform.position;
		} else if (cardPosition == 4) {
			this.transform.position = cardManager.cardPosition4.transform.position;
		}
		SoundsFX.Instance.Play ("incorrect01");
		StartCoroutine (ShakeCard ());
	}

	// Set Price by Level
	public int SetPriceByLevel () {
		// Overwrites priceCoins for two card families and returns it; any other name returns the
		// current priceCoins unchanged. BASE costs 40 minus 10 per level, so levels 0 to 3 cost
		// 40, 30, 20 and 10. Names are matched exactly, with alternative names listed.
		if (name == "Card BASE" || name == "card001_01" || name == "Card BASE Copy" || name == "card001_02") {
			priceCoins = 40 - (cardLevel * 10);
		}
		if (name == "Card TPCHANGE" || name == "card013_01") {
			// TPCHANGE follows a fixed table of 5, 4, 2 and 1 coins. A level outside 0 to 3 keeps
			// the old value.
			if (cardLevel == 0) {
				priceCoins = 5;
			} else if (cardLevel == 1) {
				priceCoins = 4;
			} else if (cardLevel == 2) {
				priceCoins = 2;
			} else if (cardLevel == 3) {
				priceCoins = 1;
			}
		}
		return priceCoins;
	}

	// Differnent Card Prices
	public void PriceOfCard () {
		// Calls the table six times; each call builds a new array seeded from the current fields,
		// and one slot is copied per call. The array order is gems, coins, red, green, blue,
		// yellow, which differs from the field order. For names without a table, each slot echoes
		// its field, so the inspector prices stay.
		priceGems = DifferentPriceByLevels(cardLevel)[0];
		priceCoins = DifferentPriceByLevels(cardLevel)[1];
		priceRed = DifferentPriceByLevels(cardLevel)[2];
		priceGreen = DifferentPriceByLevels(cardLevel)[3];
		priceBlue = DifferentPriceByLevels(cardLevel)[4];
		priceYellow = DifferentPriceByLevels(cardLevel)[5];
		// Card 19 costs whatever coins the player holds when CardLevel runs, so its badge shows
		// the balance at that moment.
		if (cardID == 19) {
			priceCoins = PlayerPrefs.GetInt ("coins");
		}
	}

	// Different Price by Card Level
	public int[] DifferentPriceByLevels (int level) {
		// Seeding from the current fields means unlisted names, or levels outside 0 to 3, return
		// the existing prices. Names are matched with Contains, so a " Copy" suffix still matches,
		// and the first matching branch wins. Example: a MAXLIFEUP card at level 1 gets 100 coins,
		// 1 red and 1 blue.
		int[] cardPrices = new int[] {priceGems,priceCoins,priceRed,priceGreen,priceBlue,priceYellow};
		if (name.Contains ("Card SWAP")) {
			if (level == 0) {
				cardPrices[0] = 0;
				cardPrices[1] = 30;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 1;
				cardPrices[5] = 0;
			} else if (level == 1) {
				cardPrices[0] = 0;
				cardPrices[1] = 10;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 1;
				cardPrices[5] = 0;
			} else if (level == 2) {
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 1;
				cardPrices[5] = 0;
			} else if (level == 3) {
				// Level 3 is free for every card listed here.
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			}
		} else if (name.Contains ("Card MAXLIFEUP")) {
			if (level == 0) {
				cardPrices[0] = 0;
				cardPrices[1] = 100;
				cardPrices[2] = 2;
				cardPrices[3] = 1;
				cardPrices[4] = 2;
				cardPrices[5] = 1;
			} else if (level == 1) {
				cardPrices[0] = 0;
				cardPrices[1] = 100;
				cardPrices[2] = 1;
				cardPrices[3] = 0;
				cardPrices[4] = 1;
				cardPrices[5] = 0;
			} else if (level == 2) {
				cardPrices[0] = 0;
				cardPrices[1] = 100;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			} else if (level == 3) {
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			}
		} else if (name.Contains ("Card MINIONFATALKILL")) {
			if (level == 0) {
				cardPrices[0] = 0;
				cardPrices[1] = 20;
				cardPrices[2] = 1;
				cardPrices[3] = 1;
				cardPrices[4] = 1;
				cardPrices[5] = 1;
			} else if (level == 1) {
				cardPrices[0] = 0;
				cardPrices[1] = 20;
				cardPrices[2] = 1;
				cardPrices[3] = 1;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			} else if (level == 2) {
				cardPrices[0] = 0;
				cardPrices[1] = 20;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			} else if (level == 3) {
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			}
		} else if (name.Contains ("Card FAIRPLAY")) {
			if (level == 0) {
				cardPrices[0] = 0;
				cardPrices[1] = 30;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 2;
				cardPrices[5] = 2;
			} else if (level == 1) {
				cardPrices[0] = 0;
				cardPrices[1] = 30;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 1;
				cardPrices[5] = 1;
			} else if (level == 2) {
				cardPrices[0] = 0;
				cardPrices[1] = 30;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			} else if (level == 3) {
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			}
		} else if (name.Contains ("Card BALANCE")) {
			if (level == 0) {
				cardPrices[0] = 0;
				cardPrices[1] = 100;
				cardPrices[2] = 2;
				cardPrices[3] = 2;
				cardPrices[4] = 2;
				cardPrices[5] = 2;
			} else if (level == 1) {
				cardPrices[0] = 0;
				cardPrices[1] = 100;
				cardPrices[2] = 1;
				cardPrices[3] = 1;
				cardPrices[4] = 1;
				cardPrices[5] = 1;
			} else if (level == 2) {
				cardPrices[0] = 0;
				cardPrices[1] = 100;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			} else if (level == 3) {
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			}
		} else if (name.Contains ("Card BACKUP")) {
			if (level == 0) {
				cardPrices[0] = 0;
				cardPrices[1] = 50;
				cardPrices[2] = 0;
				cardPrices[3] = 1;
				cardPrices[4] = 0;
				cardPrices[5] = 1;
			} else if (level == 1) {
				cardPrices[0] = 0;
				cardPrices[1] = 50;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 1;
			} else if (level == 2) {
				cardPrices[0] = 0;
				cardPrices[1] = 50;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			} else if (level == 3) {
				cardPrices[0] = 0;
				cardPrices[1] = 0;
				cardPrices[2] = 0;
				cardPrices[3] = 0;
				cardPrices[4] = 0;
				cardPrices[5] = 0;
			}
		}
		return cardPrices;
	}

	// When card is hidden in the hideout and turns back to its original rotation
	public IEnumerator HideCard (float delays) {
		// After the delay, the card is placed at the hideout (found by name each frame) for half a
		// second. Meanwhile it turns 7 percent of the remaining way toward originalRotation per
		// frame (0.007 times 10), so it gets close to upright but is never snapped there.
		yield return new WaitForSeconds(delays);
		float elapsed = 0;
		do {
			transform.position = GameObject.Find ("Cards Hideout").transform.position;
			transform.rotation = Quaternion.Slerp (transform.rotation, originalRotation, 0.007f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 0.5f);
		SoundsFX.Instance.Play ("card01");
		yield return null;
	}

	// When card is showed to the player
	public IEnumerator ShowCard (float delays, Vector3 where) {
		// The button is disabled during the move and then restored to its earlier state, so a card
		// that started non-interactable stays that way.
		bool isInteractable = GetComponent<Button>().interactable;
		GetComponent<Button>().interactable = false;
		yield return new WaitForSeconds(delays);
		// show new card
		transform.Rotate(0, 0, Random.Range(-5f,5f));
		SoundsFX.Instance.Play ("card01");

		// From hideout to cards positions
		float elapsed = 0;
		do
		{
			// MoveTowards steps at most 0.6 units per frame and never overshoots.
			transform.position = Vector3.MoveTowards(transform.position, where, 0.06f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 0.6f);

		elapsed = 0;
		do
		{
			// Rotation closes 30 percent of the remaining gap each frame for 0.3 seconds.
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.03f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 0.3f);
		// Snaps to the exact target, covering any shortfall left by the frame-based phases.
		transform.position = where;
		transform.rotation = originalRotation;
		GetComponent<Button>().interactable = isInteractable;
		yield return null;
	}

	// When card goes from deck to the middle and then plays its actions
	public IEnumerator CardToCenter () {
		// The y and z components of the identity quaternion are overwritten as raw quaternion
		// values, not angles, to give a random tilt.
		Quaternion randomRotation = originalRotation;
		randomRotation.y = Random.Range(0,0.3f);
		randomRotation.z = Random.Range(-0.1f,0.1f);
		transform.rotation = randomRotation;
		float elapsed = 0;
		do
		{
			transform.position = Vector3.Lerp (transform.position, GameObject.Find ("Cards Show Position").transform.position, 0.05f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, randomRotation, 0.06f * 10f);
			// Scale is recomputed from originalSize each frame with a fixed fraction, so it jumps
			// to 1.06 times the original (0.6 of the way to 1.1) instead of growing.
			transform.localScale = Vector3.Lerp (originalSize, originalSize * 1.1f, 0.06f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 0.6f);
		SoundsFX.Instance.Play ("card01");
		Instantiate (dust,transform);
		elapsed = 0;
		do
		{
			// Each frame the card shrinks half the remaining way to 0.6 times its size while
			// straightening.
			transform.localScale = Vector3.Lerp (transform.localScale, originalSize * 0.6f, 0.05f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.03f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 0.5f);
		yield return new WaitForSeconds (0.25f);
		// The manager is told which slot was freed before cardPosition is cleared; swapping these
		// lines would pass 0.
		cardManager.NextDeckCard (cardPosition);
		cardPosition = 0;
		yield return new WaitForSeconds (0.25f);
		// The card is parked at the mid hideout with size and rotation reset, and only then is
		// input unblocked.
		transform.position = GameObject.Find ("Cards Mid Hideout").transform.position;
		transform.rotation = originalRotation;
		transform.localScale = originalSize;
		gControl.blockingCanvas.GetComponent <Blocking_Canvas_Script>().Unblock();
		yield return null;
	}

	// When card goes from center to discard and plays sound effects
	public IEnumerator CardToDiscard (float delay, string effect) {
		// An effect of "freeze" uses the freeze effect and skips the darkening. Any other value
		// plays the fireball sound, flames and darkening.
		yield return new WaitForSeconds (delay);
		transform.Rotate(0, 0, Random.Range(-100f,100f));
		SoundsFX.Instance.Play ("card01");
		// Moving to the last sibling draws the card above its siblings in the UI while it travels.
		transform.SetAsLastSibling ();
		Color imgColor = GetComponent<Image> ().color;
		// Color is a struct, so clrBackup keeps the starting colour while imgColor changes.
		Color clrBackup = imgColor;
		float speed = 0.01f;
		float elapsed = 0;
		do
		{
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, speed * 2 * 10f);
			// Scale is recomputed from originalSize each frame with a fixed 0.5 step toward 0.3
			// times the size, so it jumps once rather than shrinking gradually. From (1,1,1) the
			// gap to (0.3,0.3,0.3) is about 1.21, and a 0.5 step gives about 0.71 per axis.
			transform.localScale = Vector3.MoveTowards (originalSize, originalSize * 0.3f, speed * 5 * 10f);
			// Each frame closes 10 percent of the remaining distance to the discard position, for
			// one second.
			transform.position = Vector3.Lerp (transform.position, GameObject.Find ("Cards Discard Position").transform.position, speed * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);
		yield return new WaitForSeconds (0.25f);
		// flames
		if (effect == "freeze")
		{
			cardManager.sfxManager.FreezeCardEffect(gameObject);
		}
		else
		{
			SoundsFX.Instance.Play ("fireball01");
			// The flames coroutine runs on this component, so it is tied to this object's
			// lifetime.
			StartCoroutine (cardManager.sfxManager.Flames (GameObject.Find ("Cards Discard Position").transform));
		}
		// pass if freeze
		if (effect != "freeze") {
			// dissappear
			elapsed = 0;
			do {
				// Each frame subtracts 0.03 from every colour channel; at 60 frames per second,
				// half a second removes about 0.9.
				imgColor.r -= 0.03f;
				imgColor.g -= 0.03f;
				imgColor.b -= 0.03f;
				GetComponent<Image> ().color = imgColor;
				elapsed += Time.deltaTime;
				yield return null;
			} while (elapsed < 0.5f);
			// not visible yet
		}
		
		elapsed = 0;
		do
		{
			// Alpha drops 0.01 per frame for one second, about 0.6 at 60 frames per second. The
			// card is then moved away rather than faded out completely.
			imgColor.a -= 0.01f;
			GetComponent<Image> ().color = imgColor;
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);
		// put to the hideout
		transform.position = GameObject.Find ("Cards Hideout").transform.position;
		// Restores the saved colour and re-enables raycast hits so the card works when reused.
		GetComponent<Image> ().color = clrBackup;
		GetComponent<Image>().raycastTarget = true;
		transform.rotation = originalRotation;
		transform.localScale = originalSize;
		gControl.blockingCanvas.GetComponent <Blocking_Canvas_Script>().Unblock();
		yield return null;
	}

	// Now Card Become Owned
	public IEnumerator CardNowOwned () {
		// The card spins, flies toward the world origin and waits two seconds. It then drifts to
		// the mid hideout, then to the hideout, and destroys its own GameObject, which also ends
		// this coroutine. It does not unblock input.
		yield return new WaitForSeconds (0.2f);
		transform.Rotate(0, 0, Random.Range(-100f,100f));
		SoundsFX.Instance.Play ("celebration01");
		Instantiate (fireworks01, transform);
		float elapsed = 0;
		do
		{
			transform.position = Vector3.Lerp (transform.position, Vector3.zero, 0.01f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.01f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (1f);
		elapsed = 0;
		do {
			// A 2.5 percent step per frame gives a slow two-second drift.
			transform.position = Vector3.Lerp (transform.position, GameObject.Find ("Cards Mid Hideout").transform.position, 0.0025f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.01f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 2f);
		elapsed = 0;
		do
		{
			transform.position = Vector3.Lerp (transform.position, GameObject.Find ("Cards Hideout").transform.position, 0.01f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.01f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);
		Destroy (this.gameObject);
		yield return null;
	}

	// Shake if Incorrect
	public IEnumerator ShakeCard () {
		// Five rounds of a random kick of up to 10 degrees, each eased 10 percent per frame toward
		// originalRotation for 0.1 seconds. Afterwards it restores the rotation it had on entry,
		// not originalRotation, and unblocks input.
		Quaternion initialRot = transform.rotation;
		for (int i = 0; i < 5; i++)
		{
			transform.Rotate(0, 0, Random.Range(-10f,10f));
			float elapsed = 0;
			do
			{
				transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.01f * 10f);
				elapsed += Time.deltaTime;
				yield return null;
			} while (elapsed < 0.1f);
		}
		transform.rotation = initialRot;
		gControl.blockingCanvas.GetComponent <Blocking_Canvas_Script>().Unblock();
		yield return null;
	}

	// Mix the remaining deck cards and send them back to the hideout
	public IEnumerator BackupCard () {
		// Acts like a played card: it marks itself played, clears its hand slot and triggers the
		// boss check before the shuffle animation.
		cardWasPlayed = true;
		cardPosition = 0;
		gControl.bossSkill.CheckSkill ("cardplayed");
		Vector3 showPosition = GameObject.Find ("Cards Show Position").transform.position;
		// Unblock the cards
		for (int i = 0; i < cardManager.deck.Length; i++) {
			// Only cards still in the deck are made interactable again and given a shuffle target.
			if (cardManager.deck [i].GetComponent<Card_Script> ().removeFromDeck == false) {
				cardManager.deck [i].GetComponent<Button> ().interactable = true;
				cardManager.deck [i].GetComponent<Card_Script> ().randomPosition = showPosition;
				// x and y are replaced, not offset, so targets fall in a square from -1 to 1
				// around the world origin while keeping the show position's z.
				cardManager.deck [i].GetComponent<Card_Script> ().randomPosition.x = Random.Range (-1f, 1f);
				cardManager.deck [i].GetComponent<Card_Script> ().randomPosition.y = Random.Range (-1f, 1f);
			}
		}

		randomPosition = showPosition;
		randomPosition.x = Random.Range (-1f, 1f);
		randomPosition.y = Random.Range (-1f, 1f);

		
		SoundsFX.Instance.Play ("shuffle01");
		// Move cards to position and mix them
		float elapsed = 0;
		do {
			showPosition = GameObject.Find ("Cards Show Position").transform.position;
			showPosition.x = Random.Range (-1f, 1f);
			showPosition.y = Random.Range (-1f, 1f);
			for (int i = 0; i < cardManager.deck.Length; i++) {
				if (cardManager.deck[i].GetComponent<Card_Script>().removeFromDeck == false)
				{
					cardManager.deck[i].transform.position = Vector3.Lerp (cardManager.deck[i].transform.position, cardManager.deck [i].GetComponent<Card_Script> ().randomPosition, 0.01f * 10f);
					// This card's own move sits inside the deck loop, so it steps once per
					// remaining deck card each frame. With 3 such cards it closes 1 - 0.9^3, about
					// 27 percent, per frame; with none, this card does not move in either phase.
					transform.position = Vector3.Lerp (transform.position, randomPosition, 0.01f * 10f);
				}
			}
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 2f);
		elapsed = 0;
		do {
			showPosition = GameObject.Find ("Cards Show Position").transform.position;
			showPosition.x += Random.Range (-1f,1f);
			showPosition.y += Random.Range (-1f,1f);
			for (int i = 0; i < cardManager.deck.Length; i++) {
				if (cardManager.deck[i].GetComponent<Card_Script>().removeFromDeck == false)
				{
					// The second phase pulls every remaining card toward the hideout at 30 percent
					// per frame for one second.
					cardManager.deck[i].transform.position = Vector3.Lerp (cardManager.deck[i].transform.position, GameObject.Find ("Cards Hideout").transform.position, 0.03f * 10f);
					transform.position = Vector3.Lerp (transform.position, GameObject.Find ("Cards Hideout").transform.position, 0.03f * 10f);
				}
			}
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);

		SoundsFX.Instance.Play ("shuffle01");
		GameObject.FindGameObjectWithTag("hero").GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "Spell", false).Complete += delegate {
			GameObject.FindGameObjectWithTag ("hero").GetComponent<SkeletonAnimation> ().state.AddAnimation (0, "Idle1", true, 0);
		};
		transform.rotation = originalRotation;
		transform.localScale = originalSize;
		gControl.blockingCanvas.GetComponent <Blocking_Canvas_Script>().Unblock();
		// ReshuffleBackup is called last, after rotation, scale and input are restored.
		cardManager.ReshuffleBackup ();
		yield return null;
	}

	// When card goes from deck to the middle and returns back to deck
	public IEnumerator ShowNextCard () {
		// A preview of the card: it flies to the world origin, grows toward 1.5 times its size,
		// pauses a second, returns to the hideout, then destroys this GameObject.
		Quaternion randomRotation = originalRotation;
		randomRotation.y = Random.Range(0,0.3f);
		randomRotation.z = Random.Range(-0.1f,0.1f);
		transform.rotation = randomRotation;
		float elapsed = 0;
		do
		{
			transform.position = Vector3.Lerp (transform.position, new Vector3 (0,0,0), 0.05f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, randomRotation, 0.06f * 10f);
			transform.localScale = Vector3.Lerp (originalSize, originalSize * 1.1f, 0.06f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 0.6f);
		SoundsFX.Instance.Play ("card01");
		Instantiate (dust,transform);
		elapsed = 0;
		do
		{
			// Each frame it grows 30 percent of the remaining way to 1.5 times its size, for one
			// second.
			transform.localScale = Vector3.Lerp (transform.localScale, originalSize * 1.5f, 0.03f * 10f);
			transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, 0.03f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);
		yield return new WaitForSeconds (1f);
		elapsed = 0;
		do {
			transform.position = Vector3.Lerp (transform.position, GameObject.Find ("Cards Hideout").transform.position, 0.03f * 10f);
			elapsed += Time.deltaTime;
			yield return null;
		} while (elapsed < 1f);
		SoundsFX.Instance.Play ("card01");
		transform.position = GameObject.Find ("Cards Hideout").transform.position;
		transform.rotation = originalRotation;
		transform.localScale = originalSize;
		gControl.blockingCanvas.GetComponent <Blocking_Canvas_Script>().Unblock();
		// Destroy comes after unblocking, so input is released even though the card is removed.
		Destroy (this.gameObject);
		yield return null;
	}
}
