/*
 * Runs one clickable floor tile of a dungeon room. InitializeTile picks a prefab set from
 * gControl.roomsCounter, spawns one of three variants with a slight tilt, and asks
 * Tilepowers_manager.WhichPower for an optional colored power whose icon it spawns as a child. A
 * click runs three Button listeners in order: collect the power and fly its icon to the matching
 * HUD slot, turn the tile opaque white with a cloud effect, and report the tile's index from
 * room.ButtNrInArray to gControl.ButtonPressed. Tilepowers_manager also writes tilePower and
 * tpActive to revoke or recolor a power, and calls ShowNewTP afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Tile_script : MonoBehaviour
{
	public GameObject plopParticle;
	public GameObject cloud01Particle;

	public int itemsID;
	public int keepItID;

	public bool drained = false;

	/// <summary>
	/// tile, tile1 and tile2 hold the three variants for the current room; InitializeTile
	/// overwrites them from the per-floor prefab fields below before choosing one.
	/// </summary>
	public GameObject tile;

    public GameObject tile1;
    public GameObject tile2;
    public GameObject tile1floor1;
    public GameObject tile2floor1;
    public GameObject tile3floor1;
    public GameObject tile1floor2;
    public GameObject tile2floor2;
    public GameObject tile3floor2;
    public GameObject tile1floor3;
    public GameObject tile2floor3;
    public GameObject tile3floor3;
    public GameObject tile1floor4;
    public GameObject tile2floor4;
    public GameObject tile3floor4;
    public GameObject tile1floor5;
    public GameObject tile2floor5;
    public GameObject tile3floor5;
    public GameObject tile1floor6;
    public GameObject tile2floor6;
    public GameObject tile3floor6;
    public GameObject treasureTile1floor;
    public GameObject treasureTile2floor;
    public GameObject treasureTile3floor;
    public GameObject finalTile1floor;
    public GameObject finalTile2floor;
    public GameObject finalTile3floor;

    /// <summary>
    /// The spawned tile instance; its starting sprite and Image colors are kept in the two fields
    /// below.
    /// </summary>
    public GameObject tilenow;

    public Color initTileSpriteColor;
    public Color initTileImageColor;

    public Tilepowers_manager tilesManager;
	public Game_Controller gControl;
	public Dungeon_Room room;

	/// <summary>
	/// One of "TP Red", "TP Green", "TP Blue", "TP Yellow", or null for no power. It must equal the
	/// icon prefab's name, because TpowerActivation finds the icon child as this string plus
	/// Unity's "(Clone)" suffix.
	/// </summary>
	public string tilePower;
    /// <summary>
    /// Cleared by Tilepowers_manager when it revokes a power, so a click during the icon's fade-out
    /// cannot collect it.
    /// </summary>
    public bool tpActive = true;

    public GameObject tpowerRed;
	public GameObject tpowerGreen;
	public GameObject tpowerBlue;
	public GameObject tpowerYellow;


    void Start()
    {
		gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
		tilesManager = GameObject.Find("Game Controller").GetComponent<Tilepowers_manager>();
		room = GameObject.Find("Room").GetComponent<Dungeon_Room>();
        // Unity invokes listeners in the order they were added, so when ForPressButton reports the
        // press, a collected power has already been cleared from tilePower.
        GetComponent<Button>().onClick.AddListener(() => TpowerActivation());
		GetComponent<Button>().onClick.AddListener(() => ThisButtPress());
		GetComponent<Button>().onClick.AddListener(() => ForPressButton());
	}

    public void TpowerActivation()
	{
		// All three listeners disable the button, so a second click on the same tile is ignored.
		GetComponent<Button>().interactable = false;


		// The tag test requires the icon child to still exist, and tpActive blocks powers the
		// manager has already revoked.
		if (TestChildTag("tilepower") && tpActive)
		{

			string tpname = tilePower + "(Clone)";

			if (tilePower != null)
			{
                GameObject icon = this.transform.Find(tpname).gameObject;

				// Credits one unit of this color through gControl before the flight starts;
				// nulling tilePower afterwards stops the same power being collected twice.
				gControl.ChangeTPower(tilePower, 1);
                StartCoroutine(AddTPower(icon, tilePower));

                tilePower = null;
				gControl.gameLoot++;
			}
		}

	}

	public void ForPressButton()
	{
		GetComponent<Button>().interactable = false;
		// The room maps this object's name to its index in the room array, and gControl receives
		// that index.
		int buttonIt = room.ButtNrInArray(name);
		gControl.ButtonPressed(buttonIt);
	}

	public void ThisButtPress()
	{
		GetComponent<Button>().interactable = false;
		Image[] imgs = this.GetComponentsInChildren<Image>();



		Instantiate(cloud01Particle, gameObject.transform);
		// GetComponentsInChildren also returns this object's own Image, so index 1 is taken as a
		// child's Image; at least two Images are needed here.
		Color imageColor = imgs[1].color;
		imageColor.a = 1f;
		imageColor.r = 1f;
		imageColor.g = 1f;
		imageColor.b = 1f;
		imgs[1].color = imageColor;
		SpriteRenderer tileSprite = this.GetComponentInChildren<SpriteRenderer>(); 
		Color spriteColor = tileSprite.color;
		spriteColor.a = 1f;
		spriteColor.r = 1f;
		spriteColor.g = 1f;
		spriteColor.b = 1f;

		tileSprite.color = spriteColor;
	}

	public void InitializeTile()
    {
        drained = false;
		tpActive = true;
        // References are looked up again so this method does not depend on Start having already
        // run.
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        tilesManager = GameObject.Find("Game Controller").GetComponent<Tilepowers_manager>();
        room = GameObject.Find("Room").GetComponent<Dungeon_Room>();

        // Ranges: 0 to 6 floor 1, 8 to 17 floor 2, 19 to 27 floor 3, 29 to 36 floor 4, 38 to 43
        // floor 5, 45 to 48 floor 6, 49 the final set, and 7, 18, 28, 37, 44 the treasure set.
        // Counts below zero or above 49 fall through to the floor-2 set. Example: roomsCounter 20
        // takes the floor-3 branch.
        if (gControl.roomsCounter >= 0 && gControl.roomsCounter < 7)
        {
            tile = tile1floor1;
            tile1 = tile2floor1;
            tile2 = tile3floor1;
        } else if (gControl.roomsCounter > 7 && gControl.roomsCounter < 18)
        {
            tile = tile1floor2;
            tile1 = tile2floor2;
            tile2 = tile3floor2;
        }
        else if (gControl.roomsCounter > 18 && gControl.roomsCounter < 28)
        {
            tile = tile1floor3;
            tile1 = tile2floor3;
            tile2 = tile3floor3;
        }
        else if (gControl.roomsCounter > 28 && gControl.roomsCounter < 37)
        {
            tile = tile1floor4;
            tile1 = tile2floor4;
            tile2 = tile3floor4;
        }
        else if (gControl.roomsCounter > 37 && gControl.roomsCounter < 44)
        {
            tile = tile1floor5;
            tile1 = tile2floor5;
            tile2 = tile3floor5;
        }
        else if (gControl.roomsCounter > 44 && gControl.roomsCounter < 49)
        {
            tile = tile1floor6;
            tile1 = tile2floor6;
            tile2 = tile3floor6;
        } else if (gControl.roomsCounter == 49)
        {
            tile = finalTile1floor;
            tile1 = finalTile2floor;
            tile2 = finalTile3floor;
        }
       
        else if (gControl.roomsCounter == 7 || gControl.roomsCounter == 18 || gControl.roomsCounter == 28 || gControl.roomsCounter == 37 || gControl.roomsCounter == 44)
        {
            tile = treasureTile1floor;
            tile1 = treasureTile2floor;
            tile2 = treasureTile3floor;
        }
        else
        {
            tile = tile1floor2;
            tile1 = tile2floor2;
            tile2 = tile3floor2;
        }

        GameObject cell = tile;
        // Integer Random.Range excludes the upper bound, so 1, 2 and 3 are equally likely: 1 picks
        // tile1, 2 picks tile2, 3 keeps tile.
        int randomAsset = Random.Range(1, 4);
        if (randomAsset == 1) cell = tile1;
		else if (randomAsset == 2) cell = tile2;

		tilenow = Instantiate(cell, gameObject.transform);
        // The prefab root needs both a SpriteRenderer and an Image, and their colors are read
        // before anything changes them.
        initTileSpriteColor = tilenow.GetComponent<SpriteRenderer>().color;
        initTileImageColor = tilenow.GetComponent<Image>().color;
        tilenow.transform.Rotate(0, 0, Random.Range(-3f, 3f));

        // A null or unrecognised name spawns no icon, leaving the tile without a power.
        tilePower = tilesManager.WhichPower();

        if(tilePower == "TP Red")
        {
            Instantiate(tpowerRed, gameObject.transform);
        }
        else if (tilePower == "TP Green")
        {
            Instantiate(tpowerGreen, gameObject.transform);
        }
        else if (tilePower == "TP Blue")
        {
            Instantiate(tpowerBlue, gameObject.transform);
        }
        else if (tilePower == "TP Yellow")
        {
            Instantiate(tpowerYellow, gameObject.transform);
        }
    }


    /// <summary>
    /// Respawns the icon for the current tilePower after Tilepowers_manager has recolored it.
    /// </summary>
    public void ShowNewTP()
    {
        if (tilePower == "TP Red")
        {
            Instantiate(tpowerRed, gameObject.transform);
        }
        else if (tilePower == "TP Green")
        {
            Instantiate(tpowerGreen, gameObject.transform);
        }
        else if (tilePower == "TP Blue")
        {
            Instantiate(tpowerBlue, gameObject.transform);
        }
        else if (tilePower == "TP Yellow")
        {
            Instantiate(tpowerYellow, gameObject.transform);
        }
    }

    /// <summary>
    /// Only direct children are checked, not deeper descendants.
    /// </summary>
    public bool TestChildTag(string tag) //tests if any child of this object has the specified tag
	{

		Transform myTransform = this.transform;

		for (int i = 0; i < myTransform.childCount; i++)
		{
			GameObject go = myTransform.GetChild(i).gameObject;
			if (go.tag == tag)
			{
				return true;
			}

		}

		return false;
	}

	public IEnumerator AddTPower(GameObject icon, string whichTP)
	{
        // Untagging stops TestChildTag and FindGameObjectsWithTag("tilepower") from finding the
        // icon in flight, and disabling raycasts keeps it from catching clicks.
        icon.tag = "Untagged";
        icon.GetComponent<Image>().raycastTarget = false;
        GameObject where = GameObject.Find("RedTPIco");

        if (whichTP == "TP Red") where = GameObject.Find("RedTPIco");
		else if (whichTP == "TP Green") where = GameObject.Find("GreenTPIco");
		else if (whichTP == "TP Blue") where = GameObject.Find("BlueTPIco");
		else if (whichTP == "TP Yellow") where = GameObject.Find("YellowTPIco");

		float t = 0.0f;
        do
        {
            if (icon)
            {
                // Each frame covers 10% of the remaining gap; at 60 fps about 60 steps leave
                // 0.9^60, roughly 0.2% of it, for the final snap. Unknown colors fall back to the
                // red slot.
                icon.transform.position = Vector3.Lerp(icon.transform.position, where.transform.position, 0.1f);
            }

            t += Time.deltaTime;

            yield return null;
        } while (t < 1.0f);

        if (where && icon)
        {
            icon.transform.position = where.transform.position;
        }

		// The plop effect is parented to the HUD slot, so it plays there after the icon is
		// destroyed.
		Instantiate(plopParticle, where.transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(icon);

        yield return null;
	}
}
