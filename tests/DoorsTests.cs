using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

// Keys, doors, rooms and floors, tunnels, bases, the pause map and trophies.
public class DoorsTests
{
	static string Tile(int item) => Tiles().First(t => t.keepItID == item).name;
	static bool Has(string parent, string child) => Game.Find(parent).transform.Find(child) != null;

	// The boss's tile tapped, then the attack button until the boss dies.
	static void KillBoss(Game game)
	{
		game.Act("click:" + Tile(1));
		game.Act("wait:1");
		for (int i = 0; i < 6 && !GC.monsterDead; i++)
		{
			game.Act("click:Attack Button");
			game.Act("wait:2");
		}
	}

	// Leaves room `from`: its boss counted dead and its key taken, the door tile is tapped open, then tapped to go on.
	static void Door(Game game, int from)
	{
		(GC.roomsCounter, GC.bossLifeAmount, GC.key) = (from, 0, true);
		game.Act("click:" + Tile(2));
		game.Act("click:" + Tile(2));
		game.Act("wait:3");
	}

	static void Close(Game game, string map = "Map")
	{
		game.Act("click:" + map);
		game.Act("wait:2");
	}

	[Fact]
	public void TheKilledBossKeyOpensTheDoorToTheNextRoom()
	{
		var game = StartGame();
		string boss = Tile(1), door = Tile(2);
		game.Act("click:" + door);
		KillBoss(game);
		Assert.True(GC.monsterDead && Has(door, "Door Closed(Clone)"));
		game.Act("click:" + boss);
		Assert.True(GC.key);
		Assert.True(Has(door, "Door Opened(Clone)"));
		game.Act("click:" + door);
		game.Act("wait:3");
		Assert.Equal((1, 1, true), (GC.roomsCounter, GC.gameRooms, GC.pause));
		Assert.True(Has("Window 00", "Mapico OK(Clone)") && Has("Window 01", "Mapico Fight(Clone)"));
		Close(game);
		Assert.False(GC.pause);
		Assert.False(Has(Tile(2), "Door Opened(Clone)"));
		Assert.All(Tiles(), t => Assert.True(t.GetComponent<Button>().interactable));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ATunnelIsDugForTheGemsAndTaken()
	{
		var game = StartGame();
		PlayerPrefs.SetInt("gems", 7);
		PlayerPrefs.SetString("tunnels01", "01000");
		Door(game, 13);
		Assert.Equal(13, GC.roomsCounter);
		Assert.Single(GameObject.FindGameObjectsWithTag("dwarf"));
		game.Act("click:Enter Button");
		game.Act("wait:3");
		Assert.Equal(14, GC.roomsCounter);
		Assert.Equal("-7", GameObject.Find("Digging Button(Clone)").GetComponentInChildren<Text>().text);
		game.Act("click:Digging Button(Clone)");
		Assert.Equal(("11000", 0, "0"), (PlayerPrefs.GetString("tunnels01"), PlayerPrefs.GetInt("gems"), GC.gemsText.text));
		Assert.False(GameObject.Find("Barricade 1"));
		Assert.True(GameObject.Find("GoToTunnel Button(Clone)"));
		Close(game);
		Assert.False(GameObject.Find("GoToTunnel Button(Clone)"));

		Door(game, 1);
		game.Act("click:GoToTunnel Button(Clone)");
		Assert.Equal((13, "10000"), (GC.roomsCounter, GC.usedTunnels));
		Assert.True(Has("Tunnel 1", "Mapico OK(Clone)") && Has("Window 13", "Mapico Fight(Clone)"));
		Assert.False(Has("Window 05", "Mapico OK(Clone)"));
		Close(game);
		Assert.Equal(("floor2RoomBckg(Clone)", 6), (GameObject.Find("Room Bckg").transform.GetChild(0).name, GC.bossLifeAmountMax));
		Assert.Empty(Engine.Errors);
	}

	// Base marks the room as a base in the dungeon's save, heals, and stamps the bases map, whose close unpauses.
	[Fact]
	public void TheBaseCardStampsTheMapAndItsCloseUnpauses()
	{
		var game = StartGame(seed: 4);
		PlayerPrefs.SetInt("coins", 40);
		GC.playerLifeAmount = 5;
		game.Act("drag:Card BASE:Play Card");
		Assert.Equal(("0///", true, false, 10, 0), (PlayerPrefs.GetString("dng001"), GC.pause, GC.canUnpause, GC.playerLifeAmount, PlayerPrefs.GetInt("coins")));
		Assert.True(GC.shrineFull.activeSelf);
		Assert.True(GameObject.Find("Bases Map"));
		game.Act("wait:3");
		Assert.True(Has("Window 00", "Mapico Base(Clone)") && Has("Window 00", "stampStain(Clone)"));
		Close(game, "Bases Map");
		Assert.False(GameObject.Find("Bases Map"));
		Assert.False(GC.pause);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EscapeOpensAndClosesThePauseMap()
	{
		var game = StartGame();
		game.Act("key:escape");
		Assert.True(GameObject.Find("Pause Map"));
		game.Act("key:escape");
		Assert.True(GameObject.Find("Pause Map"));
		game.Act("wait:1");
		Assert.True(GC.pause && GC.canUnpause);
		game.Act("key:escape");
		Assert.False(GameObject.Find("Pause Map"));
		Assert.False(GC.pause);
		game.Act("wait:1");
		game.Act("key:escape");
		game.Act("click:" + Tile(0));
		Assert.False(GameObject.Find("Pause Map"));
		Assert.Equal(0, GC.gameTiles);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABossKilledForTheFirstTimeShowsItsTrophy()
	{
		var game = StartGame();
		KillBoss(game);
		Assert.Equal("2000000000000000", PlayerPrefs.GetString("bosses"));
		Assert.True(Has("Place For Trophy", "trophyBoss01(Clone)"));
		game.Act("click:Trophy Close");
		Assert.False(GameObject.Find("Trophy Window"));
		Assert.True(Has("Game UI", "Trophy Dust(Clone)"));
		Assert.Contains("[sound] collect01", game.Lines);
		Assert.Empty(Engine.Errors);
	}

	// A trophy already won (its bonus taken too) is neither shown nor written again.
	[Fact]
	public void AWonTrophyIsNotShownAgain()
	{
		var game = StartGame();
		PlayerPrefs.SetString("bosses", "3000000000000000");
		KillBoss(game);
		Assert.True(GC.monsterDead);
		Assert.False(GameObject.Find("Trophy Window"));
		Assert.Equal("3000000000000000", PlayerPrefs.GetString("bosses"));
		Assert.Empty(Engine.Errors);
	}

	// The dwarf waits at the doors of rooms 13, 23, 33, 41 and 47 while their tunnel is closed and there are gems;
	// the map offers to dig on entering rooms 14, 24, 34, 42 and 48, and to take a dug tunnel from rooms 2, 14, 24, 34 and 42.
	[Fact]
	public void TunnelsAreOfferedAtTheirRoomsOnly()
	{
		var game = StartGame();
		PlayerPrefs.SetInt("gems", 1);
		var rooms = GameObject.Find("Rooms").GetComponent<Rooms>();
		int[] Offers(string tunnels, string button)
		{
			PlayerPrefs.SetString("tunnels01", tunnels);
			return Enumerable.Range(0, 50).Where(r =>
			{
				GC.roomsCounter = r;
				rooms.ShowWindows(true);
				var b = GameObject.Find(button);
				if (b == null) return false;
				Object.DestroyImmediate(b);
				return true;
			}).ToArray();
		}
		Assert.Equal(new[] { 14, 24, 34, 42, 48 }, Offers("00000", "Digging Button(Clone)"));
		Assert.Equal(new[] { 2, 14, 24, 34, 42 }, Offers("11111", "GoToTunnel Button(Clone)"));

		PlayerPrefs.SetString("tunnels01", "00000");
		Door(game, 12);
		Assert.Equal(13, GC.roomsCounter);
		var door = Game.Find("Door Opened(Clone)").GetComponent<Door_Opened>();
		foreach (int r in new[] { 13, 23, 33, 41, 47 })
		{
			GC.roomsCounter = r;
			door.GotoNewRoom();
			Assert.Equal((r, true), (GC.roomsCounter, door.canDigTunnel));
		}
		PlayerPrefs.SetInt("gems", 0);
		door.GotoNewRoom();
		Assert.Equal(48, GC.roomsCounter);
		PlayerPrefs.SetInt("gems", 1);
		PlayerPrefs.SetString("tunnels01", "10000");
		GC.roomsCounter = 13;
		door.GotoNewRoom();
		Assert.Equal((14, false), (GC.roomsCounter, door.canDigTunnel));
		Assert.Empty(Engine.Errors);
	}

	// Rooms 7, 18, 28, 37 and 44 are treasure rooms that close floors 1 to 5, 49 is the final room; each floor has its
	// backgrounds, tiles and stronger bosses, and treasure and final rooms hold the boss card (item 29).
	[Fact]
	public void TheRoomNumberChoosesTheFloor()
	{
		var game = StartGame();
		foreach (var (room, back, tile, life) in new[] { (7, "treasure", "treasureTile", 4), (8, "floor2", "tile.floor2", 6), (19, "floor3", "tile.floor3", 8), (49, "final", "finalTile", 16) })
		{
			Door(game, room - 1);
			Close(game);
			Assert.Equal(back + "RoomBckg(Clone)", GameObject.Find("Room Bckg").transform.GetChild(0).name);
			Assert.All(Tiles(), t => Assert.Matches("^" + tile, t.transform.GetChild(0).name));
			Assert.Equal(life, GC.bossLifeAmountMax);
			Assert.Equal(room == 7 || room == 49, Tiles().Any(t => t.keepItID == 29));
		}
		Assert.Empty(Engine.Errors);
	}

	// A room whose number is in the dungeon's bases string (chars below '0' are none) heals the hero fully when entered.
	[Fact]
	public void ABaseRoomBuildsAShrine()
	{
		var game = StartGame();
		PlayerPrefs.SetString("dng001", "/1//");
		GC.playerLifeAmount = 4;
		Door(game, 0);
		Assert.True(GC.buildShrine);
		Close(game);
		Assert.Equal((10, false), (GC.playerLifeAmount, GC.buildShrine));
		Assert.True(GC.shrineFull.activeSelf);
		Door(game, 1);
		Close(game);
		Assert.False(GC.shrineFull.activeSelf);

		// RoomBase writes the active room into the bases string, and the map stamps it beside the others.
		GameObject.Find("Rooms").GetComponent<Rooms>().RoomBase();
		Assert.Equal("21//", PlayerPrefs.GetString("dng001"));
		Assert.True(Has("Window 02", "Mapico Base(Clone)") && Has("Window 01", "Mapico Base(Clone)"));
		Assert.Empty(Engine.Errors);
	}
}
