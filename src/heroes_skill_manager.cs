/*
 * A coroutine, to be run with StartCoroutine, that after one second shows the skill object for a
 * thief or sorcerer named by the Game Controller; other heroes get nothing.
 */
using System.Collections;
using UnityEngine;

public class heroes_skill_manager : MonoBehaviour
{
	public GameObject skillThief;

	public IEnumerator ShowHeroSkill()
	{
		yield return new WaitForSeconds(1f);

		string hero = GameObject.Find("Game Controller").GetComponent<Game_Controller>().heroType;
		if (hero == "thief")
		{
			skillThief.SetActive(true);
		}
		else if (hero == "sorcerer")
		{
			GameObject.Find("Cards Manager").GetComponent<Cards_Manager>().sorcererSkill.SetActive(true);
		}
	}
}
