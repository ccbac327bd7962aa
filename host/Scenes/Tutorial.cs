// The Tutorial scene: the board, cards, drop zones, windows and managers the tutorial scripts find by name, tag or field.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		public static void Tutorial()
		{
			Camera();
			// Looked up by name right after Camera() made it; this object later carries the
			// TutorElementDragger and is stored as the manager's mainCamera.
			var cam = GameObject.Find("Main Camera");
			AddSounds();
			var tm = Add<Tutorial_Manager>(Obj("Tutorial Manager"));
			Add<CameraShake>(tm.gameObject);
			var bm = Add<Buttons_Manager>(Obj("Buttons Manager"));
			var ui = Obj("Tutorial");
			// Each icon is a prefab given an Effect_Plus, so the SFX Manager's icons can run its
			// fly-to-target coroutines.
			GameObject Icon(string n) { var g = Prefab(n); Add<Effect_Plus>(g); return g; }
			Add<SFX_Manager>(Obj("SFX Manager"), s => { s.healthIco = Icon("Health Ico"); s.attackIco = Icon("Attack Ico"); s.deffenseIco = Icon("Deffense Ico"); s.redTPIco = Icon("Red TP Ico"); s.gemIco = Icon("Gem Ico"); s.flames01 = Prefab("Flames"); });
			// The top row minus text is a float text that also gets its own TopRowMinusText
			// component; the Tutorial root's transform is cast to RectTransform for
			// canvasTransform.
			Add<BattlefieldInfoManager>(Obj("Battlefield Info Manager"), b => { b.floatInfoText = FloatText("Float Info Text"); b.floatBigText = FloatText("Float Big Text"); b.topRowMinusText = FloatText("Top Row Minus Text"); Add<TopRowMinusText>(b.topRowMinusText); b.canvasTransform = (RectTransform)ui.transform; });

			// A button whose click calls target (the Tutorial Manager by default) with itself as the argument, or with none.
			GameObject B(string n, GameObject parent, float x, float y, string method, bool self, bool on = true, float w = 1, float h = 1, Object target = null)
			{
				var g = Btn(n, parent, x, y, null, null, null, w, h);
				// on decides whether the button starts interactable; tiles and most items pass
				// false.
				g.GetComponent<Button>().interactable = on;
				// Without a method name the button gets no listener at all, as with the cards and
				// the tiles that have no step.
				if (method != null) g.GetComponent<Button>().onClick.AddPersistentListener(target ?? tm, method, self ? g : null);
				return g;
			}
			// Each entry holds an icon name, a text name and the starting text, separated by
			// colons.
			string[] top = { "CoinIco:Coins Text:0", "GemsIco:Gems Text:98", "RedTPIco:RedTP Text:0", "GreenTPIco:GreenTP Text:0", "BlueTPIco:BlueTP Text:0", "YellowTPIco:YellowTP Text:0" };
			// Entry i puts its icon at x = 2.4 * i - 6 and its text 0.6 further right, all at y =
			// 6; for i = 1 the gems icon sits at -3.6 and "98" at -3.0.
			for (int i = 0; i < top.Length; i++) { var p = top[i].Split(':'); Obj(p[0], ui, 2.4f * i - 6, 6); Txt(p[1], ui, 2.4f * i - 5.4f, 6, p[2]); }

			GameObject Tile(string n, float x, float y, string method = null, bool self = false)
			{
				var t = B("Tile01 (" + n + ")", ui, x, y, method, self, false);
				// The darkened child sprite is named "Tile Training 1" because Tr finds it by
				// exactly that name.
				Sprite("Tile Training 1", t).color = new Color(0.3f, 0.3f, 0.3f);
				return t;
			}
			GameObject Tr(GameObject t) => t.transform.Find("Tile Training 1").gameObject;
			// Items are 0.8 by 0.8 buttons at their tile's centre, non-interactable unless on is
			// set, and passed through Off() before they are returned.
			GameObject Item(string n, GameObject tile, string method = null, bool self = false, bool on = false) => B(n, tile, 0, 0, method, self, on, 0.8f, 0.8f).Off();
			// Only tiles given a step name call the Tutorial Manager; t13 passes itself as the
			// argument, while t23 and t31 call without one.
			var t11 = Tile("11", -4, 3); var t12 = Tile("12", -2, 3); var t21 = Tile("21", 0, 3); var t23 = Tile("23", 2, 3, "TutStep10");
			var t13 = Tile("13", -4, 1.5f, "TutStep24", true); var t31 = Tile("31", -2, 1.5f, "TutStep27"); var t34 = Tile("34", 0, 1.5f);
			// Red is the one TP button interactable from the start; blue and green start disabled
			// and are stored on the manager.
			B("TP Red", t11, 0, 0, "TutStep01", true, true, 0.6f, 0.6f);
			tm.tpStep02 = B("TP Blue", t12, 0, 0, "TutStep02", true, false, 0.6f, 0.6f);
			tm.tpStep07 = B("TP Green", t21, 0, 0, "TutStep07", true, false, 0.6f, 0.6f);
			Obj("TP Yellow", t31); Obj("TP Blue", t34);
			// Both doors sit on tile 12; only the opened door calls a step, TutStep32, passing
			// itself.
			tm.itemStep02 = Item("Door Closed", t12); tm.openedDoor = Item("Door Opened", t12, "TutStep32", true);
			tm.itemStep07 = Item("Key", t21, "TutStep31", true);
			tm.itemStep03 = Item("Item Detected", t23); tm.itemStep09 = Item("Gems", t23, "TutStep12", true);
			// The named on: argument skips method and self, so the potion gets no step and Potion
			// Use calls TutStep26 with no argument.
			tm.itemStep24 = Item("Potion", t13, on: true); tm.itemStep26 = Item("Potion Use", t13, "TutStep26", on: true);
			tm.itemStep27 = Item("Trap", t31);
			tm.tileStep01 = Tr(t11); tm.tileStep02 = Tr(t12); tm.tileStep07 = Tr(t21); tm.tileStep09 = Tr(t23); tm.tileStep24 = Tr(t13);

			Skel("Player Guy", ui, -7, 2).Tagged("hero");
			Obj("Player Ico", ui, -7, 3.5f);
			Img("Life", ui, -7, 0.5f, 1.5f, 0.4f).GetComponent<Image>().fillAmount = 0.2f;
			tm.playerLife = Txt("Life Text", ui, -7, 0.5f, "3/8"); tm.playerAttack = Txt("Attack", ui, -7.5f, -0.2f, "2"); tm.playerDeffense = Txt("Deffense", ui, -6.5f, -0.2f, "2");
			tm.boss = Skel("Boss", ui, 6, 2).Tagged("boss").Off();
			Obj("Boss Ico", ui, 6, 3.5f);
			// Img returns the BossLife image, so the "4/4" text becomes its child.
			Txt("Text", Img("BossLife", ui, 6, 0.5f, 1.5f, 0.4f), 0, 0, "4/4");
			var bAttack = Obj("Attack Boss", ui, 5.5f, -0.2f); Txt("Text", bAttack, 0, 0, "3"); Obj("Image", bAttack);
			Txt("Text", Obj("Deffense Boss", ui, 6.5f, -0.2f), 0, 0, "1");
			Skel("Battleflag", ui, 4, 2, "flag idle").Tagged("flag");
			Obj("Flag Mark", ui, 4, 2);
			tm.attack01 = B("Attack Button", ui, 4, 2, "TutStep22", true).Off();
			B("Sorcerer Skill", ui, -6, -4, "TutStep28", true, false);

			// A price prefab gets its icon 0.3 left and its text 0.3 right of centre; the coin
			// price overrides the two child names.
			GameObject Price(string n, string ico = "Ico", string text = "Text") { var g = Prefab(n); Obj(ico, g, -0.3f); Txt(text, g, 0.3f); return g; }
			GameObject gemP = Price("Gem Price"), coinP = Price("Price in Coins", "Coin Ico", "Coin Text"), redP = Price("Red TP Price"), greenP = Price("Green TP Price"), blueP = Price("Blue TP Price"), yellowP = Price("Yellow TP Price");
			GameObject fireworks = Prefab("Fireworks"), level1 = Prefab("Card Level 1");
			var spots = new GameObject[5];
			spots[0] = Obj("Cards Hideout", ui, 0, -10);
			// Position i sits at x = 2 * i - 5, so the four visible spots are -3, -1, 1 and 3 on y
			// = -4, while spots[0] is the hideout at y = -10.
			for (int i = 1; i <= 4; i++) spots[i] = Obj("Card Position " + i, ui, 2 * i - 5, -4);
			Obj("Cards Mid Hideout", ui, 0, -8); Obj("Cards Show Position", ui, 0, 0.5f);
			void Card(string n, int at, int c = 0, int r = 0, int g = 0, int b = 0, int y = 0, int id = 1)
			{
				// A card is a 1.5 by 2 button with no listener, placed at spots[at]; the named
				// counts set its coin, red, green, blue and yellow prices, and id defaults to 1.
				var p = spots[at].transform.position;
				var card = B("Card " + n, ui, p.x, p.y, null, false, false, 1.5f, 2);
				Add<Card_Script>(card, s => { s.cardID = id; s.priceCoins = c; s.priceRed = r; s.priceGreen = g; s.priceBlue = b; s.priceYellow = y;
					s.goGemPrice = gemP; s.goCoinsPrice = coinP; s.goRedPrice = redP; s.goGreenPrice = greenP; s.goBluePrice = blueP; s.goYellowPrice = yellowP; s.fireworks01 = fireworks; s.cardLevel1 = level1; });
			}
			// The first four cards go to positions 1 to 4; BASE costs 40 coins and carries id 666
			// instead of the default.
			Card("ATTACK", 1, 20, r: 1); Card("DETECTION", 2, b: 1); Card("GREENDOWN", 3, g: 1); Card("BASE", 4, 40, id: 666);
			// All later cards start at spot 0, the hideout.
			Card("BOSSDEFF", 0, 20, y: 1); Card("REGENERATION", 0, 20, g: 1); Card("REDUP", 0, 1); Card("FIREBALL", 0, 25, r: 1); Card("VAMPIRISE", 0, 20, r: 1);
			Card("MAGNET", 0, 10); Card("MAGIC SHIELD", 0, 20, y: 1); Card("MERCENARY", 0, 30); Card("SLEEP", 0, 20, b: 1); Card("SORCERER01", 0, 20);

			var zone = Obj("Drop Zone", ui).Off();
			Skel("Trashcan", ui, 6, -4, null);
			// The play, info, level-up and drop images are children of the Drop Zone, each placed
			// by its x, y, width and height.
			Add<TutorElementDragger>(cam, d => { d.dropZone = zone; d.playCard = Img("Play Card", zone, 0, 2.5f, 8, 3.5f); d.infoAboutCard = Img("Info Card", zone, -4, -1.5f, 2, 1);
				d.levelUpCard = Img("LevelUp Card", zone, 4, -1.5f, 2, 1).Off(); d.dropCard = Img("Drop Card", zone, 6, -4, 1.5f, 2); d.itemsInfoBox = Obj("Items Info Box", ui).Off(); });

			GameObject cover = Prefab("Level Cover"), levelText = Prefab("Level Text");
			Txt("Text", levelText);
			GameObject Window(string n)
			{
				// Each info window is a 10 by 6 button that calls TurnOffInfo with itself and is
				// passed through Off().
				var w = B(n, ui, 0, 1, "TurnOffInfo", true, true, 10, 6).Off();
				// The four Level frames sit at x = 2.5 * i - 3.75, that is -3.75, -1.25, 1.25 and
				// 3.75; the tag "artwork" goes on the Artwork image inside each frame.
				for (int i = 0; i < 4; i++) Img("Artwork", Img("Level" + i, w, 2.5f * i - 3.75f, 0, 2, 3)).Tagged("artwork");
				return w;
			}
			tm.fireballCardL1info = Window("Fireball Info 1"); tm.fireballCardL2info = Window("Fireball Info 2");
			// Both previews share one level cover, fireworks and level text prefab.
			Add<TutorCardPreview1>(tm.fireballCardL1info, p => { p.levelCover = cover; p.fireWorks = fireworks; p.levelText = levelText; });
			Add<TutorCardPreview2>(tm.fireballCardL2info, p => { p.levelCover = cover; p.fireWorks = fireworks; p.levelText = levelText; });
			// Unlike the other buttons, this one targets the Buttons Manager and calls
			// OffGameObject with itself.
			var health = B("Health Info", ui, 0, 1, "OffGameObject", true, true, 6, 4, bm).Off();
			// The long-press component sits on the potion item and is handed the Health Info
			// window.
			Add<TutorLongPress>(tm.itemStep24, l => l.healthInfo = health);

			var boxes = new GameObject[4];
			// The boxes are named "Tutor Box 01" to "Tutor Box 04"; the third (i == 2) is placed
			// at y = 4.5, the others at y = -6.
			for (int i = 0; i < 4; i++) Txt("Text", boxes[i] = Obj("Tutor Box 0" + (i + 1), ui, 0, i == 2 ? 4.5f : -6).Off());
			tm.tutbox01 = boxes[0]; tm.tutbox02 = boxes[1]; tm.tutbox03 = boxes[2]; tm.tutbox04 = boxes[3];
			// A 20 by 14 button centred on the screen that calls OffTutorWindow with no argument.
			tm.blockingButton = B("Button Tutor Windows Off", ui, 0, 0, "OffTutorWindow", false, true, 20, 14);

			tm.mainCamera = cam;
			// The hand prefab is tagged "tutorhand" and gets a Tutorhand component and a
			// HandSprite child.
			tm.tutorHand = Prefab("Tutor Hand").Tagged("tutorhand");
			Add<Tutorhand>(tm.tutorHand); Sprite("HandSprite", tm.tutorHand);
			tm.plopParticle = Prefab("Plop"); Add<Particlekill>(tm.plopParticle);
			tm.okMark = Prefab("OK Mark"); tm.tileLight = Prefab("Tile Light"); tm.coin = Prefab("Coin"); tm.gem = Prefab("Gem"); tm.shieldCrack = Prefab("Shield Crack");
			tm.redTPfalling = Prefab("Red TP Falling"); tm.greenTPfalling = Prefab("Green TP Falling"); tm.blueTPfalling = Prefab("Blue TP Falling");
			tm.yellowTPfalling = Prefab("Yellow TP Falling"); tm.coinFalling = Prefab("Coin Falling"); tm.gemFalling = Prefab("Gem Falling");
		}
	}
}
