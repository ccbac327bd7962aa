using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

public class BossesTests
{
	static int Icons(Boss_Skill_Script s) => new[] { s.waitingTimeIco1, s.waitingTimeIco2, s.waitingTimeIco3 }.Count(i => i.activeSelf);

	// Boss id in place of the room's boss (its skill shown as at the room's start), strong, with 100 coins and 2 green powers
	// to play; found awake by a tap on its tile, or asleep for one more tap (id 7), or left hidden.
	static Game_Controller Boss(Game game, int id, bool find = true)
	{
		var gc = GC;
		gc.bossID = id;
		gc.bossSkill.DeactivateSkill();
		gc.bossSkill.ActivateSkill(id);
		gc.monsterSleep = id == 7;
		gc.nrOfAtempts = id == 7 ? 2 : 0;
		gc.bossLifeAmount = gc.bossLifeAmountMax = 20;
		gc.tPowerGreen = 2;
		PlayerPrefs.SetInt("coins", 100);
		if (find) game.Act("click:" + Tiles().Single(t => t.itemsID == 1).name);
		return gc;
	}

	// A turn: a tap on an empty tile, the attack button, or the Regeneration card played; the hero wounded, with a shield of 1.
	static void Turn(Game game, string how)
	{
		GC.playerLifeAmount = 9;
		GC.pDValue = 1;
		game.Act(how == "tile" ? "click:" + Tiles().First(t => t.itemsID == 0 && t.tilePower == null && t.GetComponent<Button>().interactable).name
			: how == "attack" ? "click:Attack Button" : "drag:Card REGENERATION:Play Card");
		game.Act("wait:2");
	}

	// The room's boss shows its skill and countdown; Coin Snatcher's blows count down, it takes half the coins, which
	// fall from the counter, and counts again; the Sorcerer01 card removes the skill.
	[Fact]
	public void BossSkillCountsDownFiresAndIsRemovedBySorcerer()
	{
		var game = StartGame("barbar", "B234");
		var skill = GC.bossSkill;
		Assert.Same(skill.transform.Find("bossSkill" + GC.bossID.ToString("000")).gameObject, skill.bossSkillSign);
		Assert.True(skill.bossSkillSign.activeSelf);
		Assert.Equal(skill.waitingTime, Icons(skill));

		var gc = Boss(game, 2);
		for (int left = 2; left >= 0; left--)
		{
			Assert.Equal(100, PlayerPrefs.GetInt("coins"));
			Turn(game, "tile");
			Assert.Equal(left > 0 ? left : 3, skill.waitingTime);
			Assert.Equal(skill.waitingTime, Icons(skill));
		}
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.Equal("50", GameObject.Find("Coins Text").GetComponent<Text>().text);
		Assert.Equal(5, GameObject.Find("CoinIco").transform.Cast<Transform>().Count(c => c.name == "Coin Down(Clone)"));

		gc.tPowerBlue = 2;
		game.Act("drag:Card SORCERER01:Play Card");
		game.Act("wait:2");
		Assert.False(skill.bossSkillSign.activeSelf);
		Assert.False(skill.canBossSkill);
		Assert.Equal(0, Icons(skill));
		int tiles = gc.gameTiles;
		for (int i = 0; i < 3; i++) Turn(game, "tile");
		Assert.Equal((tiles + 3, 3, 50), (gc.gameTiles, skill.waitingTime, PlayerPrefs.GetInt("coins")));
		Assert.Empty(Engine.Errors);
	}

	// Each skill counts down on its event, raised where it happens in a turn, fires its effect on the last, and starts again.
	[Theory]
	[InlineData(1, "tile", 3, "pPoisoned=3")]
	[InlineData(3, "attack", 3, "pParalyzed=2")]
	[InlineData(4, "tile", 3, "Hero life -1 (sukubaskill)")]
	[InlineData(5, "attack", 3, "Boss life +1 (vampirisehero)")]
	[InlineData(6, "card", 1, "minion=True")]
	[InlineData(7, "tile", 1, "Boss life +1 (sleepheal)")]
	[InlineData(8, "card", 1, "bAValue=3")]
	[InlineData(9, "card", 1, "bossLifeAmountMax=21")]
	[InlineData(10, "card", 1, "bDValue=2")]
	[InlineData(11, "tile", 1, "tPowerGreen=1")]
	[InlineData(12, "tile", 1, "pDValue=0")]
	[InlineData(14, "tile", 1, "pAValue=2")]
	[InlineData(15, "attack", 3, "Hero life -2 (dragonfire)")]
	[InlineData(16, "tile", 3, "minion=True")]
	public void EachSkillFiresOnItsEvent(int id, string how, int times, string effect)
	{
		var game = StartGame("barbar", "8234");
		var gc = Boss(game, id);
		var skill = gc.bossSkill;
		int start = skill.waitingTime;
		Assert.Equal(times, start);
		for (int i = 1; i <= times; i++)
		{
			Assert.DoesNotContain(effect, game.Lines);
			Turn(game, how);
			Assert.Equal(i < times ? start - i : start, skill.waitingTime);
		}
		var kv = effect.Split('=');
		if (kv.Length == 2) Assert.Equal(kv[1], typeof(Game_Controller).GetField(kv[0]).GetValue(gc).ToString());
		else Assert.Contains(effect, game.Lines);
		Assert.Empty(Engine.Errors);
	}

