using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

public class CardsTests
{
	static Card_Script Hand(int slot) => CM.deck.Select(c => c.GetComponent<Card_Script>()).First(c => c.cardPosition == slot);
	static int Wealth() => PlayerPrefs.GetInt("coins") + GC.tPowerRed + GC.tPowerGreen + GC.tPowerBlue + GC.tPowerYellow;
	static int Price(Card_Script c) => c.priceCoins + c.priceRed + c.priceGreen + c.priceBlue + c.priceYellow;

	// A game whose deck holds 15 cards of one kind (or the deck given), with coins and 5 of each tile power.
	static Game Deal(int id, string hero = "barbar", string deck = null, int coins = 100, int powers = 5)
	{
		var game = StartGame(hero, deck ?? new string((char)(id + 48), 15));
		PlayerPrefs.SetInt("coins", coins);
		GC.tPowerRed = GC.tPowerGreen = GC.tPowerBlue = GC.tPowerYellow = powers;
		return game;
	}

	// Taps a tile holding the item (a free tile is given the item first).
	static void Tap(Game game, int item)
	{
		var tile = Tiles().FirstOrDefault(t => t.itemsID == item) ?? Tiles().First(t => t.itemsID == 0 && t.GetComponent<Button>().interactable);
		tile.itemsID = item;
		game.Act("click:" + tile.name);
		game.Act("wait:1");
	}

	static void Drag(Game game, int slot, string zone = "Play Card")
	{
		game.Act("drag:Card Position " + slot + ":" + zone);
		game.Act("wait:3");
	}

	// A card dragged to Play is paid for, takes effect, goes to the centre, and the next deck card fills its slot.
	[Fact]
	public void APlayedCardIsPaidTakesEffectAndIsReplaced()
	{
		var game = Deal(2);
		var card = Hand(1);
		game.Act("drag:Card Position 1:Play Card");
		Assert.Equal(GameObject.Find("Cards Show Position").transform.position, card.transform.position);
		game.Act("wait:3");
		Assert.Equal((4, 4), (GC.pAValue, GC.tPowerRed));
		Assert.Equal("4", GameObject.Find("RedTP Text").GetComponent<Text>().text);
		Assert.Equal(GameObject.Find("Cards Mid Hideout").transform.position, card.transform.position);
		Assert.Same(CM.deck[4], Hand(1).gameObject);
		Assert.Equal(GameObject.Find("Card Position 1").transform.position, CM.deck[4].transform.position);
		Assert.Equal(5, CM.cardOnTop);
		Assert.Empty(Engine.Errors);
	}

	// A card the player cannot pay is not interactable; dragged to Play it shakes back to its slot and nothing is spent.
	[Fact]
	public void AnUnaffordableCardShakesAndCostsNothing()
	{
		var game = Deal(2, powers: 0);
		var card = Hand(1);
		Drag(game, 1);
		Assert.False(card.GetComponent<Button>().interactable);
		Assert.Contains("[sound] incorrect01", game.Lines);
		Assert.Equal(GameObject.Find("Card Position 1").transform.position, card.transform.position);
		Assert.Equal((3, 0, 4), (GC.pAValue, GC.tPowerRed, CM.cardOnTop));
		Assert.Empty(Engine.Errors);
	}

	// A card dropped burns for its price as rewards at the cost of one life, once per turn.
	[Fact]
	public void ADroppedCardBurnsForItsPriceAtOneLife()
	{
		var game = Deal(28, coins: 0, powers: 0);
		var card = Hand(1);
		Drag(game, 1, "Drop Card");
		Assert.Equal((9, 2, 1, 2, 1), (GC.playerLifeAmount, GC.tPowerRed, GC.tPowerGreen, GC.tPowerBlue, GC.tPowerYellow));
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
		Assert.True(card.cardWasPlayed);
		Assert.Same(CM.deck[4], Hand(1).gameObject);
		Assert.False(GC.canDropCard);
		var next = Hand(2);
		Drag(game, 2, "-7.5,-2");
		Assert.Equal((9, 100), (GC.playerLifeAmount, PlayerPrefs.GetInt("coins")));
		Assert.Same(next, Hand(2));
		Assert.Empty(Engine.Errors);
	}

	// The Info zone opens the info box on the card's preview, with its prices per level.
	[Fact]
	public void TheInfoZoneShowsTheCardsPricesPerLevel()
	{
		var game = Deal(28);
		Drag(game, 1, "Info Card");
		var preview = GameObject.Find("Card MAXLIFEUP Preview").transform;
		Assert.Equal(new[] { 5, 3, 1, 0 }, Enumerable.Range(0, 4).Select(l => preview.Find("Level" + l).Cast<Transform>().Count(p => p.name.EndsWith("Price(Clone)"))));
		Assert.Equal("100", preview.Find("Level2/goCoinsPrice(Clone)").GetComponentInChildren<Text>().text);
		Assert.Single(GameObject.FindGameObjectsWithTag("cardpreview"));
		Assert.Equal(GameObject.Find("Card Position 1").transform.position, Hand(1).transform.position);
		Assert.Empty(Engine.Errors);
	}

