// The Game scene: the dungeon room, its tiles and items, the hero and the boss, the hand of cards, the map.
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		// The names of the 35 card kinds in card id order (id 1 first); the curse and bonus cards are in CurseCards (Cards_Manager fields card + the first word).
		static readonly string[] CardNames = { "BASE", "ATTACK", "FIREBALL", "MAGIC SHIELD", "MAGNET", "DETECTION", "SLEEP", "REGENERATION",
			"VAMPIRISE", "MERCENARY", "COINSUP", "REFLECTION", "TPCHANGE", "BOSSATTACK", "BOSSDEFF", "BARBAR01", "THIEF01", "SORCERER01",
			"PALADIN01", "POISONSTAB", "DEADARM", "PARALYZE", "SWAP", "EVILBLOOD", "MERCENARYPLUS", "NIGHTSHADOW", "CARDSHRED", "MAXLIFEUP",
			"MINIONFATALKILL", "WENDIGO", "BACKUP", "FAIRPLAY", "HEALINGSPREE", "BALANCE", "GODMODE" };
		/// <summary>
		/// Runs parallel to CardNames: entry i names the Cards_Manager field "card" + CardFields[i]
		/// for card id i + 1. For example, index 4 "MAGNET" goes into cardBarrier. Both arrays hold
		/// 35 entries.
		/// </summary>
		static readonly string[] CardFields = ("Base Attack Fireball MagicShield Barrier Detection Sleep Regeneration Vampirise Mercenary Coinsup Reflection "
			+ "TPChange BossAttack BossDeff Barbar01 Thief01 Sorcerer01 Paladin01 PoisonStab DeadArm Paralyze Swap EvilBlood MercenaryPlus NightShadow "
			+ "CardShred MaxLifeUp MinionFatalKill Wendigo Backup FairPlay HealingSpree Balance GodMode").Split(' ');
		/// <summary>
		/// Each entry is "FieldSuffix CARDNAME": the first word completes the Cards_Manager field
		/// name and the second names the prefab "Card X". All of these get id 666.
		/// </summary>
		static readonly string[] CurseCards = { "RedDown REDDOWN", "GreenDown GREENDOWN", "BlueDown BLUEDOWN", "YellowDown YELLOWDOWN", "10CoinsDown 10COINSDOWN",
			"RedUp REDUP", "GreenUp GREENUP", "BlueUp BLUEUP", "YellowUp YELLOWUP", "5CoinsUp 5COINSUP" };
		// Inspector prices of the cards whose code sets none: c coins, r g b y tile powers.
		static readonly Dictionary<string, string> CardPrices = new Dictionary<string, string> {
			["BASE"] = "c40", ["ATTACK"] = "r1", ["FIREBALL"] = "r2", ["MAGIC SHIELD"] = "b1", ["MAGNET"] = "y2", ["DETECTION"] = "g1", ["SLEEP"] = "b2",
			["REGENERATION"] = "g2", ["VAMPIRISE"] = "r1 g1", ["MERCENARY"] = "c20", ["COINSUP"] = "y1", ["REFLECTION"] = "b1 y1", ["TPCHANGE"] = "c5",
			["BOSSATTACK"] = "r1 y1", ["BOSSDEFF"] = "g1 b1", ["BARBAR01"] = "r2", ["THIEF01"] = "g2", ["SORCERER01"] = "b2", ["PALADIN01"] = "y1",
			["POISONSTAB"] = "g2", ["DEADARM"] = "r2", ["PARALYZE"] = "b2", ["EVILBLOOD"] = "r1 g1 b1", ["MERCENARYPLUS"] = "c30", ["NIGHTSHADOW"] = "y2",
			["CARDSHRED"] = "r1 y1", ["WENDIGO"] = "r2 g1", ["HEALINGSPREE"] = "g3", ["GODMODE"] = "r1 g1 b1 y1" };
		// Items_Manager's icon fields and the names its code looks for (ShowInfoAbout, the bomb, the key).
		const string ItemIcons = "bossIcon BossIco,doorIcon Door,chestIcon Chest,trap01Icon Trap01,minion01Icon Nest 01,shield01Icon Shield01,"
			+ "sword01Icon Sword01,potionH01Button Potion Health,poison01Icon Poison01,magnet01Icon Magnet01,bomb01Icon bomb,webIcon Web,purseIcon Purse,"
			+ "coconIcon Cocon,steroidsIcon Steroids,holeIcon Rainbow Hole,thiefIcon Thief,moonstoneIcon Moonstone,woodooIcon Woodoo Doll,rootIcon Root of Lost,"
			+ "loteryIcon Lotery,wireIcon Barbed Wire,hornIcon War Horn,idolIcon Evil Idol,mirrorIcon Magic Mirror,fireIcon Magic Fire,switchIcon Reflect Switch";
		/// <summary>
		/// Each name becomes one AudioSource in this order, so adding or removing a name shifts
		/// every later index.
		/// </summary>
		const string Sounds = "lose01 monsterhit01 monsterlaugh01 tile01 roomcleared coin01 doorthump01 chestopen01 dooropen01 dooropen02 celebration01 "
			+ "fart01 construction01 shield01 collect01 ouch01 sword01 trap01 heal01 card01 fireball01 sleep01 yessir01 newminion01 explosion01 clocktic01 "
			+ "poison01 incorrect01 goat01 plop01 magic01 break01 magic02 shuffle01 spider01 minus01 horn01 funnylaugh01 wreckshuffle01 roar01 slotmachine01 "
			+ "burning01 tearapart01 plesk01 steps01 hey01 hey02 whistle01 whistle02 scream01 scream02 bite01 hm01 unfold bats digging01 funnylaugh02 brake01 "
			+ "funnyspeech01 funnyspeech02 incantation01 confirm01 dropbones darkwhoosh01";
		// The "SoundsFX" object: one AudioSource per sound, in the order SoundsFX.Play indexes them.
		static void AddSounds()
		{
			var sounds = Obj("SoundsFX");
			// Each source gets a clip that has only a name.
			foreach (var s in Sounds.Split(' ')) Add<AudioSource>(sounds, a => a.clip = new AudioClip { name = s });
			// SoundsFX is added only after all of the sources are on the object.
			Add<SoundsFX>(sounds);
		}
		// A floating text prefab that lets clicks through.
		static GameObject FloatText(string n) { var t = Prefab(n).AddComponent<Text>(); t.raycastTarget = false; return t.gameObject; }

		/// <summary>
		/// Each token's first letter picks the price field and the rest is the amount: "r1 g1" sets
		/// priceRed = 1 and priceGreen = 1. Any letter other than c, r, g or b falls to Yellow, and
		/// cards missing from the table keep their defaults.
		/// </summary>
		static void SetPrices(Card_Script c, string card)
		{
			if (CardPrices.TryGetValue(card, out var price))
				foreach (var p in price.Split(' '))
					typeof(Card_Script).GetField("price" + (p[0] switch { 'c' => "Coins", 'r' => "Red", 'g' => "Green", 'b' => "Blue", _ => "Yellow" })).SetValue(c, int.Parse(p.Substring(1)));
		}

		public static void Game()
		{
			// Cache of blank prefabs by name: fields that ask for the same name share one object.
			var blanks = new Dictionary<string, GameObject>();
			// A blank art prefab, one per name.
			GameObject P(string n) => blanks.TryGetValue(n, out var g) ? g : blanks[n] = Prefab(n);
			// Every GameObject field still unset gets what make gives for its name.
			void Fill(Component c, Func<string, GameObject> make)
			{
				// Only public GameObject fields that are still null are filled, so fields set
				// before Fill keep their values. That is why each builder sets its special fields
				// first and calls Fill last. The field's name becomes the object's name.
				foreach (var f in c.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(c) == null)) f.SetValue(c, make(f.Name));
			}
			// A clickable prefab with an Image and a Button, tagged "item" unless another tag is
			// given.
			GameObject Icon(string n, string tag = "item") { var g = Prefab(n).Tagged(tag); g.AddComponent<Image>(); g.AddComponent<Button>(); return g; }
			// Adds a "Text" child 0.6 below the object and returns the object itself, not the
			// text.
			GameObject Texted(GameObject g, string text = "") { Txt("Text", g, 0, -0.6f, text); return g; }
			GameObject SkelPrefab(string n, string tag, Type script = null)
			{
				var g = Prefab(n).Tagged(tag);
				g.AddComponent<MeshRenderer>();
				// Skeleton prefabs loop "Idle1" on track 0; the script component is optional.
				g.AddComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
				if (script != null) g.AddComponent(script);
				return g;
			}
			// A 2 by 0.5 bar with a caption; raycastTarget is off, so the bar doesn't take clicks.
			GameObject Bar(string n, GameObject parent, float x, float y) { var g = Texted(Img(n, parent, x, y, 2, 0.5f)); g.GetComponent<Image>().raycastTarget = false; return g; }
			GameObject Flying(string n) { var g = Texted(Prefab(n)); g.AddComponent<SpriteRenderer>(); g.AddComponent<Effect_Plus>(); return g; }
			// Adds one more persistent listener, so a button can call several methods on a single
			// click; the door-opened icon below gets two.
			void On(GameObject b, UnityEngine.Object target, string method, object arg = null) => b.GetComponent<Button>().onClick.AddPersistentListener(target, method, arg);

			Camera();
			// The camera is looked up by name here because UIElementDragger is added to it further
			// down.
			var camera = GameObject.Find("Main Camera");
			var gc = Obj("Game Controller");
			AddSounds();
			Add<AudioSource>(Obj("Music"), a => a.clip = new AudioClip { name = "music" });
			var buttons = Add<Buttons_Manager>(Obj("Buttons Manager"));
			Add<SystemTools>(Obj("System Tools"));
			var sfx = Add<SFX_Manager>(Obj("SFX Manager"));
			// Each name is both the SFX_Manager field and the prefab name. Set reads the field by
			// reflection, so a name that isn't a field throws.
			foreach (var n in "healthIco attackIco deffenseIco redTPIco greenTPIco blueTPIco yellowTPIco coinIco gemIco zzzIco".Split(' ')) Set(sfx, n, Flying(n));
			// Runs after the explicit Sets, so those fields are not overwritten.
			Fill(sfx, P);
			var ui = Obj("Game UI");
			Add<BattlefieldInfoManager>(Obj("Battlefield Info Manager"), b =>
			{
				// The cast works because Obj makes every object with a RectTransform.
				b.canvasTransform = (RectTransform)ui.transform;
				b.topRowMinusText = FloatText("Top Row Minus Text");
				// topRowMinusText is set before Fill, so Fill leaves it alone; the remaining
				// GameObject fields become click-through text prefabs.
				b.topRowMinusText.AddComponent<TopRowMinusText>();
				Fill(b, FloatText);
			});

			// Floor backgrounds, then the counters on top.
			var back = Obj("Room Background", ui);
			Add<Room_Background>(back, r =>
			{
				r.roomBackground = Obj("Room Bckg", back).transform;
				r.tilesBackground = Obj("Tiles Bckg", back).transform;
				r.road = Obj("Road", back).transform;
				// The three transforms are children of the background, and any other GameObject
				// field gets a blank prefab tagged "background".
				Fill(r, n => P(n).Tagged("background"));
			});
			var hud = Obj("HUD", ui);
			// Each HUD icon sits at y = 8 along the top, with its value text 0.6 below as a child.
			foreach (var (ico, text, x) in new[] { ("CoinIco", "Coins Text", -7f), ("GemsIco", "Gems Text", -5.5f), ("RedTPIco", "RedTP Text", -2f),
				("GreenTPIco", "GreenTP Text", -0.5f), ("BlueTPIco", "BlueTP Text", 1f), ("YellowTPIco", "YellowTP Text", 2.5f) })
				Txt(text, Obj(ico, hud, x, 8), 0, -0.6f);
			// A counter shown only while its value is above zero.
			GameObject Counter(string n, GameObject parent, float x, float y) => Texted(Obj(n, parent, x, y)).Off();
			// Passing true finds the Text even while the counter is hidden.
			Text CounterText(GameObject c) => c.GetComponentInChildren<Text>(true);

			// The hero's side.
			Obj("Player Ico", hud, -7, 6);
			Bar("Life", hud, -7, 5);
			// The icon is a child of the texted object, because Texted returns the object and not
			// its text.
			Obj("Player Attack Ico", Texted(Obj("Attack", hud, -7.5f, 4)));
			Obj("Player Deff Ico", Texted(Obj("Deffense", hud, -6.5f, 4)));
			var poison = Counter("Poison Counter", hud, -5.5f, 6);
			var paralyzed = Counter("Paralyzed Counter", hud, -5.5f, 5);
			Obj("Player Guy", ui, -6.5f, 1.5f);
			var mercenary = Obj("Mercenary", ui, -4.5f, -1.5f);
			Add<SidekickAnimScript>(Skel("Mercenary Guy", mercenary));
			var merLife = Bar("Mercenary Life", mercenary, 0, 1);
			var merAttack = Texted(Obj("Mercenary Attack", mercenary, -0.5f, 1.5f));
			var merDeff = Texted(Obj("Mercenary Deffense", mercenary, 0.5f, 1.5f));
			// The mercenary is hidden after its children are built; the children keep their own
			// active flags.
			mercenary.Off();

			// The boss's side: the boss waits at home until its tile is found, then stands at the zero position.
			Obj("Boss", ui, 20, 20);
			Obj("Zero Position", ui, 6.5f, 1.5f);
			Obj("Boss Ico", hud, 7, 6);
			Bar("BossLife", hud, 7, 5);
			Texted(Obj("Attack Boss", hud, 6.5f, 4));
			Texted(Obj("Deffense Boss", hud, 7.5f, 4));
			var bossPoison = Counter("Boss Poison Counter", hud, 5.5f, 6);
			var bossParalyzed = Counter("Boss Paralyzed Counter", hud, 5.5f, 5);
			// Tapping the skill button calls BossSkillInfo on the Buttons Manager.
			var skill = Btn("Boss Skill", hud, 5, 7, buttons, "BossSkillInfo");
			Obj("SkillCounter", skill);
			Add<Boss_Skill_Script>(skill, b =>
			{
				b.skillEffect = P("Skill Effect");
				b.coinDown = P("Coin Down");
				Fill(b, n => Obj(n, skill).Off());
				// Runs after Fill, so bossSkill001 is already a hidden child of the skill button,
				// and the sign points at that same object.
				b.bossSkillSign = b.bossSkill001;
			});
			var attempts = Counter("Attempt Circle", ui, 5.5f, 0.5f);
			var minion = Obj("Minion", ui, 4.5f, -1.5f);
			// The minion's numbers start hidden, together with the bars and counters built under
			// them below.
			var minionValues = Obj("Minion Values", minion, 0, 1.5f).Off();
			Add<Minion_Script>(minion, m =>
			{
				m.minionValues = minionValues;
				// Minion art becomes skeleton prefabs tagged "minion" with MinionAnimScript.
				Fill(m, n => SkelPrefab(n, "minion", typeof(MinionAnimScript)));
			});
			var minionLife = Bar("Minion Life", minionValues, 0, 0);
			var minionAttack = Texted(Obj("Minion Attack", minionValues, -0.5f, 0.5f));
			var minionDeff = Texted(Obj("Minion Deffense", minionValues, 0.5f, 0.5f));
			var minionPoison = Counter("Minion Poison Counter", minionValues, -1, 0);
			var minionParalyzed = Counter("Minion Paralyzed Counter", minionValues, 1, 0);
			var minionSleep = Counter("Minion Sleep Counter", minionValues, 1, 1);

			// The room: 20 tiles, 5 by 4.
			var room = Obj("Room", ui);
			var tileArt = new Dictionary<string, GameObject>();
			GameObject Art(string n)
			{
				// A name containing "tile" in any case gets its own prefab with an Image and a
				// SpriteRenderer; other names go through P.
				if (!n.ToLower().Contains("tile")) return P(n);
				// Cached by name, so all 20 tiles share the same art prefab for each field.
				if (!tileArt.TryGetValue(n, out var g)) { g = tileArt[n] = Prefab(n); g.AddComponent<Image>(); g.AddComponent<SpriteRenderer>(); }
				return g;
			}
			// The four tile-power prefabs are shared by every tile.
			var powers = new[] { "Red", "Green", "Blue", "Yellow" }.Select(c => { var g = Prefab("TP " + c).Tagged("tilepower"); g.AddComponent<Image>(); return g; }).ToArray();
			var tiles = new GameObject[20];
			for (int i = 0; i < tiles.Length; i++)
			{
				// i % 5 is the column and i / 5 the row, 1.2 apart. Tile 01 sits at (-2.4, 3.6),
				// Tile 07 (i = 6) at (-1.2, 2.4) and Tile 20 (i = 19) at (2.4, 0). No listener is
				// wired here.
				tiles[i] = Btn("Tile " + (i + 1).ToString("00"), room, -2.4f + 1.2f * (i % 5), 3.6f - 1.2f * (i / 5)).Tagged("tilebutton");
				Add<Tile_script>(tiles[i], t =>
				{
					t.tpowerRed = powers[0]; t.tpowerGreen = powers[1]; t.tpowerBlue = powers[2]; t.tpowerYellow = powers[3];
					Fill(t, Art);
				});
			}
			// The room's array holds the tiles in creation order, Tile 01 first.
			Add<Dungeon_Room>(room, r => r.roomArrayV = tiles);

			// Items: icons laid on tiles, and their info panels.
			var itemInfo = Obj("Items Info", ui, 0, 1, 10, 8).Off();
			var items = Add<Items_Manager>(Obj("Items Manager"), m =>
			{
				foreach (var pair in ItemIcons.Split(','))
				{
					// Splits at the first space only, so the object name can hold spaces:
					// "minion01Icon Nest 01" gives field minion01Icon and prefab "Nest 01".
					// Clicking an icon passes its own name to ShowInfoAbout.
					var field = pair.Substring(0, pair.IndexOf(' '));
					var icon = Icon(pair.Substring(field.Length + 1));
					Skel("Anim", icon, 0, 0, "Idle1");
					On(icon, m, "ShowInfoAbout", icon.name);
					Set(m, field, icon);
				}
				// The card icons get an Image but no Button or listener.
				foreach (var n in new[] { "cardIcon", "xCardIcon" }) { var card = Prefab(n); card.AddComponent<Image>(); Set(m, n, card); }
				// bomb01Icon was set in the loop above, so it gains a caption and BombItem.
				Texted(m.bomb01Icon).AddComponent<BombItem>();
				Add<Thief>(m.thiefIcon, t => t.dust = P("Dust"));
				// The idol's counter starts at 3, and its object fields become children of the
				// idol icon.
				Add<Counter>(m.idolIcon, c => { c.counter01 = 3; Fill(c, n => Obj(n, m.idolIcon)); });
				m.coin = Prefab("Coin");
				Add<Coin>(m.coin, c => c.plopParticle = P("plopParticle"));
				m.itemInfo = itemInfo;
				// Remaining fields whose names end in "Info" become hidden children of the info
				// panel; all others get blank prefabs.
				Fill(m, n => n.EndsWith("Info") ? Obj(n, itemInfo).Off() : P(n));
			});
			// The close button passes the panel itself as the object to turn off.
			Btn("Items Info Close", itemInfo, 4, 3, buttons, "OffGameObject", itemInfo);

			// The attack button with its flag, the hero skill buttons.
			var attack = Btn("Attack Button", ui, 6.5f, -2.5f, null, null, null, 1.5f, 1.5f);
			var flag = Skel("Attack Flag", attack, 0, 0, "flag idle");
			var spree = Obj("Healing Spree", hud, -7, 7).Off();
			var shrine = Obj("Shrine Full", hud, -6, 7).Off();

			// The hand: four places, the hideouts, the show and discard points.
			var places = Enumerable.Range(0, 4).Select(i => Obj("Card Position " + (i + 1), ui, -4.5f + 3 * i, -5.5f)).ToArray();
			var hideout = Obj("Cards Hideout", ui, 0, -12);
			Obj("Cards Mid Hideout", ui, 0, -12);
			Obj("Hide Card Place", ui, 0, -12);
			Obj("Show Card Place", ui);
			Obj("Cards Show Position", ui, 0, -2.5f);
			Obj("Cards Discard Position", ui, 8, -6);
			Obj("Drop Card Position", ui, -7.5f, -2);
			var cards = Add<Cards_Manager>(Obj("Cards Manager", ui));
			// The sorcerer and thief skill buttons share one spot and both start hidden.
			cards.sorcererSkill = Btn("Sorcerer Skill", ui, -6.5f, -2.5f, cards, "ShuffleRestOfDeck").Off();
			// The same button object is given to both managers.
			sfx.sorcSkillButton = cards.sorcererSkill;
			var skillThief = Btn("Thief Skill", ui, -6.5f, -2.5f, cards, "NextCardShow").Off();
			Add<heroes_skill_manager>(Obj("Heroes Skill Manager"), h => h.skillThief = skillThief);
			var cardArt = new Dictionary<string, GameObject>();
			// Price and level marks are single prefabs shared by every card, tagged "cardlevel".
			foreach (var n in "goGemPrice goCoinsPrice goRedPrice goYellowPrice goBluePrice goGreenPrice".Split(' ')) cardArt[n] = Texted(Prefab(n)).Tagged("cardlevel");
			for (int l = 1; l <= 3; l++) cardArt["cardLevel" + l] = Prefab("Card Level " + l).Tagged("cardlevel");
			GameObject Card(string n, int id)
			{
				var g = Prefab("Card " + n, 2, 2.8f).Tagged("card");
				g.AddComponent<Image>();
				g.AddComponent<Button>();
				Add<Card_Script>(g, c =>
				{
					c.cardID = id;
					// A field whose name matches shared card art gets that art; anything else gets
					// a blank prefab by name.
					Fill(c, f => cardArt.TryGetValue(f, out var a) ? a : P(f));
					// Called after Fill; it sets only the integer price fields.
					SetPrices(c, n);
				});
				return g;
			}
			// Card ids run 1 to 35 in CardNames order.
			for (int i = 0; i < CardNames.Length; i++) Set(cards, "card" + CardFields[i], Card(CardNames[i], i + 1));
			// "RedDown REDDOWN" fills cardRedDown with prefab "Card REDDOWN", id 666.
			foreach (var c in CurseCards) Set(cards, "card" + c.Split(' ')[0], Card(c.Split(' ')[1], 666));
			cards.cardPosition1 = places[0]; cards.cardPosition2 = places[1]; cards.cardPosition3 = places[2]; cards.cardPosition4 = places[3];
			cards.cardsHideout = hideout;
			cards.coin = items.coin;
			cards.trashCanAnim = SkelPrefab("Trash Can", "Untagged");
			Fill(cards, P);

			// Drag zones, shown while a card is dragged.
			var zones = Obj("Card Zones", ui).Off();
			Img("Play Card", zones, 0, 2, 12, 7);
			Img("Play Card Ico", zones, 0, 2);
			Img("Drop Card", zones, -7.5f, -2, 3, 3);
			Img("Info Card", zones, 7.5f, -2, 3, 3);
			Texted(Img("LevelUp Card", zones, 7.5f, 2, 3, 3));

			// The card info box: a preview per card with its four levels and, but for the hero cards, its level-up button.
			var infoBox = Obj("Info Box", ui, 0, 1, 12, 10).Off();
			// One level button is shared by every preview.
			var levelButton = Texted(Icon("Level Button", "Untagged"));
			var levelArt = new Dictionary<string, GameObject>();
			Add<Infobox>(infoBox, box =>
			{
				for (int i = 0; i < CardNames.Length; i++)
				{
					var preview = Obj("Card " + CardNames[i] + " Preview", infoBox).Tagged("cardpreview").Off();
					for (int l = 0; l < 4; l++) Img("Level" + l, preview, -3 + 2 * l, -2);
					int id = i + 1;
					var cp = Add<CardPreview>(preview, p => { p.cardID = id; p.levelButton = levelButton;
						// Level art is cached by field name; "levelCover" is tagged "levelcover"
						// and the rest "cardlevel".
						Fill(p, n => levelArt.TryGetValue(n, out var a) ? a : levelArt[n] = Texted(Prefab(n)).Tagged(n == "levelCover" ? "levelcover" : "cardlevel")); });
					// Ids 16 to 19 are BARBAR01, THIEF01, SORCERER01 and PALADIN01, which get no
					// level-up button.
					if (id < 16 || id > 19) Btn("Level Up", preview, 3, 2, cp, "LevelUpCard");
					// Spaces are dropped from the field name: "MAGIC SHIELD" goes to
					// cardMAGICSHIELDPreview.
					Set(box, "card" + CardNames[i].Replace(" ", "") + "Preview", preview);
				}
			});
			Btn("Info Box Close", infoBox, 5, 4, buttons, "OffInfoBOx");
			// Looks only among direct children of the zones, where the Img calls above placed
			// them.
			GameObject Zone(string n) => zones.transform.Find(n).gameObject;
			Add<UIElementDragger>(camera, d => { d.dropZone = zones; d.levelUpCard = Zone("LevelUp Card"); d.infoAboutCard = Zone("Info Card"); d.dropCard = Zone("Drop Card");
				d.infoBox = infoBox; d.itemsInfoBox = itemInfo; });

			// Tips, the trophy window, the statistics at game over.
			var tips = Obj("Tips", ui, 0, -3.5f);
			Add<Tips>(tips, t => Fill(t, n => Obj(n, tips).Off()));
			var trophy = Obj("Trophy Window", ui).Off();
			var trophyShow = Obj("Trophy Show", trophy);
			Add<trophy_show>(trophyShow, t => { t.placeForTrophy = Obj("Place For Trophy", trophyShow); t.trophyShowTable = Obj("Trophy Table", trophyShow); t.trophyButton = Obj("Trophy Button", trophyShow);
				Fill(t, n => P(n).Tagged("trophy")); });
			Btn("Trophy Close", trophy, 0, -3, buttons, "CloseTrophyWindow");
			buttons.trophyScreen = trophy;
			buttons.trophyDust = P("Trophy Dust");
			var stats = Obj("Statistics", ui).Off();
			Add<Statistics>(stats, s =>
			{
				s.gemIco = Flying("Gem Ico");
				s.statisticsText = Txt("Statistics Text", stats, 0, 2);
				s.scoreText = Txt("Score Text", stats, 0, -1);
				s.teethText = Txt("Teeth Text", Obj("Teeth Counter", stats, 4, 4));
				// A null clip leaves the bones with no animation set.
				s.bones = Skel("Bones", stats, 0, -4, null);
				s.banner = Obj("Banner", stats, 0, 4).Off();
				s.scoreBackground = Obj("Score Background", stats, 0, -1).Off();
			});

			// The blocking canvas over the room and the hand.
			var blocking = Obj("Blocking Canvas", ui);
			// The blocking button starts hidden.
			var block = Add<Blocking_Canvas_Script>(blocking, b => b.blockingButton = Img("Blocking Button", blocking, 0, 0, 20, 20).Off());
			// A hidden 20 by 20 button over the whole view whose tap calls UnblockAndEnter.
			block.enterButton = Btn("Enter Button", blocking, 0, 0, block, "UnblockAndEnter", null, 20, 20).Off();

			Add<Game_Controller>(gc, g =>
			{
				g.blockingCanvas = blocking;
				g.dDoorClosed = Icon("Door Closed", "roomdoor");
				g.dDoorOpened = Icon("Door Opened", "roomdoor");
				// The opened door calls both GotoNewRoom and ShowInfoAbout on one tap, in the
				// order they were added.
				On(g.dDoorOpened, Add<Door_Opened>(g.dDoorOpened, d => d.dwarf = P("Dwarf").Tagged("dwarf")), "GotoNewRoom");
				On(g.dDoorOpened, items, "ShowInfoAbout", "Door Opened");
				On(g.dDoorClosed, items, "ShowInfoAbout", "Door Closed");
				g.attackButton = attack;
				g.attackButtonAnimation = flag;
				On(attack, g, "AttackPressed");
				g.attemptCircle = attempts;
				g.healingSpree = spree;
				g.shrineFull = shrine;
				g.reflectEffBoss = Obj("Reflect Boss", ui).Off();
				g.reflectEffMinion = Obj("Reflect Minion", ui).Off();
				(g.poisonCounter, g.poisonCounterText) = (poison, CounterText(poison));
				(g.paralyzedCounter, g.paralyzedCounterText) = (paralyzed, CounterText(paralyzed));
				(g.bossPoisonCounter, g.bossPoisonCounterText) = (bossPoison, CounterText(bossPoison));
				(g.bossParalyzedCounter, g.bossParalyzedCounterText) = (bossParalyzed, CounterText(bossParalyzed));
				(g.minionPoisonCounter, g.minionPoisonCounterText) = (minionPoison, CounterText(minionPoison));
				(g.minionParalyzedCounter, g.minionParalyzedCounterText) = (minionParalyzed, CounterText(minionParalyzed));
				(g.minionSleepCounter, g.minionSleepCounterText) = (minionSleep, CounterText(minionSleep));
				(g.minionLife, g.minionAttack, g.minionDeff) = (minionLife, minionAttack, minionDeff);
				(g.mercenaryGuy, g.merLife, g.merAttack, g.merDeff) = (mercenary, merLife, merAttack, merDeff);
				g.statistics = stats;
				g.trophyWindow = trophy;
				// Hero prefabs in the order Barbar, Thief, Sorcerer, Paladin.
				g.heroPrefabs = new[] { "Barbar", "Thief", "Sorcerer", "Paladin" }.Select(n => SkelPrefab(n, "hero", typeof(HeroAnimScript))).ToArray();
				// Sixteen boss prefabs, named Boss 01 to Boss 16.
				g.bossPrefabs = Enumerable.Range(1, 16).Select(i => SkelPrefab("Boss " + i.ToString("00"), "boss", typeof(BossAnimScript))).ToArray();
				// Runs last, so only the fields left unset above get blank prefabs.
				Fill(g, P);
			});
			Add<Tilepowers_manager>(gc, t => Fill(t, P));
			Add<CameraShake>(gc);

			// The maps over everything, each closed by a tap (the end map leads back to the menu), and the room windows.
			var roomsGo = Obj("Rooms");
			var rooms = Add<Rooms>(roomsGo);
			GameObject Map(string n, string close, object arg = null)
			{
				// Each map is a hidden 20 by 20 button over everything, with a skeleton child that
				// plays no clip.
				var m = Btn(n, roomsGo, 0, 0, null, null, null, 20, 20).Off();
				// With no arg, the map object itself is passed, so the close method knows which
				// map to turn off.
				On(m, buttons, close, arg ?? m);
				Skel(n + " Anim", m, 0, 0, null);
				return m;
			}
			rooms.mapBackground = Map("Map", "TurnOffMap");
			// A tap on the main map does nothing while interactable stays false.
			rooms.mapBackground.GetComponent<Button>().interactable = false;
			rooms.mapPause = Map("Pause Map", "PauseMapOff");
			rooms.mapBases = Map("Bases Map", "BasesMapOff");
			rooms.mapEnd = Map("End Map", "LoadScene", "Menu");
			var icons = Obj("Rooms Icons", roomsGo).Tagged("dungeonmap");
			// Fifty windows, 10 by 5: Window 00 sits at (-4.5, 2) and Window 13 at (-1.5, 1).
			for (int i = 0; i < 50; i++) Obj("Window " + i.ToString("00"), icons, -4.5f + i % 10, 2 - i / 10).Tagged("window");
			for (int i = 1; i <= 5; i++)
			{
				// Tunnel i and barricade i share x = -5 + 2i, from -3 for i = 1 to 5 for i = 5.
				Set(rooms, "tunnel01_0" + i, Obj("Tunnel " + i, icons, -5 + 2 * i, -3.5f));
				Set(rooms, "barricade0" + i, Obj("Barricade " + i, icons, -5 + 2 * i, -3.5f));
			}
			rooms.hidePosition = Obj("Hide Position", roomsGo, 0, 40);
			rooms.mapPosition = Obj("Map Position", roomsGo);
			rooms.roomsIcons = icons;
			foreach (var (f, n) in new[] { ("roomBase", "Base"), ("roomOk", "OK"), ("roomFight", "Fight"), ("roomDeath", "Death"), ("roomRecord", "Record") })
			{
				var mark = Prefab("Mapico " + n).Tagged("mapico");
				mark.AddComponent<SpriteRenderer>();
				Set(rooms, f, mark);
			}
			rooms.lightOn = Prefab("Window Light").Tagged("wlight");
			rooms.digIt = Texted(Icon("Digging Button", "Untagged"));
			// Both tunnel buttons pass themselves as the argument to their Rooms method.
			On(rooms.digIt, rooms, "DigTunnel", rooms.digIt);
			rooms.goThru = Icon("GoToTunnel Button", "Untagged");
			On(rooms.goThru, rooms, "GoThruTunnel", rooms.goThru);
			rooms.bat = SkelPrefab("Bat", "Untagged", typeof(bat));
			// Runs last, so the fields set above keep their values.
			Fill(rooms, P);
		}
	}
}
