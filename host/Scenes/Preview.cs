// The Preview scene: the stand-alone animation and sample scripts.
using Spine.Unity.Examples;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Tagging the object "MainCamera" is what lets Camera.main find it, and CameraShake moves
		/// Camera.main; both offsets default to the origin.
		/// </summary>
		static void Camera(float x = 0, float y = 0) => Add<Camera>(Obj("Main Camera", null, x, y, 0, 0).Tagged("MainCamera"));

		public static void Preview()
		{
			Camera();
			// The skeleton is tagged "hero" and kept in hero, so the Animations Preview component
			// can be pointed at it through its character field.
			var hero = Skel("Character", null, 0, 0).Tagged("hero");
			Add<Animations_Preview>(Obj("Animations Preview"), a => a.character = hero);
			Add<SampleSkeletonFillUse>(Skel("Sample", null, 3, 0, "idle"));
			Add<DraggableTransform>(Obj("Draggable", null, -3, 0));
			Add<LineRenderer>(Obj("Swipe"));
			// Looked up again by name, so Swipe_Calculator lands on the same object as the
			// LineRenderer added just above.
			Add<Swipe_Calculator>(GameObject.Find("Swipe"));
			var anim = Add<Animator>(Obj("Anim Character", null, 0, 3));
			// The Animator made one line earlier goes to the controller, and the two buttons below
			// are given the controller with the names PlayerAttack and PlayerHit.
			var anims = Add<AnimsController>(Obj("Anims Controller"), a => a.playerAnim = anim);
			Btn("Attack Trigger", null, -1, 5, anims, "PlayerAttack");
			Btn("Hit Trigger", null, 1, 5, anims, "PlayerHit");
			Add<rotation_right>(Obj("Rotation Right", null, -3, 3));
			Add<rotation_left>(Obj("Rotation Left", null, 3, 3));
			Add<ChangeSprite>(Obj("Change Sprite", null, -3, -3));
			Add<Skull_Sprite>(Obj("Skull", null, 0, -3));
			// The Glasshours component is created inside the call and passed to the button
			// together with the name StartRotation.
			Btn("Glasshours", null, 3, -3, Add<Glasshours>(Obj("Glasshours Sprite")), "StartRotation");
			Add<Particlekill>(Obj("Particle", null, 0, -4));
			Add<TopRowMinusText>(Obj("Top Row Minus Text", null, 0, 4)).gameObject.AddComponent<UnityEngine.UI.Text>().text = "-1";
			var counter = Obj("Counter", null, 4, 4);
			// Each sprite slot gets its own child object, with counter passed as the parent.
			Add<Counter>(counter, c => { c.sprite01 = Obj("Sprite 1", counter); c.sprite02 = Obj("Sprite 2", counter); c.sprite03 = Obj("Sprite 3", counter); c.sprite04 = Obj("Sprite 4", counter); });
			Add<BombItem>(Obj("Bomb Item", null, 4, -4), b => b.countdown = 3);
			Add<Background_Animations>(Obj("Background"));
			Add<OKMark>(Obj("OK Mark"));
			Obj("YellowTPIco", null, 0, -5);
			Obj("Cards Show Position", null, 0, 1);
			Add<bat>(Skel("Bat", null, 0, -5, null));
		}

	}
}
