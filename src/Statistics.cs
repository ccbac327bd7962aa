/*
 * Runs the end-of-run screen as a timed coroutine. After one second it shows the banner and this
 * run's counters from Game_Controller, each beside its record read from PlayerPrefs. A second
 * later it computes the score and a bonus of one gem per 100 points, and writes any new score or
 * bonus record to PlayerPrefs. GemsUpEffects adds the bonus to the stored gem total, then animates
 * one gem icon per point while the counter text ticks up. Text is built with <BR> markers that
 * become newlines just before display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Statistics : MonoBehaviour
{
	private void Start()
	{
		gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
		StartCoroutine(ShowStatistics());
	}

	public IEnumerator ShowStatistics()
	{
		yield return new WaitForSeconds(1f);
		banner.SetActive(true);
		SoundsFX.Instance.Play("dropbones");
		// Shows the gem total from before the bonus; GemsUpEffects counts up from this same value.
		teethText.text = string.Empty + PlayerPrefs.GetInt("gems");
		bones.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Drop", false).Complete += delegate(TrackEntry a)
		{
			bones.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle", true);
		};
		// Each line pairs this run's counter with its stored record; these per-stat records are
		// only read here, not updated.
		statisticsString = statisticsString + I18n.Fields["go_monsters"] + " ... " + gControl.gameKills + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("killsRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_rooms"] + " ... " + gControl.gameRooms + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("roomsRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_coins"] + " ... " + gControl.gameCoins + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("coinsRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_teeth"] + " ... " + gControl.gameTeeth + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("teethRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_loot"] + " ... " + gControl.gameLoot + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("lootRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_tiles"] + " ... " + gControl.gameTiles + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("tilesRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_dmggiven"] + " ... " + gControl.gameDamage + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("damageRecord") + ")";
		statisticsString = statisticsString + "<BR><BR>" + I18n.Fields["go_dmgreceived"] + " ... " + gControl.gameLives + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("lostlifesRecord") + ")";
		statisticsText.text = statisticsString.Replace("<BR>", "\n");
		yield return new WaitForSeconds(1f);
		scoreBackground.SetActive(true);
		int score = gControl.gameKills + gControl.gameRooms + gControl.gameCoins + gControl.gameTeeth + gControl.gameLoot + gControl.gameTiles + gControl.gameDamage + gControl.gameDamage;
		int recordInScore = PlayerPrefs.GetInt("scoreRecord");
		if (score > recordInScore)
		{
			PlayerPrefs.SetInt("scoreRecord", score);
		}
		// Integer division: a score of 250 gives a bonus of 2, and any score under 100 gives 0.
		int bonus = score / 100;
		int recordInBonus = PlayerPrefs.GetInt("bonusRecord");
		if (bonus > recordInBonus)
		{
			PlayerPrefs.SetInt("bonusRecord", bonus);
		}
		// The record is read back after the possible update, so on a new best it equals score.
		string scoreString = I18n.Fields["go_score"] + " ... " + score + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("scoreRecord") + ")";
		scoreString = scoreString + "<BR>bonus ... " + bonus + " " + I18n.Fields["go_bonus"] + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("bonusRecord") + ")";
		scoreText.text = scoreString.Replace("<BR>", "\n");
		StartCoroutine(GemsUpEffects(bonus));
		yield return null;
	}

	public IEnumerator GemsUpEffects(int howmuch)
	{
		GameObject where = GameObject.Find("Teeth Counter");
		// The bonus is saved before any icon appears, so the gems are kept even if the coroutine
		// stops early.
		int gemsNow = PlayerPrefs.GetInt("gems");
		int shownGems = PlayerPrefs.GetInt("gems");
		gemsNow += howmuch;
		PlayerPrefs.SetInt("gems", gemsNow);
		yield return new WaitForSeconds(0.5f);
		// Spawns one icon per gem, each flying from the score panel to the Teeth Counter position
		// captured above, with 0.1 to 0.2 s between icons. A bonus of 0 skips the loop.
		for (int i = 0; i < howmuch; i++)
		{
			GameObject signal = Instantiate(gemIco, GameObject.Find("Game UI").transform);
			signal.transform.position = scoreBackground.transform.position;
			signal.GetComponent<SpriteRenderer>().sortingLayerName = "Top UI";
			signal.GetComponent<SpriteRenderer>().sortingOrder = 5;
			Vector3 wherePos = where.transform.position;
			signal.GetComponent<Effect_Plus>().where = wherePos;
			StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlusStatistics());
			shownGems++;
			teethText.text = string.Empty + shownGems;
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
		}
		yield return null;
	}

	public Game_Controller gControl;

	public GameObject gemIco;

	public Text statisticsText;

	public Text scoreText;

	public Text teethText;

	public GameObject bones;

	public GameObject banner;

	public GameObject scoreBackground;

	private string statisticsString = string.Empty;
}
