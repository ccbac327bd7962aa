// The Initial scene: the start that fills the saved game on a first run, then opens the Menu.
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		public static void Initial()
		{
			Camera();
			Add<Initial_Manager>(Obj("Initial Manager"));
		}
	}
}
