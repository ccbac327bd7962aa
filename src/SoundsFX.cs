using System;
using UnityEngine;
using UnityEngine.UI;

public class SoundsFX : MonoBehaviour
{
	public static SoundsFX Instance
	{
		get
		{
			bool flag = SoundsFX.instance == null;
			if (flag)
			{
				SoundsFX.instance = UnityEngine.Object.FindObjectOfType<SoundsFX>();
			}
			return SoundsFX.instance;
		}
	}

	private void Start()
	{
		this.sounds = base.GetComponents<AudioSource>();
	}

	public void Play(string soundName)
	{
		this.sounds = base.GetComponents<AudioSource>();
		bool flag = soundName == "lose01";
		if (flag)
		{
			this.sounds[0].Play();
		}
		bool flag2 = soundName == "monsterhit01";
		if (flag2)
		{
			this.sounds[1].Play();
		}
		bool flag3 = soundName == "monsterlaugh01";
		if (flag3)
		{
			this.sounds[2].Play();
		}
		bool flag4 = soundName == "tile01";
		if (flag4)
		{
			this.sounds[3].Play();
		}
		bool flag5 = soundName == "roomcleared";
		if (flag5)
		{
			this.sounds[4].Play();
		}
		bool flag6 = soundName == "coin01";
		if (flag6)
		{
			this.sounds[5].Play();
		}
		bool flag7 = soundName == "doorthump01";
		if (flag7)
		{
			this.sounds[6].Play();
		}
		bool flag8 = soundName == "chestopen01";
		if (flag8)
		{
			this.sounds[7].Play();
		}
		bool flag9 = soundName == "dooropen01";
		if (flag9)
		{
			this.sounds[8].Play();
		}
		bool flag10 = soundName == "dooropen02";
		if (flag10)
		{
			this.sounds[9].Play();
		}
		bool flag11 = soundName == "celebration01";
		if (flag11)
		{
			this.sounds[10].Play();
		}
		bool flag12 = soundName == "fart01";
		if (flag12)
		{
			this.sounds[11].Play();
		}
		bool flag13 = soundName == "construction01";
		if (flag13)
		{
			this.sounds[12].Play();
		}
		bool flag14 = soundName == "shield01";
		if (flag14)
		{
			this.sounds[13].Play();
		}
		bool flag15 = soundName == "collect01";
		if (flag15)
		{
			this.sounds[14].Play();
		}
		bool flag16 = soundName == "ouch01";
		if (flag16)
		{
			this.sounds[15].Play();
		}
		bool flag17 = soundName == "sword01";
		if (flag17)
		{
			this.sounds[16].Play();
		}
		bool flag18 = soundName == "trap01";
		if (flag18)
		{
			this.sounds[17].Play();
		}
		bool flag19 = soundName == "heal01";
		if (flag19)
		{
			this.sounds[18].Play();
		}
		bool flag20 = soundName == "card01";
		if (flag20)
		{
			this.sounds[19].Play();
		}
		bool flag21 = soundName == "fireball01";
		if (flag21)
		{
			this.sounds[20].Play();
		}
		bool flag22 = soundName == "sleep01";
		if (flag22)
		{
			this.sounds[21].Play();
		}
		bool flag23 = soundName == "yessir01";
		if (flag23)
		{
			this.sounds[22].Play();
		}
		bool flag24 = soundName == "newminion01";
		if (flag24)
		{
			this.sounds[23].Play();
		}
		bool flag25 = soundName == "explosion01";
		if (flag25)
		{
			this.sounds[24].Play();
		}
		bool flag26 = soundName == "clocktic01";
		if (flag26)
		{
			this.sounds[25].Play();
		}
		bool flag27 = soundName == "poison01";
		if (flag27)
		{
			this.sounds[26].Play();
		}
		bool flag28 = soundName == "incorrect01";
		if (flag28)
		{
			this.sounds[27].Play();
		}
		bool flag29 = soundName == "goat01";
		if (flag29)
		{
			this.sounds[28].Play();
		}
		bool flag30 = soundName == "plop01";
		if (flag30)
		{
			this.sounds[29].Play();
		}
		bool flag31 = soundName == "magic01";
		if (flag31)
		{
			this.sounds[30].Play();
		}
		bool flag32 = soundName == "break01";
		if (flag32)
		{
			this.sounds[31].Play();
		}
		bool flag33 = soundName == "magic02";
		if (flag33)
		{
			this.sounds[32].Play();
		}
		bool flag34 = soundName == "shuffle01";
		if (flag34)
		{
			this.sounds[33].Play();
		}
		bool flag35 = soundName == "spider01";
		if (flag35)
		{
			this.sounds[34].Play();
		}
		bool flag36 = soundName == "minus01";
		if (flag36)
		{
			this.sounds[35].Play();
		}
		bool flag37 = soundName == "horn01";
		if (flag37)
		{
			this.sounds[36].Play();
		}
		bool flag38 = soundName == "funnylaugh01";
		if (flag38)
		{
			this.sounds[37].Play();
		}
		bool flag39 = soundName == "wreckshuffle01";
		if (flag39)
		{
			this.sounds[38].Play();
		}
		bool flag40 = soundName == "roar01";
		if (flag40)
		{
			this.sounds[39].Play();
		}
		bool flag41 = soundName == "slotmachine01";
		if (flag41)
		{
			this.sounds[40].Play();
		}
		bool flag42 = soundName == "burning01";
		if (flag42)
		{
			this.sounds[41].Play();
		}
		bool flag43 = soundName == "tearapart01";
		if (flag43)
		{
			this.sounds[42].Play();
		}
		bool flag44 = soundName == "plesk01";
		if (flag44)
		{
			this.sounds[43].Play();
		}
		bool flag45 = soundName == "steps01";
		if (flag45)
		{
			this.sounds[44].Play();
		}
		bool flag46 = soundName == "hey01";
		if (flag46)
		{
			this.sounds[45].Play();
		}
		bool flag47 = soundName == "hey02";
		if (flag47)
		{
			this.sounds[46].Play();
		}
		bool flag48 = soundName == "whistle01";
		if (flag48)
		{
			this.sounds[47].Play();
		}
		bool flag49 = soundName == "whistle02";
		if (flag49)
		{
			this.sounds[48].Play();
		}
		bool flag50 = soundName == "scream01";
		if (flag50)
		{
			this.sounds[49].Play();
		}
		bool flag51 = soundName == "scream02";
		if (flag51)
		{
			this.sounds[50].Play();
		}
		bool flag52 = soundName == "bite01";
		if (flag52)
		{
			this.sounds[51].Play();
		}
		bool flag53 = soundName == "hm01";
		if (flag53)
		{
			this.sounds[52].Play();
		}
		bool flag54 = soundName == "unfold";
		if (flag54)
		{
			this.sounds[53].Play();
		}
		bool flag55 = soundName == "bats";
		if (flag55)
		{
			this.sounds[54].Play();
		}
		bool flag56 = soundName == "digging01";
		if (flag56)
		{
			this.sounds[55].Play();
		}
		bool flag57 = soundName == "funnylaugh02";
		if (flag57)
		{
			this.sounds[56].Play();
		}
		bool flag58 = soundName == "brake01";
		if (flag58)
		{
			this.sounds[57].Play();
		}
		bool flag59 = soundName == "funnyspeech01";
		if (flag59)
		{
			this.sounds[58].Play();
		}
		bool flag60 = soundName == "funnyspeech02";
		if (flag60)
		{
			this.sounds[59].Play();
		}
		bool flag61 = soundName == "incantation01";
		if (flag61)
		{
			this.sounds[60].Play();
		}
		bool flag62 = soundName == "confirm01";
		if (flag62)
		{
			this.sounds[61].Play();
		}
		bool flag63 = soundName == "dropbones";
		if (flag63)
		{
			this.sounds[62].Play();
		}
		bool flag64 = soundName == "darkwhoosh01";
		if (flag64)
		{
			this.sounds[63].Play();
		}
	}

	public AudioSource[] sounds;

	private static SoundsFX instance;
}
