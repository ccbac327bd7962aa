// The Menu scene: main menu, hero choice, deck editor with card info, trophies, graveyard, recruits and cloud tips.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		public static void Menu()
		{
			// A text whose I18nTextTranslator has the given id; returns the text's object.
			GameObject Tr(string name, GameObject parent, float x, float y, string id) => Add<I18nTextTranslator>(Txt(name, parent, x, y).gameObject, i => i.TextId = id).gameObject;
			// A prefab with an optional Image and an optional "Text" child.
			GameObject Pre(string name, string tag = "Untagged", bool image = false, bool text = false)
			{
				var p = Prefab(name).Tagged(tag);
				if (image) p.AddComponent<Image>();
				if (text) Txt("Text", p);
				return p;
			}

			Camera();
			// A canvas with no size.
			var canvas = Obj("Canvas", null, 0, 0, 0, 0);
			AddSounds();
			Add<AudioSource>(Obj("Music"), a => a.loop = true);
			Add<BattlefieldInfoManager>(Obj("Battlefield Info Manager"), b => { b.floatSmallText = FloatText("Float Small Text"); b.canvasTransform = (RectTransform)canvas.transform; });
			var mm = Add<Menu_Manager>(Obj("Menu Manager"));
			var bm = Add<Buttons_Manager>(Obj("Buttons Manager"));

			// The world behind the menus: decorations, graveyard, recruits and the cloud tips.
			Add<rotation_right>(Obj("Windmill", null, -9, 4));
			Add<rotation_left>(Obj("Sun", null, 9, 4));
			var yard = Obj("Graveyard", null, 0, -7);
			// The dwarf and the three grave prefabs are set before the ten grave positions.
			var gm = Add<Graveyard_Manager_Script>(yard, g => { g.dwarf = Skel("Dwarf", yard, 8, 0).Off(); g.grave01 = Pre("Grave 01", "grave"); g.grave02 = Pre("Grave 02", "grave"); g.grave03 = Pre("Grave 03", "grave"); });
			// Fields graveposition001 to graveposition010 get x = 1.2i - 6.6, from -5.4 to 5.4.
			for (int i = 1; i <= 10; i++) Set(gm, $"graveposition{i:D3}", Obj("Grave Position " + i, yard, 1.2f * i - 6.6f, 0));
			Obj("Recruits Start", null, -8, -9);
			Obj("Recruits Escape", null, 8, -9);
			// Ten queue spots at x = 0.6i - 6.6, from -6 to -0.6.
			for (int i = 1; i <= 10; i++) Obj($"Queue {i:D2}", null, 0.6f * i - 6.6f, -9);
			// Six recruits all start at the recruits' start point with no clip set.
			for (int i = 1; i <= 6; i++) Add<Recruit_Script>(Skel("Recruit " + i, null, -8, -9, null).Tagged("recruit"));
			Add<Recruits_Manager>(Obj("Recruits Manager"));
			var cloud = Obj("Cloud", null, 6, 6);
			var cl = Add<Cloud>(cloud, c => c.cloudBackground = Obj("Cloud Background", cloud).Off());
			// Fields tip111 to tip115 hold hidden texts with ids "tip111" to "tip115".
			for (int i = 111; i <= 115; i++) Set(cl, "tip" + i, Tr("Tip " + i, cloud, 0, 0, "tip" + i).Off());

			// The main menu and the hero choice inside it.
			var main = Obj("Main Menu");
			Tr("Play Text", Btn("Play Button", main, -6, -4, mm, "HeroMenuOn"), 0, 0, "menu_play");
			Tr("Trophies Text", Btn("Trophies Button", main, -4, -4, mm, "ShowTrophiesInMenu"), 0, 0, "menu_trophies");
			Obj("Plus Symbol", null, -4, -3.4f).Tagged("symbolplus");
			var music = Btn("Music Button", main, -2, -4, bm, "MusicOnOff");
			bm.musicOn = Img("Music On", music);
			bm.musicOff = Img("Music Off", music);
			mm.tutorialButton = Btn("Tutorial Button", main, 0, -4, mm, "LoadScene", "Tutorial");
			Tr("Tutorial Text", mm.tutorialButton, 0, 0, "menu_tutorial");
			mm.TutorialButtonBlock = Img("Tutorial Button Block", main, 0, -4);
			Tr("Map Text", Btn("Map Button", main, 2, -4, mm, "LoadScene", "Map"), 0, 0, "menu_map");
			Btn("Exit Button", main, 4, -4, mm, "ExitGame");
			Btn("Reset Button", main, 6, -4, mm, "ResetAll");
			var links = new[] { "FacebookLink", "GooglePlusLink", "TwitterLink", "RateUs", "TWOTLink", "PrivacyLink", "SendFeedback" };
			// Each link button calls the Buttons_Manager method of the same name, at x = 2i - 6,
			// from -6 to 6.
			for (int i = 0; i < links.Length; i++) Btn(links[i] + " Button", main, 2 * i - 6, -5.5f, bm, links[i]);

			var sel = Obj("Select Hero", main, 0, 1).Off();
			var shm = Add<Select_Hero_Manager>(sel, s => { s.positionLeft = Obj("Position Left", sel, -10, 0); s.positionCenter = Obj("Position Center", sel); s.positionRight = Obj("Position Right", sel, 10, 0); });
			string[] heroes = { "Barbar", "Sorcerer", "Thief", "Paladin" };
			foreach (var h in heroes)
			{
				string id = h.ToLower();
				// Barbar starts centred and visible, and the other heroes wait hidden at x = 10.
				// Each panel goes into the lowercase field of its name.
				var panel = Obj(h, sel, h == "Barbar" ? 0 : 10, 0);
				Set(shm, id, h == "Barbar" ? panel : panel.Off());
				Skel(h + " Figure", panel, 0, 2.5f);
				Btn("Select " + h, panel, 0, 1, mm, "SelectHero", id, 2, 2);
				// The Barbar deck passes "barbarian"; the others pass their lowercase names.
				var deck = Btn(h + " Deck", panel, 0, -1, bm, "DeckMenu", h == "Barbar" ? "barbarian" : id);
				Set(mm, id + "DeckBtn", deck);
				// Sets fields such as barbarDeckBtn and cardsBarbar on the Menu Manager.
				Set(mm, "cards" + h, Txt(h + " Cards", deck, 0, -0.8f));
			}
			// The left arrow starts hidden, and it passes "right" to SwitchHero while the right
			// arrow passes "left".
			shm.leftArrow = Btn("Left Arrow", sel, -4, 1, shm, "SwitchHero", "right").Off();
			shm.rightArrow = Btn("Right Arrow", sel, 4, 1, shm, "SwitchHero", "left");

			// The deck editor: the hero's collection, each card with its menu, and the info box with the previews.
			var deckUI = Obj("Cards UI").Off();
			var ccm = Add<CardCollectionManager>(Obj("Card Collection Manager"), m =>
			{
				m.cardsUI = deckUI;
				m.cardsList = Obj("Cards List", deckUI).Off();
				m.backButton = Btn("Back Button", deckUI, -8, 6, bm, "ToMainMenu");
				m.coinsCounter = Txt("Gems Counter Deck", deckUI, 8, 6);
				m.cardCounter = Txt("Cards Counter", deckUI, 6, 6);
				m.deckSign = Obj("Deck Sign", deckUI, 5, 6);
				m.emptyCard = Pre("Empty Card", "card");
				m.cardMenuButton = Pre("CardMenu");
			});
			Add<CardMenu>(ccm.cardMenuButton, c => { c.deckButt = Btn("Deck Button", ccm.cardMenuButton, 0, 0.45f, null, null, null, 1.4f, 0.8f); c.infoButt = Btn("Info Button", ccm.cardMenuButton, 0, -0.45f, null, null, null, 1.4f, 0.8f); });
			var marks = new[] { Pre("Card Level 1"), Pre("Card Level 2"), Pre("Card Level 3") };
			var prices = new[] { "Gem", "Coins", "Red", "Yellow", "Blue", "Green" }.Select(k => Pre(k + " Price", "cardlevel", false, true)).ToArray();
			var fire = Pre("Fireworks");
			Add<Particlekill>(fire);
			// The public GameObject fields of CardCollectionManager from cardBase onward, in the
			// order reflection returns them; card i goes into cardFields[i].
			var cardFields = typeof(CardCollectionManager).GetFields().Where(f => f.FieldType == typeof(GameObject)).SkipWhile(f => f.Name != "cardBase").ToArray();
			for (int i = 0; i < 35; i++)
			{
				var card = Pre("Card " + CardNames[i], "card", true);
				// Seven columns 2 apart and rows 2.5 apart. Card 1 sits at (-6, 4.5) and card 35
				// (i = 34) at (6, -5.5).
				card.transform.localPosition = new Vector3(2 * (i % 7) - 6, 4.5f - 2.5f * (i / 7), 0);
				((RectTransform)card.transform).sizeDelta = new Vector2(1.6f, 2);
				Img("Artwork", card, 0, 0.5f, 1.2f, 0.8f).Tagged("artwork");
				card.AddComponent<Button>();
				int id = i + 1;
				Add<Card_Script>(card, s =>
				{
					SetPrices(s, CardNames[id - 1]);
					// Every card shares the same three level marks, fireworks and six price
					// prefabs.
					s.cardID = id; s.cardLevel1 = marks[0]; s.cardLevel2 = marks[1]; s.cardLevel3 = marks[2]; s.fireworks01 = fire;
					s.goGemPrice = prices[0]; s.goCoinsPrice = prices[1]; s.goRedPrice = prices[2]; s.goYellowPrice = prices[3]; s.goBluePrice = prices[4]; s.goGreenPrice = prices[5];
				});
				card.AddComponent<ButtonLongPress>();
				cardFields[i].SetValue(ccm, card);
			}

			var info = Img("Info Box", null, 0, 0, 20, 14).Off();
			ccm.infoBox = info;
			var ib = Add<Infobox>(info);
			Btn("Close Info", info, 8, 6, bm, "OffInfoBOx");
			var levelButton = Pre("Level Button", "cardlevel", true, true);
			levelButton.AddComponent<Button>();
			var levelText = Pre("Level Text", "cardlevel", false, true);
			var cover = Pre("Level Cover", "levelcover", true);
			for (int i = 0; i < 35; i++)
			{
				var p = Img("Preview " + CardNames[i], info, 0, 1, 3, 4).Tagged("cardpreview").Off();
				// Four level slots at x = -4.5, -1.5, 1.5 and 4.5, each holding an "Artwork"
				// image.
				for (int l = 0; l < 4; l++) Img("Artwork", Img("Level" + l, p, 3 * l - 4.5f, -4, 2, 2), 0, 0.5f, 1, 0.5f).Tagged("artwork");
				int id = i + 1;
				Add<CardPreview>(p, c => { c.cardID = id; c.levelButton = levelButton; c.levelText = levelText; c.levelCover = cover; c.fireWorks = fire; });
				// Spaces are dropped from the name, as in the Game scene's previews.
				Set(ib, "card" + CardNames[i].Replace(" ", "") + "Preview", p);
			}

			// The trophies menu: one trophy per boss, its bonus button, the gem counter and the trophy shown large.
			var troph = Obj("Trophies").Off();
			Btn("Close Trophies", troph, -8, 6, mm, "CloseTrophiesMenu");
			Add<trophies_gemscounter>(Txt("Gems Counter", troph, 7, 6).gameObject);
			Obj("GemsIco", troph, 8.5f, 6);
			var show = Add<trophy_show>(Obj("Trophy Show", troph), t => t.placeForTrophy = Obj("Place For Trophy", troph, 8, 0));
			var gemIco = Pre("Gem Ico");
			gemIco.AddComponent<SpriteRenderer>();
			gemIco.AddComponent<Effect_Plus>();
			var bonusButton = Pre("Bonus Button", "Untagged", true);
			bonusButton.AddComponent<Button>();
			Txt("Bonus Text", bonusButton);
			var stamp = Pre("Stamp");
			for (int b = 1; b <= 16; b++)
			{
				Set(show, $"trophyBoss{b:D2}", Pre("Trophy Boss " + b, "trophy"));
				// A 4 by 4 grid: trophy b sits in column (b - 1) % 4 and row (b - 1) / 4, 3 apart,
				// so trophy 1 is at (-7.5, 4.5).
				var t = Obj("Trophy " + b, troph, 3 * ((b - 1) % 4) - 7.5f, 4.5f - 3 * ((b - 1) / 4));
				int boss = b;
				Add<Trophy_Script>(t, s =>
				{
					// The bonus is 5 times the boss number, so boss 16 gets 80. All trophies share
					// the gem icon, bonus button and stamp.
					s.bossID = boss; s.bonus = 5 * boss; s.gemIco = gemIco; s.bonusButton = bonusButton; s.stamp = stamp;
					s.shadow = Obj("Shadow " + boss, t);
					// Tapping the container shows this boss's trophy through the Trophy Show.
					s.container = Btn("Container " + boss, t, 0, 0.3f, show, "ShowBossTrophy", boss);
					s.canvasForButt = Obj("Bonus Place " + boss, t, 0, -0.9f);
				});
			}

			// The cross-links come last, after every menu they point to exists.
			mm.buttonManager = bm.gameObject; mm.cardsManagerUI = deckUI; mm.selectHeroMenu = sel; mm.trophiesMenu = troph; mm.mainMenu = main;
			bm.deckMenu = ccm.gameObject; bm.mainMenu = main; bm.menuManager = mm.gameObject;
		}
	}
}
