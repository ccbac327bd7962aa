using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	// A saved game with the hero and his deck of 15 (cards 1..19 owned), opened in the Game scene with its map closed.
	public static Game StartGame(string hero = "barbar", string deck = "@12456789:;<=>?00000", int seed = 1)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Load(new[] { "string hero " + hero, "string Dungeon dng001", "string dng001 ////", "string bosses 0000000000000000",
			"string tunnels01 00000", "string cardsColl1 " + new string('1', 19) + new string('0', 16), "string cardsColl2 " + new string('0', 35) });
		PlayerPrefs.SetString("cardsDeck" + (System.Array.IndexOf(new[] { "barbar", "thief", "sorcerer", "paladin" }, hero) + 1), deck);
		var game = new Game(seed, false);
		game.Start("Game");
		game.Act("wait:1");
		game.Act("click:Map");
		game.Act("wait:2");
		return game;
	}

	public static Game_Controller GC => GameObject.Find("Game Controller").GetComponent<Game_Controller>();
	public static Cards_Manager CM => GameObject.Find("Cards Manager").GetComponent<Cards_Manager>();
	public static Tile_script[] Tiles() => GameObject.Find("Room").GetComponent<Dungeon_Room>().roomArrayV.Select(t => t.GetComponent<Tile_script>()).ToArray();
	public static bool On(string name) => Game.Find(name).activeInHierarchy;

	// The map is shown, its close builds the room: four cards dealt, 20 tiles with one boss and one door, the floor's backgrounds.
	[Fact]
	public void ClosingTheMapDealsTheHandAndBuildsTheRoom()
	{
		var game = StartGame();
		Assert.Equal(15, CM.deck.Length);
		var hand = CM.deck.Where(c => c.GetComponent<Card_Script>().cardPosition > 0).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 4 }, hand.Select(c => c.GetComponent<Card_Script>().cardPosition).OrderBy(p => p));
		Assert.All(hand, c => Assert.Equal(GameObject.Find("Card Position " + c.GetComponent<Card_Script>().cardPosition).transform.position, c.transform.position));
		var tiles = Tiles();
		Assert.Equal(20, tiles.Length);
		Assert.Single(tiles, t => t.itemsID == 1);
		Assert.Single(tiles, t => t.itemsID == 2);
		Assert.All(tiles, t => Assert.NotNull(t.tilenow));
		Assert.False(GameObject.Find("Map"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("background").Length);
		Assert.Contains("[sound] bats", game.Lines);
		Assert.Empty(Engine.Errors);
	}

	// A tapped tile shows its item and is counted; the tile power on a tile goes to its counter.
	[Fact]
	public void TappingTilesRevealsItemsAndCollectsTilePowers()
	{
		var game = StartGame();
		var door = Tiles().Single(t => t.itemsID == 2);
		game.Act("click:" + door.name);
		Assert.NotNull(door.transform.Find("Door Closed(Clone)"));
		Assert.Equal(0, door.itemsID);
		Assert.False(door.GetComponent<Button>().interactable);
		Assert.Equal(1, GC.gameTiles);

		var power = Tiles().First(t => t.tilePower != null && t.itemsID == 0 && t.GetComponent<Button>().interactable);
		string colour = power.tilePower.Substring(3);
		game.Act("click:" + power.name);
		game.Act("wait:1");
		Assert.Equal(1, (int)typeof(Game_Controller).GetField("tPower" + colour).GetValue(GC));
		Assert.Equal("1", GameObject.Find(colour + "TP Text").GetComponent<Text>().text);
		Assert.Null(power.transform.Find("TP " + colour + "(Clone)"));
		Assert.Equal(2, GC.gameTiles);
		Assert.Empty(Engine.Errors);
	}
}
