using System.Linq;
using Host;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

public class CombatTests
{
	static string Clip(string n) => Game.Find(n).GetComponentInChildren<SkeletonAnimation>(true).CurrentClip;
	static string Shown(string n) => Game.Find(n).GetComponentInChildren<Text>(true).text;

	// Seed 2: the boss, awake, on Tile 20 (4 life, attack 2, defence 1), a nest on Tile 12, a chest on Tile 06, the door on Tile 13.
	// Seed 1: the boss sleeps on Tile 20 for three turns. The barbarian has 10 life, attack 3, defence 1.
	static Game Fight(int seed = 2)
	{
		var game = StartGame(seed: seed);
		game.Act("click:Tile 20");
		game.Act("wait:1");
		return game;
	}

	static void Attack(Game game, string wait = "1.5")
	{
		game.Act("click:Attack Button");
		game.Act("wait:" + wait);
	}

	// The attack button starts a turn: the hero strikes, the boss strikes back, the next turn kills the boss.
	[Fact]
	public void TheAttackButtonStartsATurnOfBlows()
	{
		var game = Fight();
		Assert.True(On("Attack Button"));
		Assert.Equal("flag idle", Clip("Attack Flag"));
		game.Act("click:Attack Button");
		Assert.Equal("button", GC.turnBy);
		Assert.True(On("Blocking Button"));
		Assert.Equal("2/4", Shown("BossLife"));
		Assert.Equal(0.5f, Game.Find("BossLife").GetComponent<Image>().fillAmount);
		Assert.Equal("0", Shown("Deffense Boss"));
		Assert.Equal("flag down", Clip("Attack Flag"));
		game.Act("wait:1.5");
		Assert.Equal("9/10", Shown("Life"));
		Assert.Equal("0", Shown("Deffense"));
		Assert.Equal("3", Shown("Attack"));
		Assert.Equal("Idle1", Clip("Boss"));
		Assert.False(On("Blocking Button"));
		Assert.True(On("Attack Button"));

		Attack(game);
		Assert.True(GC.monsterDead);
		Assert.Equal("Death", Clip("Boss"));
		Assert.Equal("9/10", Shown("Life"));
		Assert.Equal(1, GC.gameKills);
		Assert.Equal(10, PlayerPrefs.GetInt("gems"));
		Assert.False(On("Attack Button"));
		Assert.Equal("flag up", Clip("Attack Flag"));
		Assert.Equal(new[] { "Boss life -2 (heroattack)", "Hero life -1 (bossattack)", "Boss life -2 (heroattack)" }, game.Lines.Where(l => l.Contains(" life ")));
		Assert.Empty(Engine.Errors);
	}

	// The mercenary strikes before the hero and takes the boss's blows; with no defence left he dies and goes.
	[Fact]
	public void TheMercenaryStrikesFirstAndTakesTheBlows()
	{
		var game = Fight();
		GC.MercenaryControl("hire", 1);
		Attack(game, "0.7");
		Assert.Equal(0, GC.bDValue);
		Assert.Equal(1, GC.bossLifeAmount);
		game.Act("wait:1");
		Assert.Equal("10/10", Shown("Life"));
		Assert.False(GC.mercenary);
		Assert.Equal("Death", Clip("Mercenary Guy"));
		game.Act("wait:1");
		Assert.False(On("Mercenary"));
		Assert.Empty(Engine.Errors);
	}

