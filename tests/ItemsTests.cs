using System.Linq;
using Host;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

public class ItemsTests
{
	// The icon of each kind 1..29 as ItemPreview lays it, and the info panel a tap on the kind's icon opens (ShowInfoAbout).
	static readonly string[] Icons = ("BossIco,Door,Chest,Trap01,Shield01,Sword01,Potion Health,Poison01,Magnet01,bomb,Cocon,Web,Purse,cardIcon,Nest 01,"
		+ "Steroids,Rainbow Hole,Thief,Moonstone,Woodoo Doll,Root of Lost,Lotery,Barbed Wire,War Horn,Evil Idol,Magic Mirror,Magic Fire,Reflect Switch,xCardIcon").Split(',');
	static readonly string[] Infos = ("keyInfo,doorInfo,chestInfo,trap01Info,shield01Info,sword01Info,potionHealthInfo,poison01Info,magnet01Info,bomb01Info,coconInfo,"
		+ "webInfo,purseInfo,,minionInfo,steroidsInfo,rainbowHoleInfo,thiefInfo,moonstoneInfo,woodooInfo,rootInfo,loteryInfo,bwireInfo,whornInfo,idolInfo,mirrorInfo,"
		+ "magicfireInfo,reflectInfo").Split(',');

	static Items_Manager Items => GameObject.Find("Items Manager").GetComponent<Items_Manager>();
	static GameObject Icon(Tile_script t) => t.transform.Cast<Transform>().Select(c => c.gameObject).LastOrDefault(c => c.tag == "item");

	// A game whose boss skill stays quiet and whose hero takes many blows.
	static Game Start(int seed = 2)
	{
		var game = StartGame(seed: seed);
		GC.bossSkill.DeactivateSkill();
		GC.playerLifeAmount = GC.playerLifeAmountMax = 99;
		return game;
	}

	// Lays the kind on a closed tile (the room's own for the boss, the door or nothing) and taps it open; its tile power stays.
	static Tile_script Reveal(Game game, int kind)
	{
		var t = Tiles().First(x => x.GetComponent<Button>().interactable && (kind < 3 ? x.itemsID == kind : x.itemsID != 1 && x.itemsID != 2));
		t.itemsID = t.keepItID = kind;
		t.tpActive = false;
		game.Act("click:" + t.name);
		game.Act("wait:3");
		return t;
	}

