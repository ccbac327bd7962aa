/*
 * Drives the Menu scene through the Host harness and checks the logged lines, the scene objects
 * and the saved PlayerPrefs. Most tests call the Menu helper, which clears the prefs, runs Initial
 * to build a first-launch save, applies the test's own prefs and then opens Menu again, so the
 * Menu starts from those prefs. After that, each test sends click, drag, hold, key and wait
 * actions. Decks and collections are strings with one character per slot, where '0' is an empty
 * slot. Every test ends by asserting that Engine.Errors is empty.
 */
using System.Linq;
using Host;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

public class MenuTests
{
	// The saved game of a first launch, with the tutorial done unless a test says otherwise, and the Menu open.
	static Game Menu(System.Action prefs = null)
	{
		// Clearing every pref first makes Initial treat each test as a first launch, whatever the
		// previous test saved.
		PlayerPrefs.DeleteAll();
		var game = new Game(1, false);
		game.Start("Initial");
		// Initial leaves Tutorial at 1, and setting it to 0 here lets the Menu open without the
		// pending tutorial.
		PlayerPrefs.SetInt("Tutorial", 0);
		// The test's prefs go in after Initial has filled the save, so they override its defaults,
		// and before Menu starts, so the Menu opens on them.
		prefs?.Invoke();
		game.Start("Menu");
		return game;
	}

	static Text Txt(string name) => Game.Find(name).GetComponent<Text>();