	// A minion takes the heroes' blows before the boss; both strike back; the minion's death plays and it goes.
	[Fact]
	public void TheMinionIsStruckBeforeTheBossAndDies()
	{
		var game = Fight();
		GC.roomsCounter = 45;
		game.Act("click:Tile 12");
		game.Act("wait:1");
		Assert.True(GC.minion);
		Assert.Equal("3/3", Shown("Minion Life"));
		Assert.Equal("9/10", Shown("Life"));
		Attack(game, "2.5");
		Assert.Equal("0", Shown("Minion Deffense"));
		Assert.Equal(4, GC.bossLifeAmount);
		Assert.Equal("4/10", Shown("Life"));
		Assert.Contains("Hero life -3 (minionattack)", game.Lines);
		Attack(game, "0.5");
		Assert.False(GC.minion);
		Assert.Equal("Death", Clip("minion05(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("gems"));
		game.Act("wait:1");
		Assert.Null(GameObject.FindGameObjectWithTag("minion"));
		Assert.False(On("Minion Values"));
		Assert.Equal("2/10", Shown("Life"));
		Assert.Empty(Engine.Errors);
	}

	// A sleeping boss takes blows but gives none until its attempts run out; then it wakes and strikes.
	[Fact]
	public void ASleepingBossStrikesOnlyOnceAwake()
	{
		var game = Fight(1);
		Assert.Equal("2", Shown("Attempt Circle"));
		Attack(game);
		Assert.Equal(2, GC.bossLifeAmount);
		Assert.Equal("1", Shown("Attempt Circle"));
		game.Act("click:Tile 01");
		game.Act("wait:1");
		Assert.False(GC.monsterSleep);
		Assert.False(On("Attempt Circle"));
		Assert.True(GC.monsterAhead);
		Assert.Equal(10, GC.playerLifeAmount);
		game.Act("click:Tile 02");
		game.Act("wait:1");
		Assert.Equal(9, GC.playerLifeAmount);
		Assert.Empty(Engine.Errors);
	}

	// Paralysis spends a turn instead of a blow: the boss's counter, then the hero's.
	[Fact]
	public void ParalysisSkipsTheBlow()
	{
		var game = Fight();
		GC.bossParalyzed = 1;
		Attack(game);
		Assert.Equal(2, GC.bossLifeAmount);
		Assert.Equal(10, GC.playerLifeAmount);
		Assert.Equal(0, GC.bossParalyzed);
		Assert.False(On("Boss Paralyzed Counter"));
		GC.pParalyzed = 2;
		Attack(game);
		Assert.Equal(2, GC.bossLifeAmount);
		Assert.Equal(9, GC.playerLifeAmount);
		Assert.Equal("1", Shown("Paralyzed Counter"));
		Assert.Empty(Engine.Errors);
	}

	// Defence takes the blow first and is spent by it; the hero plays Defend when it holds all, Hit when not.
	[Fact]
	public void DefenceTakesBlowsBeforeLife()
	{
		var game = Fight();
		GC.UpdatePlayerDeffense(4);
		game.Act("click:Tile 01");
		game.Act("wait:0.6");
		Assert.Equal("Defend", Clip("Barbar(Clone)"));
		Assert.Equal("3", Shown("Deffense"));
		Assert.Equal(10, GC.playerLifeAmount);
		GC.UpdatePlayerDeffense(-3);
		game.Act("click:Tile 02");
		game.Act("wait:0.6");
		Assert.Equal("Hit", Clip("Barbar(Clone)"));
		Assert.Equal("8/10", Shown("Life"));
		Assert.Empty(Engine.Errors);
	}

	// Poison takes one life and one count before the turn, which then goes on by who started it.
	[Fact]
	public void PoisonTicksBeforeTheTurn()
	{
		var game = Fight();
		GC.pPoisoned = 2;
		GC.poisonCounter.SetActive(true);
		Attack(game, "2");
		Assert.Equal("1", Shown("Poison Counter"));
		Assert.Equal(new[] { "Hero life -1 (poison)", "Boss life -2 (heroattack)", "Hero life -1 (bossattack)" }, game.Lines.Where(l => l.Contains(" life ")));
		game.Act("click:Tile 01");
		game.Act("wait:2");
		Assert.False(On("Poison Counter"));
		Assert.Equal(new[] { "Hero life -1 (poison)", "Hero life -2 (bossattack)" }, game.Lines.Where(l => l.Contains(" life ")).Skip(3));
		Assert.Equal(5, GC.playerLifeAmount);
		Assert.Empty(Engine.Errors);
	}

	// The hero's death ends the run: records, one more grave, the end map marks the death, the statistics, the bonus, the Menu.
	[Fact]
	public void TheHerosDeathEndsTheRun()
	{
		var game = Fight();
		GC.gameCoins = 150;
		GC.playerLifeAmount = 1;
		game.Act("click:Tile 01");
		game.Act("wait:1.5");
		Assert.Equal("Death", Clip("Barbar(Clone)"));
		Assert.True(On("Blocking Button"));
		Assert.False(On("Attack Button"));
		Assert.Equal(new[] { 2, 150, 1, 1 }, new[] { "tilesRecord", "coinsRecord", "lostlifesRecord", "dead" }.Select(PlayerPrefs.GetInt));
		game.Act("click:Tile 03");
		Assert.Equal(2, GC.gameTiles);
		game.Act("wait:1.5");
		Assert.True(On("End Map"));
		Assert.NotNull(Game.Find("Window 00").transform.Find("Mapico Death(Clone)"));
		game.Act("wait:2");
		Assert.StartsWith("Monsters killed ... 0 (record 0)\n\nRooms cleared ... 0 (record 0)\n\nCoins collected ... 150 (record 150)", Shown("Statistics Text"));
		Assert.EndsWith("Lives lost ... 1 (record 1)", Shown("Statistics Text"));
		Assert.Equal("Score ... 152 (record 152)\nbonus ... 1 teeth (record 1)", Shown("Score Text"));
		Assert.Equal(new[] { 152, 1, 1 }, new[] { "scoreRecord", "bonusRecord", "gems" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("1", Shown("Teeth Counter"));
		game.Act("click:End Map");
		Assert.Contains("[scene] Menu", game.Lines);
		Assert.Empty(Engine.Errors);
	}

	// A dead hero takes no more part in the turn: dead of poison on a tile tap or on the attack button, or of the boss's blow with a minion
	// still to strike, he neither strikes nor is struck, and stays dead.
	[Theory]
	[InlineData("click:Tile 01", 2, false)] [InlineData("click:Attack Button", 2, false)] [InlineData("click:Tile 01", 0, true)]
	public void ADeadHeroIsOutOfTheTurn(string press, int poison, bool minion)
	{
		var game = Fight();
		if (minion) { GC.MinionControl("hire"); game.Act("wait:1"); }
		GC.playerLifeAmount = 1;
		GC.pPoisoned = poison;
		int lines = game.Lines.Count;
		game.Act(press);
		game.Act("wait:4");
		Assert.Equal("Death", Clip("Barbar(Clone)"));
		Assert.Equal(4, GC.bossLifeAmount);
		Assert.Single(game.Lines.Skip(lines), l => l.StartsWith("Hero life"));
		Assert.Empty(Engine.Errors);
	}

	// Records and the score are written only where the run beats them.
	[Fact]
	public void RecordsAreKeptUnlessBeaten()
	{
		var game = Fight();
		PlayerPrefs.Load(new[] { "int killsRecord 5", "int tilesRecord 1", "int scoreRecord 999", "int bonusRecord 9", "int dead 3" });
		GC.playerLifeAmount = 1;
		game.Act("click:Tile 01");
		game.Act("wait:5");
		Assert.Equal(new[] { 5, 2, 999, 9, 4, 0 }, new[] { "killsRecord", "tilesRecord", "scoreRecord", "bonusRecord", "dead", "gems" }.Select(PlayerPrefs.GetInt));
		Assert.StartsWith("Monsters killed ... 0 (record 5)", Shown("Statistics Text"));
		Assert.StartsWith("Score ... 2 (record 999)", Shown("Score Text"));
		Assert.Empty(Engine.Errors);
	}

	// The tips follow the door and the boss's death.
	[Fact]
	public void TipsFollowTheDoorAndTheBoss()
	{
		var game = StartGame(seed: 2);
		Assert.True(On("tip111"));
		game.Act("click:Tile 13");
		game.Act("wait:1.5");
		Assert.True(On("tip211"));
		Assert.False(On("tip111"));
		GC.monsterDead = true;
		game.Act("wait:3");
		Assert.True(On("tip411"));
		Assert.Empty(Engine.Errors);
	}

	// Blows float their numbers; a chest's coins fly to the coin icon, and the chest's amount is counted once.
	[Fact]
	public void NumbersFloatAndCoinsFly()
	{
		var game = Fight();
		game.Act("click:Tile 06");
		game.Act("wait:1.5");
		var big = Game.Find("floatBigText(Clone)").GetComponent<Text>();
		Assert.Equal(("-1", Color.yellow, Game.Find("Life").transform.position), (big.text, big.color, big.transform.position));
		Assert.Equal("Game UI", big.transform.parent.name);
		Assert.Equal("-1", Game.Find("floatSmallText(Clone)").GetComponent<Text>().text);
		int before = PlayerPrefs.GetInt("coins");
		game.Act("click:Chest(Clone)");
		int amount = int.Parse(Game.Find("coinIco(Clone)").GetComponentInChildren<Text>().text);
		Assert.InRange(amount, 8, 20);
		game.Act("wait:1");
		Assert.Null(Game.Find("coinIco(Clone)"));
		var coins = Engine.SceneObjects().Where(o => o.name == "Coin(Clone)").ToArray();
		Assert.Equal(3, coins.Length);
		Assert.All(coins, c => Assert.Equal(Game.Find("CoinIco").transform.position, c.transform.position));
		Assert.Equal(before + amount, PlayerPrefs.GetInt("coins"));
		Assert.Equal(amount, GC.gameCoins);
		Assert.Equal("" + GC.gameCoins, Shown("CoinIco"));
		Assert.Empty(Engine.Errors);
	}

	// Traps and bombs shake the camera for a moment.
	[Fact]
	public void TrapsAndBombsShakeTheCamera()
	{
		var game = StartGame(seed: 2);
		var cam = GameObject.Find("Main Camera").transform;
		var origin = cam.position;
		var tiles = Tiles();
		tiles[0].itemsID = 4;
		tiles[1].itemsID = 10;
		Game.ActionSeconds = 0.1f;
		game.Act("click:Tile 01");
		var trap = cam.position;
		game.Act("wait:1");
		var after = cam.position;
		game.Act("click:Tile 02");
		tiles[1].GetComponentInChildren<BombItem>().countdown = 1;
		game.Act("wait:1");
		game.Act("click:Tile 03");
		var bomb = cam.position;
		Game.ActionSeconds = 0.5f;
		game.Act("wait:1");
		Assert.NotEqual(origin, trap);
		Assert.Equal(origin, after);
		Assert.NotEqual(origin, bomb);
		Assert.Equal(origin, cam.position);
		Assert.Equal(8, GC.playerLifeAmount);
		Assert.Empty(Engine.Errors);
	}
}
