using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
	// The README's walk: each step's tap, drag or long press, with time for its text to show.
	static readonly string[] Walk = { "click:Button Tutor Windows Off", "wait:1", "click:TP Red", "wait:3", "click:TP Blue", "wait:5",
		"drag:Card DETECTION:Play Card", "wait:7", "drag:Card BASE:Drop Card", "wait:5.5", "click:TP Green", "wait:5", "drag:Card REGENERATION:Play Card", "wait:4",
		"click:Tile01 (23)", "wait:4", "click:Gems", "wait:4", "drag:Card ATTACK:Play Card", "wait:5", "drag:Card FIREBALL:Info Card", "click:Fireball Info 1", "wait:1",
		"drag:Card FIREBALL:LevelUp Card", "wait:1", "drag:Card FIREBALL:Info Card", "click:Fireball Info 2", "wait:1", "drag:Card REDUP:Play Card", "wait:4",
		"drag:Card FIREBALL:Play Card", "wait:4", "click:Attack Button", "wait:7", "click:Tile01 (13)", "wait:3", "hold:Potion:1", "click:Health Info", "wait:1",
		"click:Potion Use", "wait:1", "click:Tile01 (31)", "wait:4", "click:Sorcerer Skill", "wait:6.5", "drag:Card MAGIC SHIELD:Play Card", "wait:4", "click:Key", "wait:1",
		"click:Door Opened", "wait:1" };

	static Tutorial_Manager Start(Game game)
	{
		PlayerPrefs.DeleteAll();
		game.Start("Tutorial");
		return GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>();
	}

	// From the first tap to the Menu, every step shows its text in order; the last writes TutorialDone "yes" and loads the Menu.
	[Fact]
	public void TutorialRunsFromTheFirstTapToTheMenu()
	{
		var game = new Game(1, false);
		var m = Start(game);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(GameObject.Find("TP Red").transform.position, GameObject.FindGameObjectWithTag("tutorhand").transform.position);
		var boxes = new[] { m.tutbox01, m.tutbox02, m.tutbox03, m.tutbox04 };
		var shown = new List<string>();
		foreach (var a in Walk.SkipLast(1))
		{
			foreach (var b in boxes.Where(b => b && b.activeSelf).Select(b => b.GetComponentInChildren<Text>().text)) if (!shown.Contains(b)) shown.Add(b);
			game.Act(a);
		}
		Assert.Equal(Enumerable.Range(1, 24).Select(i => I18n.Fields["tutotext" + i.ToString("000")]), shown);
		Assert.Equal("yes", PlayerPrefs.GetString("TutorialDone"));
		game.Act(Walk.Last());
		Assert.Equal("[scene] Menu", game.Lines.Last(l => l.StartsWith("[scene]")));
		Assert.Empty(Engine.Errors);
	}

	// A drag is taken only for the step's card and zone: at step 3 the base card stays and the detection card comes back from the trash.
	[Fact]
	public void DragsOutsideTheStepArePutBack()
	{
		var game = new Game(1, false);
		var m = Start(game);
		foreach (var a in Walk.Take(6)) game.Act(a);
		Assert.Equal(3, m.tutSteps);
		var detection = GameObject.Find("Card DETECTION");
		var at = detection.transform.position;
		game.Act("drag:Card DETECTION:Drop Card");
		Assert.Equal(at, detection.transform.position);
		Assert.True(detection.GetComponent<Image>().raycastTarget);
		game.Act("drag:Card BASE:6,-4");
		Assert.Equal(GameObject.Find("Card Position 4").transform.position, GameObject.Find("Card BASE").transform.position);
		Assert.True(m.tutbox02.activeSelf);
		Assert.Equal(3, m.tutSteps);
		Assert.DoesNotContain(game.Lines, l => l.StartsWith("DROP THIS CARD"));
		Assert.Empty(Engine.Errors);
	}

	// The potion's long press acts only at step 24; a short tap there does nothing.
	[Fact]
	public void LongPressActsOnlyAtStep24()
	{
		var game = new Game(1, false);
		var m = Start(game);
		game.Act("click:Button Tutor Windows Off");
		var potion = m.itemStep24;
		var info = Game.Find("Health Info");
		potion.SetActive(true);
		game.Act("hold:Potion:1");
		Assert.Contains("Potion Long Press", game.Lines);
		Assert.Equal(1, m.tutSteps);
		Assert.True(potion);
		Assert.False(info.activeSelf);
		m.tutSteps = 24;
		game.Act("click:Potion");
		Assert.Equal(24, m.tutSteps);
		game.Act("hold:Potion:1");
		Assert.Equal(25, m.tutSteps);
		Assert.False(potion);
		Assert.True(info.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