	// With gems a card rises one level in the LevelUp zone and again by the info box's button; without, no zone is offered.
	[Fact]
	public void ACardLevelsUpInTheZoneAndInTheInfoBox()
	{
		var game = Deal(2);
		PlayerPrefs.SetInt("gems", 600);
		Drag(game, 1, "LevelUp Card");
		Assert.Equal('2', PlayerPrefs.GetString("cardsColl1")[1]);
		Assert.Equal("500", GameObject.Find("Gems Text").GetComponent<Text>().text);
		Assert.All(CM.deck, c => Assert.Equal((1, 1), (c.GetComponent<Card_Script>().cardLevel, c.transform.Cast<Transform>().Count(p => p.name == "goRedPrice(Clone)"))));
		Drag(game, 1, "Info Card");
		game.Act("click:Level Up");
		Assert.Equal(('3', 0, 2), (PlayerPrefs.GetString("cardsColl1")[1], PlayerPrefs.GetInt("gems"), Hand(1).cardLevel));
		Assert.NotNull(GameObject.Find("Card ATTACK Preview").transform.Find("Level2/fireWorks(Clone)"));
		Drag(game, 1, "7.5,2");
		Assert.Equal('3', PlayerPrefs.GetString("cardsColl1")[1]);
		Assert.Empty(Engine.Errors);
	}

