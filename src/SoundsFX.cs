/*
 * Plays named sound effects through one scene object that holds an AudioSource component for each
 * sound. Callers reach it through the static Instance, which is found on first use and cached.
 * Play maps the name it is given to a fixed index in the component array. The order of the
 * AudioSource components on the GameObject therefore defines the mapping, and adding or reordering
 * components shifts every sound after the change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SoundsFX : MonoBehaviour
{
	public static SoundsFX Instance
	{
		get
		{
			// The scene search runs only while the cached reference is null. That includes after
			// the cached object is destroyed, since Unity's == treats destroyed objects as null.
			if (instance == null)
			{
				instance = FindObjectOfType<SoundsFX>();
			}
			return instance;
		}
	}

	private void Start()
	{
		sounds = GetComponents<AudioSource>();
	}

	public void Play(string soundName)
	{
		// Reading the components again on every call picks up sources added or removed after
		// Start.
		sounds = GetComponents<AudioSource>();
		// The checks are independent ifs over distinct names, so at most one sound plays. A name
		// not listed plays nothing, and a listed name whose index lies past the end of the array
		// throws IndexOutOfRangeException.
		if (soundName == "lose01")
		{
			sounds[0].Play();
		}
		if (soundName == "monsterhit01")
		{
			sounds[1].Play();
		}
		if (soundName == "monsterlaugh01")
		{
			sounds[2].Play();
		}
		if (soundName == "tile01")
		{
			sounds[3].Play();
		}
		if (soundName == "roomcleared")
		{
			sounds[4].Play();
		}
		if (soundName == "coin01")
		{
			sounds[5].Play();
		}
		if (soundName == "doorthump01")
		{
			sounds[6].Play();
		}
		if (soundName == "chestopen01")
		{
			sounds[7].Play();
		}
		if (soundName == "dooropen01")
		{
			sounds[8].Play();
		}
		if (soundName == "dooropen02")
		{
			sounds[9].Play();
		}
		if (soundName == "celebration01")
		{
			sounds[10].Play();
		}
		if (soundName == "fart01")
		{
			sounds[11].Play();
		}
		if (soundName == "construction01")
		{
			sounds[12].Play();
		}
		// Example: Play("shield01") reaches index 13, the fourteenth AudioSource on the object.
		if (soundName == "shield01")
		{
			sounds[13].Play();
		}
		if (soundName == "collect01")
		{
			sounds[14].Play();
		}
		if (soundName == "ouch01")
		{
			sounds[15].Play();
		}
		if (soundName == "sword01")
		{
			sounds[16].Play();
		}
		if (soundName == "trap01")
		{
			sounds[17].Play();
		}
		if (soundName == "heal01")
		{
			sounds[18].Play();
		}
		if (soundName == "card01")
		{
			sounds[19].Play();
		}
		if (soundName == "fireball01")
		{
			sounds[20].Play();
		}
		if (soundName == "sleep01")
		{
			sounds[21].Play();
		}
		if (soundName == "yessir01")
		{
			sounds[22].Play();
		}
		if (soundName == "newminion01")
		{
			sounds[23].Play();
		}
		if (soundName == "explosion01")
		{
			sounds[24].Play();
		}
		if (soundName == "clocktic01")
		{
			sounds[25].Play();
		}
		if (soundName == "poison01")
		{
			sounds[26].Play();
		}
		if (soundName == "incorrect01")
		{
			sounds[27].Play();
		}
		if (soundName == "goat01")
		{
			sounds[28].Play();
		}
		if (soundName == "plop01")
		{
			sounds[29].Play();
		}
		if (soundName == "magic01")
		{
			sounds[30].Play();
		}
		if (soundName == "break01")
		{
			sounds[31].Play();
		}
		if (soundName == "magic02")
		{
			sounds[32].Play();
		}
		if (soundName == "shuffle01")
		{
			sounds[33].Play();
		}
		if (soundName == "spider01")
		{
			sounds[34].Play();
		}
		if (soundName == "minus01")
		{
			sounds[35].Play();
		}
		if (soundName == "horn01")
		{
			sounds[36].Play();
		}
		if (soundName == "funnylaugh01")
		{
			sounds[37].Play();
		}
		if (soundName == "wreckshuffle01")
		{
			sounds[38].Play();
		}
		if (soundName == "roar01")
		{
			sounds[39].Play();
		}
		if (soundName == "slotmachine01")
		{
			sounds[40].Play();
		}
		if (soundName == "burning01")
		{
			sounds[41].Play();
		}
		if (soundName == "tearapart01")
		{
			sounds[42].Play();
		}
		if (soundName == "plesk01")
		{
			sounds[43].Play();
		}
		if (soundName == "steps01")
		{
			sounds[44].Play();
		}
		if (soundName == "hey01")
		{
			sounds[45].Play();
		}
		if (soundName == "hey02")
		{
			sounds[46].Play();
		}
		if (soundName == "whistle01")
		{
			sounds[47].Play();
		}
		if (soundName == "whistle02")
		{
			sounds[48].Play();
		}
		if (soundName == "scream01")
		{
			sounds[49].Play();
		}
		if (soundName == "scream02")
		{
			sounds[50].Play();
		}
		if (soundName == "bite01")
		{
			sounds[51].Play();
		}
		if (soundName == "hm01")
		{
			sounds[52].Play();
		}
		if (soundName == "unfold")
		{
			sounds[53].Play();
		}
		if (soundName == "bats")
		{
			sounds[54].Play();
		}
		if (soundName == "digging01")
		{
			sounds[55].Play();
		}
		if (soundName == "funnylaugh02")
		{
			sounds[56].Play();
		}
		if (soundName == "brake01")
		{
			sounds[57].Play();
		}
		if (soundName == "funnyspeech01")
		{
			sounds[58].Play();
		}
		if (soundName == "funnyspeech02")
		{
			sounds[59].Play();
		}
		if (soundName == "incantation01")
		{
			sounds[60].Play();
		}
		if (soundName == "confirm01")
		{
			sounds[61].Play();
		}
		if (soundName == "dropbones")
		{
			sounds[62].Play();
		}
		if (soundName == "darkwhoosh01")
		{
			// The last entry uses index 63, so every name can play only when the object carries at
			// least 64 AudioSource components.
			sounds[63].Play();
		}
	}

	/// <summary>
	/// The field is public so it shows in the Inspector, but Start and Play overwrite it with
	/// GetComponents, so assigned values are not kept.
	/// </summary>
	public AudioSource[] sounds;

	private static SoundsFX instance;
}
