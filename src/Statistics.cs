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
		this.gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
		base.StartCoroutine(this.ShowStatistics());
	}

	public IEnumerator ShowStatistics()
	{
		yield return new WaitForSeconds(1f);
		this.banner.SetActive(true);
		SoundsFX.Instance.Play("dropbones");
		this.teethText.text = string.Empty + PlayerPrefs.GetInt("gems");
		this.bones.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Drop", false).Complete += delegate(TrackEntry a)
		{
			this.bones.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle", true);
		};
		this.statisticsString = this.statisticsString + I18n.Fields["go_monsters"] + " ... " + this.gControl.gameKills + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("killsRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_rooms"] + " ... " + this.gControl.gameRooms + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("roomsRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_coins"] + " ... " + this.gControl.gameCoins + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("coinsRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_teeth"] + " ... " + this.gControl.gameTeeth + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("teethRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_loot"] + " ... " + this.gControl.gameLoot + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("lootRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_tiles"] + " ... " + this.gControl.gameTiles + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("tilesRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_dmggiven"] + " ... " + this.gControl.gameDamage + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("damageRecord") + ")";
		this.statisticsString = this.statisticsString + "<BR><BR>" + I18n.Fields["go_dmgreceived"] + " ... " + this.gControl.gameLives + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("lostlifesRecord") + ")";
		this.statisticsText.text = this.statisticsString.Replace("<BR>", "\n");
		yield return new WaitForSeconds(1f);
		this.scoreBackground.SetActive(true);
		int score = this.gControl.gameKills + this.gControl.gameRooms + this.gControl.gameCoins + this.gControl.gameTeeth + this.gControl.gameLoot + this.gControl.gameTiles + this.gControl.gameDamage + this.gControl.gameDamage;
		int recordInScore = PlayerPrefs.GetInt("scoreRecord");
		bool flag = score > recordInScore;
		if (flag)
		{
			PlayerPrefs.SetInt("scoreRecord", score);
		}
		int bonus = score / 100;
		int recordInBonus = PlayerPrefs.GetInt("bonusRecord");
		bool flag2 = bonus > recordInBonus;
		if (flag2)
		{
			PlayerPrefs.SetInt("bonusRecord", bonus);
		}
		string scoreString = string.Concat(new object[]
		{
			I18n.Fields["go_score"],
			" ... ",
			score,
			" (",
			I18n.Fields["go_record"],
			" ",
			PlayerPrefs.GetInt("scoreRecord"),
			")"
		});
		scoreString = scoreString + "<BR>bonus ... " + bonus + " " + I18n.Fields["go_bonus"] + " (" + I18n.Fields["go_record"] + " " + PlayerPrefs.GetInt("bonusRecord") + ")";
		this.scoreText.text = scoreString.Replace("<BR>", "\n");
		base.StartCoroutine(this.GemsUpEffects(bonus));
		yield return null;
	}

	public IEnumerator GemsUpEffects(int howmuch)
	{
		GameObject where = GameObject.Find("Teeth Counter");
		int gemsNow = PlayerPrefs.GetInt("gems");
		int keepGems = PlayerPrefs.GetInt("gems");
		gemsNow += howmuch;
		PlayerPrefs.SetInt("gems", gemsNow);
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < howmuch; i++)
		{
			GameObject signal = UnityEngine.Object.Instantiate<GameObject>(this.gemIco, GameObject.Find("Game UI").transform);
			signal.transform.position = this.scoreBackground.transform.position;
			signal.GetComponent<SpriteRenderer>().sortingLayerName = "Top UI";
			signal.GetComponent<SpriteRenderer>().sortingOrder = 5;
			Vector3 wherePos = where.transform.position;
			signal.GetComponent<Effect_Plus>().where = wherePos;
			base.StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlusStatistics());
			keepGems++;
			this.teethText.text = string.Empty + keepGems;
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
