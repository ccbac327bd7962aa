/*
 * Holds handlers for menu and game buttons: external links, a feedback mailto, switching between
 * the main and deck menus, closing map overlays, loading scenes, music toggling and the trophy
 * window. Deck actions go through CardCollectionManager and Menu_Manager. Map closes play a "Fold"
 * Spine clip and clear Game_Controller's pause flags. Most handlers look objects up by name when
 * they run, and GameObject.Find returns only active objects, so those objects must exist and be
 * active in the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;
using Spine;


public class Buttons_Manager : MonoBehaviour {

	public GameObject deckMenu;
	public GameObject mainMenu;
	public GameObject menuManager;
	public GameObject trophyScreen;
	public GameObject trophyDust;
	public GameObject musicOn;
	public GameObject musicOff;

	public void FacebookLink() {
		Application.OpenURL("https://www.facebook.com/examplestudio/");
	}
	public void GooglePlusLink() {
		Application.OpenURL("https://plus.google.com/u/0/000000000000000000000");
	}
	/// <summary>
	/// Builds a mailto URI. The subject and body pass through MyEscapeURL, and the body carries the
	/// device model and OS from SystemInfo.
	/// </summary>
	public void SendFeedback() {
		string email = "feedback@examplestudio.example";
		string subject = MyEscapeURL("Dungeon Faster - Feedback / Suggestion");
		string body = MyEscapeURL("Please Enter your message here:\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________\n\n");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	public void TwitterLink() {
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	public void RateUs() {
        Application.OpenURL("https://www.reddit.com/r/DungeonFaster/");
	}
	public void TWOTLink() {
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.examplestudio.WavesOT");
	}
	
	public void PrivacyLink() {
		Application.OpenURL("https://www.examplestudio.example/privacy-policy");
	}

	/// <summary>
	/// hero is set before ShowPlayersCards so the listing uses it; Menu_Manager.inMenu then records
	/// "deck".
	/// </summary>
	public void DeckMenu(string hero) {
		SoundsFX.Instance.Play("shuffle01");

		deckMenu.GetComponent<CardCollectionManager>().hero = hero;
		deckMenu.GetComponent<CardCollectionManager>().ShowPlayersCards();
		mainMenu.SetActive(false);
		menuManager.GetComponent<Menu_Manager>().inMenu = "deck";
	}
	/// <summary>
	/// With the info box open, a press only closes it and restores the back button. Leaving the
	/// deck view takes a second press.
	/// </summary>
	public void ToMainMenu() {
		if (deckMenu.GetComponent<CardCollectionManager>().infoBox.activeSelf) {
			deckMenu.GetComponent<CardCollectionManager>().infoBox.SetActive (false);
			deckMenu.GetComponent<CardCollectionManager> ().backButton.SetActive (true);
			return;
		}

		deckMenu.GetComponent<CardCollectionManager>().cardsList.SetActive(false);
		deckMenu.GetComponent<CardCollectionManager>().cardsUI.SetActive(false);
		mainMenu.SetActive(true);
		menuManager.GetComponent<Menu_Manager>().selectHeroMenu.SetActive(false);
		menuManager.GetComponent<Menu_Manager>().HeroMenuOn();
		menuManager.GetComponent<Menu_Manager>().inMenu = "main";
	}

	/// <summary>
	/// In the "Tutorial" scene this also advances the tutorial through TutStep25.
	/// </summary>
	public void OffGameObject (GameObject objectToSwitch) {
		SoundsFX.Instance.Play("unfold");
		objectToSwitch.SetActive(false);

		if (SceneManager.GetActiveScene().name == "Tutorial") {
			GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().TutStep25();
		}
	}

	/// <summary>
	/// The "Button Tutor Windows Off" object must be active, or Find returns null and SetActive
	/// throws.
	/// </summary>
	public void OffTutorWindow(GameObject objectToSwitch) {
		GameObject.Find("Button Tutor Windows Off").SetActive(false);
		objectToSwitch.SetActive(false);
	}

	/// <summary>
	/// In "Menu" it closes the deck info box and refreshes the card list; in "Game" it closes the
	/// dragger's info box. Other scenes do nothing.
	/// </summary>
	public void OffInfoBOx() {
		if(SceneManager.GetActiveScene().name == "Menu") {
			deckMenu.GetComponent<CardCollectionManager>().infoBox.SetActive(false);
			deckMenu.GetComponent<CardCollectionManager>().backButton.SetActive(true);
			if (deckMenu) {
				deckMenu.GetComponent<CardCollectionManager>().ShowPlayersCards();
			}
        } else if (SceneManager.GetActiveScene().name == "Game") {
			GameObject.Find("Main Camera").GetComponent<UIElementDragger>().infoBox.SetActive(false);
		}
	}

	/// <summary>
	/// The button goes non-interactable at once but is hidden, and the game unpaused, only when
	/// "Fold" completes. Room creation and the Bats coroutine start immediately. Bats runs on this
	/// component, so it stops if this object is disabled or destroyed.
	/// </summary>
	public void TurnOffMap (GameObject button) {
        SoundsFX.Instance.Play("unfold");
        button.GetComponent<Button>().interactable = false;
		// Removes spawned digging and tunnel buttons if they exist.
		GameObject diggingButton = GameObject.Find("Digging Button(Clone)");
		if ( diggingButton != null) {
			Destroy(diggingButton);
		}
		GameObject tunnelButton = GameObject.Find("GoToTunnel Button(Clone)");
		if ( tunnelButton != null) {
			Destroy(tunnelButton);
		}

		GameObject.Find("Rooms").GetComponent<Rooms>().mapBackground.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Fold", false).Complete += delegate {
			button.SetActive(false);
			GameObject.Find("Game Controller").GetComponent<Game_Controller>().pause = false;
			GameObject.Find("Game Controller").GetComponent<Game_Controller>().canUnpause = false;
		};

		GameObject.Find("Rooms").GetComponent<Rooms>().roomsIcons.transform.position = GameObject.Find("Rooms").GetComponent<Rooms>().hidePosition.transform.position;

		GameObject.Find("Room").GetComponent<Dungeon_Room>().CreateRoom ();
		StartCoroutine(GameObject.Find("Rooms").GetComponent<Rooms>().Bats());
	}

	/// <summary>
	/// Unlike TurnOffMap, this unpauses at once and sets timeToEscape to one second ahead; only
	/// hiding the button waits for "Fold".
	/// </summary>
	public void PauseMapOff(GameObject button) {
        SoundsFX.Instance.Play("unfold");
        GameObject.Find("Rooms").GetComponent<Rooms>().mapPause.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Fold", false).Complete += delegate {
            button.SetActive(false);
        };
        GameObject.Find("Rooms").GetComponent<Rooms>().roomsIcons.transform.position = GameObject.Find("Rooms").GetComponent<Rooms>().hidePosition.transform.position;

		GameObject.Find("Game Controller").GetComponent<Game_Controller>().pause = false;
		GameObject.Find("Game Controller").GetComponent<Game_Controller>().canUnpause = false;
		GameObject.Find("Game Controller").GetComponent<Game_Controller>().timeToEscape = Time.time + 1f;
	}

	/// <summary>
	/// Same sequence as PauseMapOff, but for the mapBases overlay.
	/// </summary>
	public void BasesMapOff(GameObject button) {
        SoundsFX.Instance.Play("unfold");
        GameObject.Find("Rooms").GetComponent<Rooms>().mapBases.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Fold", false).Complete += delegate {
            button.SetActive(false);
        };
        GameObject.Find("Rooms").GetComponent<Rooms>().roomsIcons.transform.position = GameObject.Find("Rooms").GetComponent<Rooms>().hidePosition.transform.position;

		GameObject.Find("Game Controller").GetComponent<Game_Controller>().pause = false;
		GameObject.Find("Game Controller").GetComponent<Game_Controller>().canUnpause = false;
		GameObject.Find("Game Controller").GetComponent<Game_Controller>().timeToEscape = Time.time + 1f;
	}

	/// <summary>
	/// Hides "Game UI", or failing that "Tutorial", before loading; at most one of them is hidden.
	/// </summary>
	public void LoadScene(string scene) {
		if (GameObject.Find("Game UI")) {
			GameObject.Find("Game UI").SetActive(false);
		} else if (GameObject.Find("Tutorial")) {
			GameObject.Find("Tutorial").SetActive(false);
		}
        SoundsFX.Instance.Play("dooropen01");
        SceneManager.LoadScene(scene);
    }

    #region Music
    /// <summary>
    /// Any stored value other than 1 counts as off, including a missing key, which GetInt reads as
    /// 0. So the first press starts the music and stores 1.
    /// </summary>
    public void MusicOnOff() {
        GameObject.Find("SoundsFX").GetComponent<SoundsFX>().Play("confirm01");
        if (PlayerPrefs.GetInt("MusicOn") == 1) {
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            PlayerPrefs.SetInt("MusicOn", 0);
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        } else {
            GameObject.Find("Music").GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("MusicOn", 1);
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Spawns trophyDust as a child of "Game UI", so that object must be active.
    /// </summary>
    public void CloseTrophyWindow() {
		GameObject.Find("Game Controller").GetComponent<CameraShake>().Shake(0.02f, 0.2f, 2f);
		Instantiate(trophyDust, GameObject.Find("Game UI").transform);
        SoundsFX.Instance.Play("collect01");
        trophyScreen.SetActive(false);
	}

	/// <summary>
	/// Only logs howmuch; no state is changed.
	/// </summary>
	public void AddTeethBonus(int howmuch) {
		print("pridavam " + howmuch + "zubu.");
	}

	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	/// <summary>
	/// Shows a text containing the current bossID at the "Boss Skill" object's position.
	/// </summary>
	public void BossSkillInfo() {
		print ("Info about this boss skill. (wip)");
		BattlefieldInfoManager.Instance.CreateInfoText2 ("Here will be an info\nabout the boss " + GameObject.Find ("Game Controller").GetComponent<Game_Controller> ().bossID + " skill.", GameObject.Find("Boss Skill").transform.position);
	}
		
}
