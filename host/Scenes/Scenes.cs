/*
 * Gives each of the six scene names to Engine.RegisterScene, together with the method in Scenes
 * that builds that scene.
 */
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene("Preview", Preview);
			Engine.RegisterScene("Initial", Initial);
			Engine.RegisterScene("Menu", Menu);
			Engine.RegisterScene("Map", Map);
			Engine.RegisterScene("Game", Game);
			Engine.RegisterScene("Tutorial", Tutorial);
		}
	}
}
