using System.Linq;
using Host;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using Xunit;

public class PreviewTests
{
	// Keys play the character's clips and attachments, a drag moves the draggable, the swipe line takes the points,
	// buttons fire the animator's triggers and turn the hourglass, the skull bobs up and down.
	[Fact]
	public void KeysDragAndSwipeDriveThePreview()
	{
		var game = new Game(1, false);
		game.Start("Preview");
		game.Act("wait:0.5");
		Assert.True(GameObject.Find("Skull").transform.position.y < -3.04f);
		var hero = GameObject.Find("Character").GetComponent<SkeletonAnimation>();
		game.Act("key:T");
		Assert.Equal("Attack", hero.CurrentClip);
		game.Act("key:W");
		Assert.Equal("Idle1", hero.CurrentClip);
		for (int i = 0; i < 3; i++) game.Act("key:Space");
		Assert.Equal("Shoulder Armor", hero.Skeleton.Attachments["Shoulder Armor"]);
		Assert.Equal("Club", hero.Skeleton.Attachments["Weapon"]);

		var drag = GameObject.Find("Draggable").transform;
		game.Act("drag:Draggable:-1,2");
		Assert.Equal(new Vector3(-1, 2, 0), drag.position);

		game.Act("drag:1,1:4,3");
		var line = GameObject.Find("Swipe").GetComponent<LineRenderer>().points;
		Assert.Equal(new Vector3(1, 1, 0), line[0]);
		Assert.NotEqual(line[0], line[1]);

		game.Act("click:Hit Trigger");
		Assert.Contains("[animator] Anim Character HeroHit", game.Lines);
		game.Act("click:Glasshours");
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Glasshours Sprite").transform.rotation);
		game.Act("wait:4");
		Assert.Equal(Quaternion.identity, GameObject.Find("Glasshours Sprite").transform.rotation);
		Assert.Empty(Engine.Errors);
	}
}
