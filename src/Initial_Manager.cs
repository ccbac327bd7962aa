using UnityEngine;
using UnityEngine.SceneManagement;

public class Initial_Manager : MonoBehaviour
{
	void Start()
	{
		if (!PlayerPrefs.HasKey("cardsColl1"))
		{
			// Cards 1-19 owned at level 0 (15 common cards and the four heroes' own), no second copies.
			PlayerPrefs.SetString("cardsColl1", new string('1', 19) + new string('0', 16));
			PlayerPrefs.SetString("cardsColl2", new string('0', 35));
			// Slot = card id + 48: the hero's own card and 14 common cards (barbar without Fireball,
			// thief without Mercenary, sorcerer without Attack, paladin without Vampirise).
			PlayerPrefs.SetString("cardsDeck1", "@12456789:;<=>?00000");
			PlayerPrefs.SetString("cardsDeck2", "A123456789;<=>?00000");
			PlayerPrefs.SetString("cardsDeck3", "B13456789:;<=>?00000");
			PlayerPrefs.SetString("cardsDeck4", "C12345678:;<=>?00000");
			PlayerPrefs.SetString("bosses", new string('0', 16));
			PlayerPrefs.SetString("tunnels01", "00000");
			// Four free base places, one for each level of the Base card.
			PlayerPrefs.SetString("dng001", "////");
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("MusicOn", 1);
			PlayerPrefs.SetInt("Launch", 1);
			PlayerPrefs.SetInt("gems", 0);
			PlayerPrefs.SetInt("coins", 0);
			// The hero the Select Hero carousel starts on, so a dungeon chosen on the Map has one.
			PlayerPrefs.SetString("hero", "barbar");
		}
		SceneManager.LoadScene("Menu");
	}
}
