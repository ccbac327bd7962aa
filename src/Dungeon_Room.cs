/*
 * Lays out the current room's tiles and reveals hidden items on them. CreateRoom works out the
 * floor and whether this is a treasure room from the Game_Controller's roomsCounter and
 * floorStarts, builds a list of item kinds, shuffles the tile order and gives the first tiles
 * those kinds. ShowItem picks random tiles that still hold an item and starts the Items Manager's
 * preview on each. Both use gControl, which Start looks up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dungeon_Room : MonoBehaviour
{
	public GameObject[] roomArrayV;
	public Game_Controller gControl;

	//First floor on which each item kind 3..28 lies
	int[] kindFloor = { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 1, 1, 1, 3, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5 };
	int[] treasureKinds = { 3, 5, 6, 7, 11, 13, 16, 19, 22 };

	void Start()
	{
		gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
	}

	/// <summary>
	/// Returns the index of the first tile with that name, or -1 when none matches.
	/// </summary>
	public int ButtNrInArray(string tileName)
	{
		for (int i = 0; i < roomArrayV.Length; i++)
		{
			if (roomArrayV[i].name == tileName) return i;
		}
		return -1;
	}

	/// <summary>
	/// Returns whether any tile held an item, even when howMany is 0; each chosen tile leaves the
	/// list, so no tile is previewed twice.
	/// </summary>
	public bool ShowItem(int howMany)
	{
		List<GameObject> hidden = new List<GameObject>();
		for (int i = 0; i < roomArrayV.Length; i++)
		{
			if (roomArrayV[i].GetComponent<Tile_script>().itemsID != 0) hidden.Add(roomArrayV[i]);
		}
		bool found = hidden.Count > 0;

		for (int i = 0; i < howMany && hidden.Count > 0; i++)
		{
			GameObject tile = hidden[Random.Range(0, hidden.Count)];
			hidden.Remove(tile);
			StartCoroutine(gControl.itemsManager.ItemPreview(tile));
		}
		return found;
	}

	public void CreateRoom()
	{
		int floor = 1;
		bool treasure = false;
		//The last room of each of the first five floors is a treasure room; the final room is laid out by its own rule below.
		for (int i = 0; i < 5; i++)
		{
			// Example: roomsCounter 7 equals floorStarts[0] - 1, so it is a treasure room on floor
			// 1; at 8 the floor becomes 2.
			if (gControl.roomsCounter >= gControl.floorStarts[i]) floor++;
			if (gControl.roomsCounter == gControl.floorStarts[i] - 1) treasure = true;
		}

		List<int> items = new List<int> { 1, 2 };
		List<int> pool = new List<int>();
		if (treasure) pool.AddRange(treasureKinds);
		else
		{
			for (int k = 3; k < 29; k++)
			{
				// A kind joins the pool once its first floor is reached; on floor 1 that is kinds
				// 3 to 8 and 13 to 15.
				if (kindFloor[k - 3] <= floor) pool.Add(k);
			}
		}
		// Kinds 1 and 2 are placed in every room; 29 is added in treasure rooms and in room 49.
		if (treasure || gControl.roomsCounter == 49) items.Add(29);

		int amount;
		// Random.Range excludes its upper int bound: a treasure room aims for 8 to 11 items, and
		// floor 2 outside one for 2 + 3 + 2 + 0..2, that is 7 to 9.
		if (treasure) amount = Random.Range(8, 12);
		else amount = items.Count + 3 + floor + Random.Range(0, 3);
		while (items.Count < amount && items.Count < roomArrayV.Length && pool.Count > 0)
		{
			int kind = pool[Random.Range(0, pool.Count)];
			// Kinds above 14 leave the pool once picked, so each appears at most once per room;
			// kinds 3 to 14 can repeat.
			if (kind > 14) pool.Remove(kind);
			items.Add(kind);
		}

		int[] order = new int[roomArrayV.Length];
		for (int i = 0; i < order.Length; i++) order[i] = i;
		// Fisher–Yates shuffle of the tile indices, so the items land on random tiles.
		for (int i = order.Length - 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			int tmp = order[i];
			order[i] = order[r];
			order[r] = tmp;
		}

		for (int i = 0; i < order.Length; i++)
		{
			GameObject tile = roomArrayV[order[i]];
			foreach (Transform child in tile.transform)
			{
				Destroy(child.gameObject);
			}
			tile.GetComponent<Button>().interactable = true;
			Tile_script tileScript = tile.GetComponent<Tile_script>();
			tileScript.itemsID = 0;
			// Tiles past the end of items keep 0, which marks them empty.
			if (i < items.Count) tileScript.itemsID = items[i];
			tileScript.keepItID = tileScript.itemsID;
			tileScript.InitializeTile();
		}

		FindObjectOfType<Room_Background>().SwitchBackgrounds();
	}
}