	// A boss card taken from an item joins the deck and, once played, is owned in the collection.
	[Fact]
	public void APlayedBossCardFromAnItemBecomesOwned()
	{
		var game = Deal(2, deck: "2222");
		Tap(game, 1);
		Tap(game, 29);
		Assert.Equal(("Card POISONSTAB", true), (CM.deck[4].name, CM.deck[4].GetComponent<Card_Script>().item));
		Drag(game, 1);
		Drag(game, 1);
		Assert.Equal('1', PlayerPrefs.GetString("cardsColl1")[19]);
		Assert.Equal(1, GC.bossPoisoned);
		Assert.NotNull(Host.Game.Find("Card POISONSTAB(Clone)"));
		game.Act("wait:5");
		Assert.Null(Host.Game.Find("Card POISONSTAB(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	// Backup gathers the played cards back and deals a fresh hand from the reshuffled deck.
	[Fact]
	public void BackupReshufflesThePlayedCardsBack()
	{
		var game = Deal(31);
		Drag(game, 2, "Drop Card");
		Drag(game, 1);
		game.Act("wait:1");
		Assert.Equal(4, CM.cardOnTop);
		Assert.All(CM.deck, c => Assert.False(c.GetComponent<Card_Script>().cardWasPlayed));
		Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(1, 4).Select(s => Hand(s).cardPosition));
		Assert.Empty(Engine.Errors);
	}

	// The thief's skill button shows the next deck card for a while and goes.
	[Fact]
	public void TheThiefSkillShowsTheNextCard()
	{
		var game = Deal(2, "thief", "23456789:;<=>A?");
		game.Act("click:Thief Skill");
		var shown = Host.Game.Find(CM.deck[4].name + "(Clone)");
		Assert.NotNull(shown);
		Assert.False(Host.Game.Find("Thief Skill").activeSelf);
		Assert.Equal(4, CM.cardOnTop);
		game.Act("wait:4");
		Assert.False(shown);
		Assert.Empty(Engine.Errors);
	}

	// The sorcerer's skill button reshuffles the cards not yet played, the hand with them.
	[Fact]
	public void TheSorcererSkillReshufflesTheRestOfTheDeck()
	{
		var game = Deal(2, "sorcerer", "23456789:;<=>B?");
		var before = CM.deck.ToArray();
		game.Act("click:Sorcerer Skill");
		game.Act("wait:2");
		Assert.NotEqual(before, CM.deck);
		Assert.Equal(before.OrderBy(c => c.name), CM.deck.OrderBy(c => c.name));
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(GameObject.Find("Card Position " + (i + 1)).transform.position, CM.deck[i].transform.position));
		Assert.False(Host.Game.Find("Sorcerer Skill").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// The barbarian has no skill button; his card turns his defence into damage to the boss; the paladin's heals fully for all coins and burns the hand.
	[Fact]
	public void TheBarbarianAndPaladinSkillCards()
	{
		var game = Deal(16);
		Assert.False(Host.Game.Find("Thief Skill").activeSelf || Host.Game.Find("Sorcerer Skill").activeSelf);
		Tap(game, 1);
		Drag(game, 1);
		Assert.Equal(3, GC.bossLifeAmount);
		Assert.Empty(Engine.Errors);

		game = Deal(19, "paladin");
		GC.playerLifeAmount = 4;
		var hand = Enumerable.Range(1, 4).Select(Hand).ToArray();
		Drag(game, 1);
		Assert.Equal((10, 0), (GC.playerLifeAmount, PlayerPrefs.GetInt("coins")));
		Assert.All(hand, c => Assert.True(c.cardWasPlayed));
		Assert.DoesNotContain(Enumerable.Range(1, 4).Select(Hand), c => hand.Contains(c));
		Assert.Empty(Engine.Errors);
	}

	// Each of the 35 kinds, with a target for it (boss shown, minion, mercenary, life to heal, a card played before Backup), reaches its handler
	// and is paid for once: coins and tile powers drop by its price, plus what it grants or takes (CoinsUp 30% of the coins,
	// Paladin01 all coins, NightShadow and CardShred two tile powers).
	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)]
	[InlineData(10)] [InlineData(11, 30)] [InlineData(12)] [InlineData(13)] [InlineData(14)] [InlineData(15)] [InlineData(16)] [InlineData(17)]
	[InlineData(18)] [InlineData(19, -100)] [InlineData(20)] [InlineData(21)] [InlineData(22)] [InlineData(23)] [InlineData(24)] [InlineData(25)]
	[InlineData(26, 2)] [InlineData(27, 2)] [InlineData(28)] [InlineData(29)] [InlineData(30)] [InlineData(31)] [InlineData(32)] [InlineData(33)]
	[InlineData(34)] [InlineData(35)]
	public void EachKindIsPlayedAndPaidOnce(int id, int grant = 0)
	{
		var game = Deal(id);
		Tap(game, 1);
		Tap(game, 15);
		GC.MercenaryControl("hire", 2);
		GC.playerLifeAmount = 5;
		if (id == 31) Drag(game, 2, "Drop Card");
		int wealth = Wealth(), price = Price(Hand(1));
		Drag(game, 1);
		Assert.DoesNotContain("[sound] incorrect01", game.Lines);
		Assert.Equal(wealth - price + grant, Wealth());
		Assert.Empty(Engine.Errors);
	}

	// The curse and bonus cards an item adds take or give what their names say, at no price.
	[Theory]
	[InlineData("RedDown", -1)] [InlineData("GreenDown", -1)] [InlineData("BlueDown", -1)] [InlineData("YellowDown", -1)] [InlineData("10CoinsDown", -10)]
	[InlineData("RedUp", 1)] [InlineData("GreenUp", 1)] [InlineData("BlueUp", 1)] [InlineData("YellowUp", 1)] [InlineData("5CoinsUp", 5)]
	public void CurseAndBonusCardsTakeOrGiveWhatTheyName(string kind, int change)
	{
		var game = Deal(2, deck: "2222");
		CM.AddCardToDeck(Object.Instantiate((GameObject)typeof(Cards_Manager).GetField("card" + kind).GetValue(CM), CM.transform));
		Drag(game, 1);
		int wealth = Wealth();
		var card = Hand(1);
		Drag(game, 1);
		Assert.True(card.cardWasPlayed && card.removeFromDeck);
		Assert.Equal(wealth + change, Wealth());
		Assert.Empty(Engine.Errors);
	}

	// Refused with no target (boss hidden, no minion or mercenary, full life, nothing played yet): the card shakes back, nothing spent.
	[Theory]
	[InlineData(3)] [InlineData(5)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(14)] [InlineData(15)] [InlineData(16)] [InlineData(20)]
	[InlineData(21)] [InlineData(22)] [InlineData(23)] [InlineData(25)] [InlineData(26)] [InlineData(29)] [InlineData(30)] [InlineData(31)] [InlineData(32)]
	public void ACardWithNoTargetIsRefused(int id)
	{
		var game = Deal(id);
		var card = Hand(1);
		Drag(game, 1);
		Assert.Contains("[sound] incorrect01", game.Lines);
		Assert.False(card.cardWasPlayed);
		Assert.Equal(GameObject.Find("Card Position 1").transform.position, card.transform.position);
		Assert.Equal(120, Wealth());
		Assert.Empty(Engine.Errors);
	}

	// Levels raise the power: levels bought in the LevelUp zone, then the card played on the shown boss.
	[Theory]
	[InlineData(2, 2, "pAValue", 3)]
	[InlineData(3, 2, "bossLifeAmount", -3)]
	[InlineData(10, 1, "merLifeAmount", 3)]
	public void LevelsRaiseThePower(int id, int levels, string field, int change)
	{
		var game = Deal(id);
		PlayerPrefs.SetInt("gems", 600);
		for (int l = 0; l < levels; l++) Drag(game, 1, "LevelUp Card");
		Tap(game, 1);
		var value = typeof(Game_Controller).GetField(field);
		int before = (int)value.GetValue(GC);
		Drag(game, 1);
		Assert.Equal(before + change, (int)value.GetValue(GC));
		Assert.Empty(Engine.Errors);
	}
}
