// The Map scene: the dungeon map and the base view, switched by Map_Controller.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		public static void Map()
		{
			Camera();
			var map = Obj("Map UI");
			var cards = Obj("Cards UI").Off();
			var mc = Add<Map_Controller>(Obj("Map Controller"), m => { m.mapUI = map; m.cardsUI = cards; });
			Btn("Dungeon 001", map, 0, 0, mc, "LoadDungeon", "dng001");
			Btn("Base Button", map, 3, -3, mc, "ChangeMenu", "base");
			Btn("Map Button", cards, -3, -3, mc, "ChangeMenu", "map");
		}
	}
}