	// Skills counting taps and cards wait while the boss is hidden; the path closer does not: a tile's power leaves the room.
	[Fact]
	public void SkillsWaitForTheBossButThePathCloser()
	{
		var game = StartGame("barbar", "8234");
		var gc = Boss(game, 8, false);
		Turn(game, "card");
		Assert.Equal((10, 2), (gc.playerLifeAmount, gc.bAValue));
		Boss(game, 15, false);
		Turn(game, "tile");
		Assert.Equal(3, gc.bossSkill.waitingTime);
		Boss(game, 13, false);
		var powered = Tiles().Where(t => t.tilePower != null).ToArray();
		Turn(game, "tile");
		var closed = powered.Single(t => t.tilePower == null);
		Assert.False(closed.tpActive);
		Assert.True(closed.GetComponent<Button>().interactable);
		Assert.Empty(Engine.Errors);
	}
}

public class MinionMercenaryTests
{
	static string Text(string name) => GameObject.Find(name).GetComponentInChildren<Text>().text;
	static string Stats(string who) => string.Join(" ", new[] { " Life", " Attack", " Deffense" }.Select(s => Text(who + s)));

	// A card played and its show over.
	static void Play(Game game, string card)
	{
		game.Act("drag:Card " + card + ":Play Card");
		game.Act("wait:2");
	}

	// A tap on an empty tile made a nest.
	static void Nest(Game game)
	{
		var nest = Tiles().First(t => t.itemsID == 0 && t.tilePower == null && t.GetComponent<Button>().interactable);
		nest.itemsID = nest.keepItID = 15;
		game.Act("click:" + nest.name);
		game.Act("wait:1");
	}

	// A nest brings the floor's minion; the Mercenary card hires one; the mercenary strikes first, the minion dies for
	// gems and goes; then against the boss the mercenary takes its defence before the hero strikes, and dies of its blow.
	[Fact]
	public void MinionDiesForGemsMercenaryStrikesFirstAndDies()
	{
		var game = StartGame("barbar", ":234");
		var gc = GC;
		Nest(game);
		Assert.True(gc.minion);
		Assert.Equal("1/1 1 1", Stats("Minion"));
		Assert.True(gc.attackButton.activeSelf);
		PlayerPrefs.SetInt("coins", 20);
		Play(game, "MERCENARY");
		Assert.Equal("2/2 1 0", Stats("Mercenary"));
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));

		game.Act("click:Attack Button");
		game.Act("wait:2");
		Assert.False(gc.minion);
		Assert.Equal(2, PlayerPrefs.GetInt("gems"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("minion"));
		Assert.False(GameObject.Find("Minion Values"));

		gc.monsterSleep = false;
		gc.nrOfAtempts = 0;
		gc.bossLifeAmount = gc.bossLifeAmountMax = 20;
		game.Act("click:" + Tiles().First(t => t.itemsID == 1).name);
		game.Act("click:Attack Button");
		game.Act("wait:3");
		Assert.Contains("Boss life -3 (heroattack)", game.Lines);
		Assert.False(gc.mercenary);
		Assert.False(GameObject.Find("Mercenary"));
		Assert.Equal(10, gc.playerLifeAmount);
		Assert.Empty(Engine.Errors);
	}

	// The minion by floor: its kind and stats; in the final room one of the final minions. A new one takes the old one's place.
	[Fact]
	public void MinionStatsByFloor()
	{
		var game = StartGame();
		foreach (var (room, kind, stats) in new[] { (49, "finalminion", "3/3 3 3"), (0, "minion01", "1/1 1 1"), (10, "minion02", "2/2 2 1"),
			(19, "minion03", "2/2 2 2"), (29, "minion04", "3/3 3 2"), (39, "minion05", "3/3 3 3") })
		{
			GC.roomsCounter = room;
			GC.playerLifeAmount = 10;
			Nest(game);
			Assert.StartsWith(kind, GameObject.FindGameObjectsWithTag("minion").Single().name);
			Assert.Equal(stats, Stats("Minion"));
		}
		Assert.Empty(Engine.Errors);
	}

	// MercenaryPlus and Wendigo are refused without a mercenary; one hired at card level 2 has 3 life, attack 2, defence 1;
	// MercenaryPlus adds attack; Wendigo gives the wounded hero a life, an attack and a defence of the mercenary's.
	[Fact]
	public void MercenaryLevelMercenaryPlusAndWendigo()
	{
		var game = StartGame("barbar", ":IN2");
		var gc = GC;
		PlayerPrefs.SetInt("coins", 100);
		gc.tPowerRed = 2;
		gc.tPowerGreen = 1;
		foreach (var card in new[] { "MERCENARYPLUS", "WENDIGO" })
		{
			Play(game, card);
			Assert.False(GameObject.Find("Card " + card).GetComponent<Card_Script>().cardWasPlayed);
		}
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));

		GameObject.Find("Card MERCENARY").GetComponent<Card_Script>().cardLevel = 1;
		Play(game, "MERCENARY");
		Assert.Equal("3/3 2 1", Stats("Mercenary"));
		Play(game, "MERCENARYPLUS");
		Assert.Equal("3/3 3 1", Stats("Mercenary"));
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		gc.playerLifeAmount = 8;
		Play(game, "WENDIGO");
		Assert.Equal("2/3 2 0", Stats("Mercenary"));
		Assert.Equal((9, 4, 2), (gc.playerLifeAmount, gc.pAValue, gc.pDValue));
		Assert.Empty(Engine.Errors);
	}
}