	[Fact]
	public void FirstLaunchFillsTheSaveOnceAndOpensTheMenu()
	{
		PlayerPrefs.DeleteAll();
		var game = new Game(1, false);
		game.Start("Initial");
		// Only the scene lines are compared: Initial is expected to load Menu on its own, with no
		// other scene in between.
		Assert.Equal(new[] { "[scene] Initial", "[scene] Menu" }, game.Lines.Where(l => l.StartsWith("[scene]")));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal("0000000000000000", PlayerPrefs.GetString("bosses"));
		// Each starting deck holds 15 owned cards, its hero's among them.
		string owned = PlayerPrefs.GetString("cardsColl1");
		Assert.Equal(35, owned.Length);
		for (int d = 1; d <= 4; d++)
		{
			// Empty '0' slots are dropped, and subtracting 48 turns each character into a card id,
			// so '1' becomes 1.
			var deck = PlayerPrefs.GetString("cardsDeck" + d).Where(c => c != '0').Select(c => c - 48).ToList();
			Assert.Equal(15, deck.Count);
			Assert.Equal(15, deck.Distinct().Count());
			// The collection string is indexed by id minus one, and '0' there means the card is
			// not owned.
			Assert.All(deck, id => Assert.NotEqual('0', owned[id - 1]));
			// Deck d is expected to hold card 15 + d, so deck 1 holds 16 and deck 4 holds 19.
			Assert.Contains(15 + d, deck);
		}
		// Running Initial again with gems at 7 shows that the save is filled only once, because an
		// existing value is not reset.
		PlayerPrefs.SetInt("gems", 7);
		game.Start("Initial");
		Assert.Equal(7, PlayerPrefs.GetInt("gems"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuStartsMusicTutorialStateAndTexts()
	{
		// With the tutorial pending, the hero button stays blocked. The second pass checks that
		// the Menu turns TutorialDone from "yes" back to "no" and leaves the music off.
		var game = Menu(() => PlayerPrefs.SetInt("Tutorial", 1));
		Assert.Contains("[sound] Music", game.Lines);
		Assert.True(On("Tutorial Button Block"));
		Assert.False(On("Tutorial Button"));
		Assert.Equal("Play", Txt("Play Text").text);
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetInt("MusicOn", 0);
		PlayerPrefs.SetString("TutorialDone", "yes");
		game.Lines.Clear();
		game.Start("Menu");
		Assert.DoesNotContain("[sound] Music", game.Lines);
		Assert.True(On("Tutorial Button"));
		Assert.True(On("Select Hero"));
		Assert.Equal("no", PlayerPrefs.GetString("TutorialDone"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MusicButtonSwitchesTheMusic()
	{
		var game = Menu();
		game.Lines.Clear();
		// Each click flips MusicOn between 1 and 0, and the music sound is logged only when it is
		// switched back on.
		game.Act("click:Music Button");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		Assert.True(On("Music Off"));
		Assert.DoesNotContain("[sound] Music", game.Lines);
		game.Act("click:Music Button");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		Assert.True(On("Music On"));
		Assert.Contains("[sound] Music", game.Lines);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HeroMenuCountsEachDeckOrOpensThePendingTutorial()
	{
		// Deck 2 gets ten non-'0' slots, so the Thief shows 10/15 in red, while the untouched
		// Barbar deck keeps its 15 cards.
		var game = Menu(() => PlayerPrefs.SetString("cardsDeck2", "A123456789" + new string('0', 10)));
		game.Act("click:Play Button");
		Assert.Equal("15/15", Txt("Barbar Cards").text);
		Assert.Equal(Color.green, Txt("Barbar Cards").color);
		Assert.Equal("10/15", Txt("Thief Cards").text);
		Assert.Equal(Color.red, Txt("Thief Cards").color);
		// Once Tutorial is 1 again, Play loads the Tutorial scene instead of the hero menu.
		PlayerPrefs.SetInt("Tutorial", 1);
		game.Act("click:Play Button");
		Assert.Equal("[scene] Tutorial", game.Lines.Last(l => l.StartsWith("[scene]")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CarouselMovesOnLongSwipesAndArrowsAndStopsAtTheEnds()
	{
		var game = Menu();
		game.Act("click:Play Button");
		// The half-second wait lets the carousel finish sliding before the next check.
		void Move(string action) { game.Act(action); game.Act("wait:0.5"); }
		// The heroes are in the order Barbar, Sorcerer, Thief, Paladin. A swipe of 300 toward the
		// first hero changes nothing, while a swipe of 300 the other way moves to Sorcerer. A 150
		// swipe is too short to move, and the right arrow hides on Paladin.
		Move("drag:0,0:300,0");
		Assert.True(On("Barbar"));
		Move("drag:300,0:0,0");
		Assert.False(On("Barbar"));
		Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Sorcerer").transform.position);
		Move("drag:150,0:0,0");
		Assert.True(On("Sorcerer"));
		Move("click:Right Arrow");
		Move("click:Right Arrow");
		Assert.True(On("Paladin"));
		Assert.False(On("Right Arrow"));
		Move("click:Left Arrow");
		Assert.True(On("Thief"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChoosingAHeroEntersTheDungeonOnlyWithAFullDeck()
	{
		// Deck 1 keeps nine cards, so choosing Barbar plays the error sound and shows 9 − 15 =
		// "-6" in red. Sorcerer's full deck enters dng001.
		var game = Menu(() => PlayerPrefs.SetString("cardsDeck1", "@12456789" + new string('0', 11)));
		game.Act("click:Play Button");
		game.Act("click:Select Barbar");
		Assert.Contains("[sound] incorrect01", game.Lines);
		var red = GameObject.Find("Canvas").GetComponentInChildren<Text>();
		Assert.Equal("-6", red.text);
		Assert.Equal(Color.red, red.color);
		game.Act("click:Right Arrow");
		game.Act("click:Select Sorcerer");
		Assert.Equal("[scene] Game", game.Lines.Last(l => l.StartsWith("[scene]")));
		Assert.Equal("dng001", PlayerPrefs.GetString("Dungeon"));
		Assert.Equal("sorcerer", PlayerPrefs.GetString("hero"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DeckEditorAddsAndTakesOutCards()
	{
		var game = Menu();
		game.Act("click:Play Button");
		game.Act("click:Barbar Deck");
		Assert.Equal(32, GameObject.Find("Cards List").transform.childCount);
		var fireball = GameObject.Find("Card FIREBALL(Clone)").GetComponent<Image>();
		// A card outside the deck has a red channel of 0.35, which turns to 1 once it is added.
		Assert.Equal(0.35f, fireball.color.r);
		game.Act("click:Card FIREBALL(Clone)");
		game.Act("click:Deck Button");
		// The added card fills the first empty slot, so the deck has 16 cards.
		Assert.Equal("@12456789:;<=>?30000", PlayerPrefs.GetString("cardsDeck1"));
		Assert.Equal(1f, fireball.color.r);
		Assert.Equal("16/15", Txt("Cards Counter").text);
		game.Act("click:Card ATTACK(Clone)");
		game.Act("click:Deck Button");
		game.Act("click:Card BASE(Clone)");
		game.Act("click:Deck Button");
		// Taking out two cards turns their slots to '0', which leaves 14 cards and a red counter.
		Assert.Equal("@00456789:;<=>?30000", PlayerPrefs.GetString("cardsDeck1"));
		Assert.Equal(Color.red, Txt("Cards Counter").color);
		// Escape closes the deck editor and returns to hero selection.
		game.Act("key:escape");
		Assert.False(On("Cards UI"));
		Assert.True(On("Select Hero"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CardInfoOpensByItsButtonOrALongPressWithThePricesPerLevel()
	{
		var game = Menu(() => PlayerPrefs.SetString("cardsColl1", new string('1', 19) + "0001" + new string('0', 12)));
		game.Act("click:Play Button");
		game.Act("click:Barbar Deck");
		game.Act("click:Card SWAP(Clone)");
		game.Act("click:Info Button");
		Assert.True(On("Preview SWAP"));
		Assert.False(On("Back Button"));
		string Prices(string level) => string.Join(" ", GameObject.Find(level).GetComponentsInChildren<Text>().Select(t => t.transform.parent.name + t.text));
		// Each level row lists a price object's name followed by its text, so the level rows can
		// be compared as single strings.
		Assert.Equal("Coins Price(Clone)30 Blue Price(Clone)1", Prices("Level0"));
		Assert.Equal("Coins Price(Clone)10 Blue Price(Clone)1 Level Text(Clone)100", Prices("Level1"));
		game.Act("click:Close Info");
		Assert.False(On("Info Box"));
		Assert.True(On("Back Button"));
		// A one-second hold opens the ATTACK preview and replaces the SWAP one.
		game.Act("hold:Card ATTACK(Clone):1");
		Assert.True(On("Preview ATTACK"));
		Assert.False(On("Preview SWAP"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelUpInTheCollectionPaysGemsAndRaisesTheCard()
	{
		// The first level-up costs 100, so 620 drops to 520 and the card's level character becomes
		// '2'. The second costs 500, leaving 20 and level '3'.
		var game = Menu(() => PlayerPrefs.SetInt("gems", 620));
		game.Act("click:Play Button");
		game.Act("click:Barbar Deck");
		game.Act("click:Card FIREBALL(Clone)");
		game.Act("click:Info Button");
		game.Act("click:Level Button(Clone)");
		Assert.Equal(520, PlayerPrefs.GetInt("gems"));
		Assert.Equal('2', PlayerPrefs.GetString("cardsColl1")[2]);
		Assert.Equal(Color.white, GameObject.Find("Level1").GetComponent<Image>().color);
		Assert.NotNull(GameObject.Find("Fireworks(Clone)"));
		Assert.Contains("[sound] magic01", game.Lines);
		// The level-2 button made by the first level-up raises the card again in the same visit.
		game.Act("click:Level Button(Clone)");
		Assert.Equal(20, PlayerPrefs.GetInt("gems"));
		Assert.Equal('3', PlayerPrefs.GetString("cardsColl1")[2]);
		Assert.Equal("20", Txt("Gems Counter Deck").text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TrophiesShowTheirStateAndPayTheirBonusOnce()
	{
		// One boss digit is 2, which is expected to give exactly one bonus button. Paying it adds
		// 5 gems and turns the digit to 3, which stamps the trophy.
		var game = Menu(() => PlayerPrefs.SetString("bosses", "2300000000000000"));
		game.Act("click:Trophies Button");
		Assert.False(On("Main Menu"));
		Assert.Null(GameObject.Find("Plus Symbol"));
		Assert.True(On("Container 2"));
		Assert.False(On("Container 3"));
		Assert.Equal(1, Engine.SceneObjects().Count(g => g.name == "Bonus Button(Clone)"));
		Assert.Equal("0", Txt("Gems Counter").text);
		game.Act("click:Bonus Button(Clone)");
		Assert.Equal(5, PlayerPrefs.GetInt("gems"));
		Assert.Equal("3300000000000000", PlayerPrefs.GetString("bosses"));
		Assert.Equal("Stamp(Clone)", GameObject.Find("Trophy 1").transform.GetChild(3).name);
		// The gems counter still reads "0" right after the payment and shows 5 only after the
		// two-second wait.
		game.Act("wait:2");
		Assert.Equal("5", Txt("Gems Counter").text);
		game.Act("click:Container 2");
		Assert.Equal("Trophy Boss 2(Clone)", GameObject.Find("Place For Trophy").transform.GetChild(0).name);
		Assert.Contains("Coin Snatcher", game.Lines);
		game.Act("click:Close Trophies");
		Assert.True(On("Main Menu"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GraveyardShowsGravesInRoundsOfTenAndTheDwarf()
	{
		// With 13 deaths there are one full round of ten graves plus three, so positions 1 to 3
		// carry the second-round grave and position 4 keeps the first. There are ten tagged graves
		// in all.
		Menu(() => PlayerPrefs.SetInt("dead", 13));
		Assert.Equal("Grave 02(Clone)", GameObject.Find("Grave Position 3").transform.GetChild(0).name);
		Assert.Equal("Grave 01(Clone)", GameObject.Find("Grave Position 4").transform.GetChild(0).name);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("grave").Length);
		Assert.True(On("Dwarf"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RecruitsWalkToTheQueueAndCloudTipsTakeTurns()
	{
		var game = Menu();
		var recruit = GameObject.Find("Recruit 1");
		Assert.Equal("Walk01", recruit.GetComponent<SkeletonAnimation>().CurrentClip);
		// Five seconds bring the recruit from walking to Queue 01, where an idle clip starts. The
		// cloud moves from tip 111 to 112 in the next five seconds.
		game.Act("wait:5");
		Assert.Equal(GameObject.Find("Queue 01").transform.position, recruit.transform.position);
		Assert.StartsWith("Idle0", recruit.GetComponent<SkeletonAnimation>().CurrentClip);
		Assert.Equal("Tip 111", GameObject.Find("Cloud").GetComponentsInChildren<Text>().Single().name);
		game.Act("wait:5");
		Assert.Equal("Tip 112", GameObject.Find("Cloud").GetComponentsInChildren<Text>().Single().name);
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Windmill").transform.rotation);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LinksFeedbackExitAndResetAll()
	{
		var game = Menu();
		// Each of the seven buttons logs one url line, and feedback, clicked last, logs a mailto
		// address.
		foreach (var b in new[] { "FacebookLink", "GooglePlusLink", "TwitterLink", "RateUs", "TWOTLink", "PrivacyLink", "SendFeedback" }) game.Act("click:" + b + " Button");
		Assert.Equal(7, game.Lines.Count(l => l.StartsWith("[url] ")));
		Assert.StartsWith("[url] mailto:", game.Lines.Last(l => l.StartsWith("[url] ")));
		game.Act("click:Exit Button");
		game.Act("click:Play Button");
		game.Act("click:Barbar Deck");
		// Escape in the deck editor only goes back, so the quit count stays at one. The next
		// escape, from hero selection, logs a second quit.
		game.Act("key:escape");
		Assert.Equal(1, game.Lines.Count(l => l == "[quit]"));
		game.Act("key:escape");
		Assert.Equal(2, game.Lines.Count(l => l == "[quit]"));
		PlayerPrefs.SetInt("gems", 9);
		// Reset replays Initial and Menu, so gems go back to 0 and the tutorial is pending again,
		// as on a first launch.
		game.Act("click:Reset Button");
		Assert.Equal(new[] { "[scene] Initial", "[scene] Menu" }, game.Lines.Where(l => l.StartsWith("[scene]")).TakeLast(2));
		Assert.Equal(0, PlayerPrefs.GetInt("gems"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MapSwitchesViewsChoosesADungeonAndGoesBack()
	{
		var game = Menu();
		game.Act("click:Map Button");
		// The base view reuses the cards UI, and escape from it returns to the map, then to the
		// Menu.
		game.Act("click:Base Button");
		Assert.True(On("Cards UI"));
		Assert.False(On("Map UI"));
		game.Act("key:escape");
		Assert.True(On("Map UI"));
		game.Act("key:escape");
		Assert.Equal("[scene] Menu", game.Lines.Last(l => l.StartsWith("[scene]")));
		game.Act("click:Map Button");
		game.Act("click:Dungeon 001");
		Assert.Equal("dng001", PlayerPrefs.GetString("Dungeon"));
		Assert.Equal("[scene] Game", game.Lines.Last(l => l.StartsWith("[scene]")));
		Assert.Equal("barbar", GC.heroType);
		Assert.Empty(Engine.Errors);
	}

	// Rules the jobs rest on.
	[Fact]
	public void DeckEditorRefusesACardPastTwentyAndHidesOtherHeroesCards()
	{
		// Owning every card shows only Barbar's and shared cards. Five additions reach 20 slots,
		// and the sixth is refused with the error sound.
		var game = Menu(() => PlayerPrefs.SetString("cardsColl1", new string('1', 35)));
		game.Act("click:Play Button");
		game.Act("click:Barbar Deck");
		Assert.Null(GameObject.Find("Card THIEF01(Clone)"));
		foreach (var c in new[] { "FIREBALL", "POISONSTAB", "DEADARM", "PARALYZE", "SWAP", "EVILBLOOD" })
		{
			game.Act("click:Card " + c + "(Clone)");
			game.Act("click:Deck Button");
		}
		Assert.Equal("@12456789:;<=>?3DEFG", PlayerPrefs.GetString("cardsDeck1"));
		Assert.Equal("20/15", Txt("Cards Counter").text);
		Assert.Equal("[sound] incorrect01", game.Lines.Last(l => l.StartsWith("[sound]")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutLaunchRecruitsStartInTheQueueAndIdleOrRunOff()
	{
		// With Launch at 0, recruits start already in place. At least one idles at the queue spot
		// named from its id, so id 0 is at "Queue 01".
		Menu(() => PlayerPrefs.SetInt("Launch", 0));
		var recruits = GameObject.FindGameObjectsWithTag("recruit").Select(r => r.GetComponent<Recruit_Script>()).ToList();
		Assert.All(recruits, r => Assert.Contains(r.recruitActivity, new[] { 0, 1, 3 }));
		Assert.Contains(recruits, r => r.recruitActivity == 0 && r.transform.position == GameObject.Find($"Queue {r.recruitID + 1:D2}").transform.position);
		Assert.Empty(Engine.Errors);
	}
}
