using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene("Preview", Preview);
			Engine.RegisterScene("Game", Game);
			Engine.RegisterScene("Tutorial", Tutorial);
		}
	}
}