	// A tile tap reveals the item lying under it; a tap on the item uses it and shows what it is.
	[Fact]
	public void RevealingAnItemAndTappingItUsesIt()
	{
		var game = StartGame();
		var tile = GameObject.Find("Tile 02").GetComponent<Tile_script>();
		Assert.Equal(6, tile.itemsID);
		game.Act("click:Tile 02");
		var sword = tile.transform.Find("Sword01(Clone)");
		Assert.Equal("item", sword.tag);
		Assert.Equal(0, tile.itemsID);
		game.Act("click:Tile 02");
		game.Act("wait:2");
		Assert.True(sword == null);
		Assert.True(tile.drained);
		Assert.Equal(4, GC.pAValue);
		Assert.Equal("4", GC.pAttack.GetComponentInChildren<Text>().text);
		Assert.Equal(1, GC.gameLoot);
		Assert.True(On("sword01Info"));
		game.Act("click:Items Info Close");
		Assert.False(Host.Game.Find("Items Info").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// Every kind lays its icon, named as ShowInfoAbout looks for it: a tap on it opens that kind's info panel alone.
	[Fact]
	public void EachItemOpensItsOwnInfoPanel()
	{
		foreach (var kinds in new[] { new[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 2, 1 }, new[] { 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 15 } })
		{
			var game = Start();
			foreach (int kind in kinds)
			{
				game.Act("click:" + Reveal(game, kind).name);
				var shown = Host.Game.Find("Items Info").transform.Cast<Transform>().Where(c => c.gameObject.activeSelf && c.name != "Items Info Close");
				Assert.Equal(Infos[kind - 1], Assert.Single(shown).name);
			}
			Assert.Empty(Engine.Errors);
		}
	}

	// The Detection card's ItemPreview shows each hidden kind's icon on its tile for a while, out of reach of taps.
	[Fact]
	public void ItemPreviewShowsEveryHiddenKind()
	{
		var game = Start();
		var tiles = Tiles();
		for (int first = 1; first <= 29; first += tiles.Length)
		{
			for (int i = 0; i < tiles.Length; i++) tiles[i].itemsID = first + i <= 29 ? first + i : 0;
			Assert.True(GameObject.Find("Room").GetComponent<Dungeon_Room>().ShowItem(tiles.Length));
			game.Act("wait:1");
			for (int kind = first; kind <= 29 && kind < first + tiles.Length; kind++)
			{
				var signal = tiles[kind - first].transform.Find(Icons[kind - 1] + "(Clone)");
				Assert.False(signal.GetComponent<Image>().raycastTarget);
				Assert.Equal("Untagged", signal.tag);
			}
			game.Act("wait:3");
			Assert.All(tiles, t => Assert.DoesNotContain(t.transform.Cast<Transform>(), c => Icons.Contains(c.name.Replace("(Clone)", ""))));
		}
		Assert.Empty(Engine.Errors);
	}

	// The hero's numbers: the trap and the web strike on sight, the magnet hands the boss 30% (at least one) of attack and
	// defence, steroids give both back with three turns of paralysis, a life and the cure, the mirror swaps them, the poison lasts 2..5 turns.
	[Fact]
	public void ItemsChangeTheHerosNumbers()
	{
		var game = Start();
		var g = GC;
		Reveal(game, 4);
		Assert.Equal(98, g.playerLifeAmount);
		Reveal(game, 12);
		Assert.InRange(g.pParalyzed, 2, 4);
		Assert.Equal("" + g.pParalyzed, g.paralyzedCounterText.text);
		int bA = g.bAValue, bD = g.bDValue;
		Reveal(game, 9);
		Assert.Equal((2, 0, bA + 1, bD + 1), (g.pAValue, g.pDValue, g.bAValue, g.bDValue));
		var steroids = Reveal(game, 16);
		int paralyzed = g.pParalyzed;
		g.playerLifeAmount = 50;
		g.pPoisoned = 2;
		game.Act("click:" + steroids.name);
		Assert.Equal((3, 1, 51, 0, paralyzed + 3), (g.pAValue, g.pDValue, g.playerLifeAmount, g.pPoisoned, g.pParalyzed));
		Reveal(game, 26);
		Assert.Equal((1, 3), (g.pAValue, g.pDValue));
		Reveal(game, 8);
		Assert.True(g.poisonCounter.activeSelf);
		Assert.InRange(g.pPoisoned, 1, 4);
		Assert.Contains("Otrava na " + (g.pPoisoned + 1) + " kola.", game.Lines);
		Assert.Empty(Engine.Errors);
	}

	// The potion is refused at full life without poison and stays; else it heals one life and cures the poison, and goes.
	[Fact]
	public void PotionHealsOrCuresAndIsRefusedOtherwise()
	{
		var game = Start();
		var potion = Reveal(game, 7);
		game.Act("click:" + potion.name);
		Assert.NotNull(Icon(potion));
		Assert.Contains("[sound] fart01", game.Lines);
		GC.playerLifeAmount = 97;
		GC.pPoisoned = 3;
		game.Act("click:" + potion.name);
		Assert.Null(Icon(potion));
		Assert.Equal((98, 0), (GC.playerLifeAmount, GC.pPoisoned));
		Assert.False(GC.poisonCounter.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// Chest, purse and key pay coins at once, the cocoon gems; the rainbow hole takes a tile power of each colour and half the
	// coins or a tenth of the gems; the lottery takes 10 coins a round for five rounds, and refuses under 10 coins.
	[Fact]
	public void ItemsPayAndTakeCoinsGemsAndTilePowers()
	{
		var game = Start();
		int Coins() => PlayerPrefs.GetInt("coins");
		int Gems() => PlayerPrefs.GetInt("gems");
		int Paid(int kind, System.Func<int> count)
		{
			var icon = Icon(Reveal(game, kind));
			int before = count();
			icon.GetComponent<Button>().onClick.Invoke();
			return count() - before;
		}
		Assert.InRange(Paid(3, Coins), 8, 20);
		Assert.InRange(Paid(13, Coins), 3, 6);
		Assert.InRange(Paid(11, Gems), 1, 3);
		Assert.InRange(Paid(1, Coins), 3, 7);
		Assert.True(GC.key);

		game.Act("wait:1");
		PlayerPrefs.SetInt("coins", 41);
		PlayerPrefs.SetInt("gems", 25);
		(GC.tPowerRed, GC.tPowerGreen, GC.tPowerBlue, GC.tPowerYellow) = (2, 0, 1, 3);
		Reveal(game, 17);
		Assert.Equal((1, 0, 0, 2), (GC.tPowerRed, GC.tPowerGreen, GC.tPowerBlue, GC.tPowerYellow));
		Assert.Contains((Coins(), Gems()), new[] { (20, 25), (41, 23) });

		PlayerPrefs.SetInt("coins", 1000);
		var lottery = Reveal(game, 22);
		foreach (int left in new[] { 4, 3, 2, 1, 5 })
		{
			int before = Coins();
			Icon(lottery).GetComponent<Button>().onClick.Invoke();
			Assert.True(Coins() == before - 10 || Coins() >= before + 20);
			Assert.Equal(left, Items.loteryRounds);
			game.Act("wait:1");
		}
		Assert.Null(Icon(lottery));
		PlayerPrefs.SetInt("coins", 9);
		var refused = Reveal(game, 22);
		game.Act("click:" + refused.name);
		Assert.Equal((9, 5), (Coins(), Items.loteryRounds));
		Assert.NotNull(Icon(refused));
		Assert.Empty(Engine.Errors);
	}

	// A revealed bomb counts 3..5 down on every other tile tap (BombCheck) and at zero explodes on the hero, waking the boss.
	// A tap on it throws a dice of 100 that by the hero defuses it, blows it up or counts it one down.
	[Fact]
	public void BombCountsDownAndItsTapDependsOnTheHero()
	{
		var game = Start(1);
		GC.nrOfAtempts = 10;
		var bomb = Icon(Reveal(game, 10)).GetComponent<BombItem>();
		var tile = bomb.transform.parent;
		Assert.InRange(bomb.countdown, 3, 5);
		while (bomb.countdown > 1)
		{
			int count = bomb.countdown;
			Reveal(game, 0);
			Assert.Equal(count - 1, bomb.countdown);
			Assert.Equal("" + bomb.countdown, bomb.GetComponentInChildren<Text>().text);
		}
		Reveal(game, 0);
		Assert.True(bomb == null);
		Assert.NotNull(tile.Find("detonation(Clone)"));
		Assert.Contains("Hero life -1 (bomb)", game.Lines);
		Assert.False(GC.monsterSleep);

		var spot = Reveal(game, 0);
		int nr = System.Array.IndexOf(Tiles(), spot);
		foreach (var (hero, outcomes) in new[] { ("barbar", "xxxt"), ("sorcerer", "dddx"), ("thief", "dxxx"), ("paladin", "ddxt") })
		{
			GC.heroType = hero;
			string got = "";
			foreach (int dice in new[] { 20, 28, 40, 55 })
			{
				spot.itemsID = 10;
				Items.CheckItems(nr);
				game.Act("wait:2");
				var b = Icon(spot).GetComponent<BombItem>();
				b.countdown = 3;
				int lines = game.Lines.Count;
				for (int s = 0; ; s++)
				{
					UnityEngine.Random.InitState(s);
					if (UnityEngine.Random.Range(1, 101) == dice) { UnityEngine.Random.InitState(s); break; }
				}
				Items.Bomb(b.gameObject, nr);
				got += b.countdown == 2 ? "t" : game.Lines.Skip(lines).Contains("Hero life -1 (bomb)") ? "x" : "d";
				b.countdown = 0;
			}
			Assert.Equal(outcomes, got);
		}
		Assert.Empty(Engine.Errors);
	}

	// The thief carries off every revealed item but the key and the door, showing up where each lay, then goes home.
	[Fact]
	public void ThiefCarriesTheRevealedItemsOff()
	{
		var game = Start();
		var loot = new[] { Reveal(game, 3), Reveal(game, 5) };
		var door = Reveal(game, 2);
		var tile = Reveal(game, 18);
		var thief = Icon(tile);
		Assert.All(loot, t => Assert.True(Icon(t) == null && t.drained));
		Assert.NotNull(door.transform.Find("Door Closed(Clone)"));
		Assert.Equal(2, thief.transform.Cast<Transform>().Count(c => c.name == "Dust(Clone)"));
		Assert.Equal(tile.transform.position, thief.transform.position);
		Assert.Equal("Idle1", thief.GetComponentInChildren<SkeletonAnimation>().CurrentClip);
		Assert.Empty(Engine.Errors);
	}

	// The root of the lost hides the room again: revealed items come back as trap, poison, bomb or web, the door and the
	// boss (while the key is not taken) as themselves, and every other tile can be tapped again.
	[Fact]
	public void RootHidesTheRevealedItemsAgain()
	{
		var game = Start();
		var (chest, door, empty, boss) = (Reveal(game, 3), Reveal(game, 2), Reveal(game, 0), Reveal(game, 1));
		var root = Reveal(game, 21);
		Assert.Null(Icon(chest));
		Assert.Contains(chest.itemsID, new[] { 4, 8, 10, 12 });
		Assert.Equal(chest.itemsID, chest.keepItID);
		Assert.Equal((2, 1, 0), (door.itemsID, boss.itemsID, empty.itemsID));
		Assert.False(GC.doorsDiscovered);
		Assert.Null(door.transform.Find("Door Closed(Clone)"));
		Assert.All(Tiles().Where(t => t != root), t => Assert.True(t.GetComponent<Button>().interactable));
		Assert.Empty(Engine.Errors);
	}

	// The war horn wakes the sleeping boss and brings out the minion of a nest, each shown on its own tile.
	[Fact]
	public void WarHornWakesTheBossAndTheNest()
	{
		var game = Start(1);
		GC.nrOfAtempts = 10;
		var boss = Tiles().Single(t => t.itemsID == 1);
		var nest = Tiles().Single(t => t.itemsID == 15);
		Reveal(game, 24);
		Assert.Equal((false, false, true, 0), (GC.monsterSleep, GC.monsterHidden, GC.monsterAhead, GC.nrOfAtempts));
		Assert.Equal(GameObject.Find("Zero Position").transform.position, GameObject.Find("Boss").transform.position);
		Assert.Equal((0, 0), (boss.itemsID, nest.itemsID));
		Assert.NotNull(boss.transform.Find("BossIco(Clone)"));
		Assert.NotNull(nest.transform.Find("Nest 01(Clone)"));
		Assert.True(GC.minion);
		Assert.Empty(Engine.Errors);
	}

	// Moonstone and voodoo doll shake and stay while the boss hides; once it is out the evil idol strengthens it, the doll
	// strikes it with its own attack, the moonstone puts it to sleep for three turns, the reflect switch raises its mirror.
	[Fact]
	public void ItemsAgainstTheBoss()
	{
		var game = Start();
		var g = GC;
		var (stone, doll) = (Reveal(game, 19), Reveal(game, 20));
		game.Act("click:" + stone.name);
		game.Act("click:" + doll.name);
		Assert.True(Icon(stone) && Icon(doll));
		Assert.Equal(2, game.Lines.Count(l => l == "[sound] incorrect01"));
		Reveal(game, 1);
		int life = g.bossLifeAmount, attack = g.bAValue, defence = g.bDValue;
		Reveal(game, 25);
		Assert.Equal((life + 1, life + 1, attack + 1, defence + 1), (g.bossLifeAmount, g.bossLifeAmountMax, g.bAValue, g.bDValue));
		game.Act("click:" + doll.name);
		Assert.Equal(life + 1 - g.bAValue, g.bossLifeAmount);
		game.Act("click:" + stone.name);
		Assert.Equal((true, 3), (g.monsterSleep, g.nrOfAtempts));
		Assert.Equal("Sleep", GameObject.FindGameObjectWithTag("boss").GetComponent<SkeletonAnimation>().CurrentClip);
		Reveal(game, 28);
		Assert.True(g.reflectEffBoss.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// A curse or gift card and the boss's own card (marked as an item) join the deck; barbed wire freezes the next card of
	// the deck away; magic fire burns the hand, which is dealt again.
	[Fact]
	public void CardItemsChangeTheDeck()
	{
		var game = Start();
		var tile = Reveal(game, 14);
		Reveal(game, 29);
		Assert.Equal(17, CM.deck.Length);
		Assert.Single(CM.deck, c => c.GetComponent<Card_Script>().cardID == 666);
		Assert.Equal("Card SWAP", Assert.Single(CM.deck, c => c.GetComponent<Card_Script>().item).name);
		Assert.True(tile.drained);
		Assert.Null(GameObject.Find("cardIcon(Clone)"));
		int top = CM.cardOnTop;
		Reveal(game, 23);
		Assert.Equal(top + 1, CM.cardOnTop);
		Assert.True(CM.deck[top].GetComponent<Card_Script>().cardWasPlayed);
		var hand = CM.deck.Where(c => c.GetComponent<Card_Script>().cardPosition > 0).ToArray();
		Reveal(game, 27);
		Assert.All(hand, c => Assert.True(c.GetComponent<Card_Script>().cardWasPlayed));
		Assert.Equal(4, CM.deck.Except(hand).Count(c => c.GetComponent<Card_Script>().cardPosition > 0));
		Assert.Empty(Engine.Errors);
	}
}
