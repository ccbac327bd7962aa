/*
 * Manages the colored powers that sit on tiles as "tilepower"-tagged icon children of Tile_script
 * buttons. WhichPower rolls a new tile's power from a range that widens with the player's stats,
 * the room count and the powers already held. TPowerOff, TPowerChange and OneRoomTPminus act on
 * existing powers: they find icons by tag or tiles through gControl.room, write each tile's
 * tpActive and tilePower, and fade, destroy or respawn icons through TPLeaving and
 * Tile_script.ShowNewTP. AddTPower animates an icon into its HUD slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tilepowers_manager : MonoBehaviour
{
    /// <summary>
    /// Spawned on each icon or tile whose power is removed or recolored.
    /// </summary>
    public GameObject fadeParticle;


    public Game_Controller gControl;

    public GameObject plopParticle;

    public GameObject redTP;
    public GameObject greenTP;
    public GameObject blueTP;
    public GameObject yellowTP;

    void Start()
    {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }

    public string WhichPower()
    {
        string tilePower = string.Empty;

        // The roll range grows with life, the two stat values, the room count and all four held
        // power counts, so powers get rarer as these totals rise.
        int pickUpPower = 21 + (gControl.playerLifeAmount + gControl.pAValue + gControl.pDValue + gControl.roomsCounter);
        pickUpPower = pickUpPower + gControl.tPowerBlue + gControl.tPowerGreen + gControl.tPowerRed + gControl.tPowerYellow;

        // Integer Random.Range excludes its upper bound: with every summed value at zero,
        // pickUpPower is 21 and randTPick runs from 1 to 20.
        int randTPick = Random.Range(1, pickUpPower);
        // Only 12 roll values give a power, three per color; 4, 8, 12 and 16 upward give null. At
        // pickUpPower 21 each color has 3 in 20 and no power 8 in 20; at 100 each color drops to 3
        // in 99.
        if (randTPick == 1 || randTPick == 2 || randTPick == 3) tilePower = "TP Red";
        else if (randTPick == 5 || randTPick == 6 || randTPick == 7) tilePower = "TP Green";
        else if (randTPick == 9 || randTPick == 10 || randTPick == 11) tilePower = "TP Blue";
        else if (randTPick == 13 || randTPick == 14 || randTPick == 15) tilePower = "TP Yellow";
        else tilePower = null;
        return tilePower;
        
    }

    /// <summary>
    /// Keeps two or three randomly chosen tile powers and revokes all others.
    /// </summary>
    public void TPowerOff()
    {
        GameObject[] tpowers = GameObject.FindGameObjectsWithTag("tilepower");

        // Fisher-Yates shuffle: each slot from the end swaps with a random slot at or before it,
        // so every order is equally likely.
        for (int u = tpowers.Length - 1; u > 0; u--)
        {
            int r = Random.Range(0, u + 1);
            GameObject tmpT = tpowers[u];
            tpowers[u] = tpowers[r];
            tpowers[r] = tmpT;
        }

        // tosel is 2 or 3, and the shuffled icons before that index survive. With 7 icons and
        // tosel 3, indexes 3 to 6 are revoked, four in all; with tosel or fewer icons nothing is
        // revoked.
        int tosel = Random.Range(2, 4);

        for (int i = tosel; i < tpowers.Length; i++)
        {

            // The icon's parent must carry Tile_script. Its fields are cleared at once, before the
            // delayed fade, so the tile cannot be collected meanwhile.
            tpowers[i].transform.parent.GetComponent<Tile_script>().tpActive = false;
            tpowers[i].transform.parent.GetComponent<Tile_script>().tilePower = null;
            StartCoroutine(TPLeaving(tpowers[i]));
        }
    }

    public void TPowerChange(int cardLevel)
    {
        print(cardLevel);

        GameObject[] tiles = GameObject.FindGameObjectsWithTag("tilebutton");
        GameObject[] tpowers = GameObject.FindGameObjectsWithTag("tilepower");

        // All icons are destroyed first; Unity removes them after the current frame, and ShowNewTP
        // below spawns fresh icons for the new colors.
        for (int i = 0; i < tpowers.Length; i++)
        {
            Destroy(tpowers[i]);
        }

        // Higher levels fix more of the mapping. Level 1 sends Red to Green and every other color
        // to a random pick; level 2 also fixes Green to Blue; level 3 adds Blue to Yellow; level 4
        // adds Yellow to Red, a full cycle. Levels outside 1 to 4 leave every tilePower unchanged
        // and spawn no new icons.
        if (cardLevel == 1)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                // Tiles with a null power, collected or revoked, are skipped.
                if (tiles[i].GetComponent<Tile_script>().tilePower != null)
                {
                    // randomTPick is 1, 2 or 3, and each color's three random targets exclude that
                    // color, so a random branch always changes the color.
                    int randomTPick = Random.Range(1, 4);
                    string pow = tiles[i].GetComponent<Tile_script>().tilePower;

                    if (pow == "TP Red") tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                    else if (pow == "TP Green")
                    {
                        if (randomTPick == 1) tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                        else if (randomTPick == 2) tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                        else if (randomTPick == 3) tiles[i].GetComponent<Tile_script>().tilePower = "TP Yellow";
                    }
                    else if (pow == "TP Blue")
                    {
                        if (randomTPick == 1) tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                        else if (randomTPick == 2) tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                        else if (randomTPick == 3) tiles[i].GetComponent<Tile_script>().tilePower = "TP Yellow";
                    }
                    else if (pow == "TP Yellow")
                    {
                        if (randomTPick == 1) tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                        else if (randomTPick == 2) tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                        else if (randomTPick == 3) tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                    }

                    Instantiate(fadeParticle, tiles[i].transform);
                    tiles[i].GetComponent<Tile_script>().ShowNewTP();
                }
            }
        } else if (cardLevel == 2)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                if (tiles[i].GetComponent<Tile_script>().tilePower != null)
                {
                    int randomTPick = Random.Range(1, 4);
                    string pow = tiles[i].GetComponent<Tile_script>().tilePower;

                    if (pow == "TP Red") tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                    else if (pow == "TP Green")
                    {
                        tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                    }
                    else if (pow == "TP Blue")
                    {
                        if (randomTPick == 1) tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                        else if (randomTPick == 2) tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                        else if (randomTPick == 3) tiles[i].GetComponent<Tile_script>().tilePower = "TP Yellow";
                    }
                    else if (pow == "TP Yellow")
                    {
                        if (randomTPick == 1) tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                        else if (randomTPick == 2) tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                        else if (randomTPick == 3) tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                    }



                    Instantiate(fadeParticle, tiles[i].transform);
                    tiles[i].GetComponent<Tile_script>().ShowNewTP();
                }

            }
        }
        else if (cardLevel == 3)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                if (tiles[i].GetComponent<Tile_script>().tilePower != null)
                {
                    int randomTPick = Random.Range(1, 4);
                    string pow = tiles[i].GetComponent<Tile_script>().tilePower;

                    if (pow == "TP Red") tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                    else if (pow == "TP Green")
                    {
                        tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                    }
                    else if (pow == "TP Blue")
                    {
                        tiles[i].GetComponent<Tile_script>().tilePower = "TP Yellow";
                    }
                    else if (pow == "TP Yellow")
                    {
                        if (randomTPick == 1) tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                        else if (randomTPick == 2) tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                        else if (randomTPick == 3) tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                    }

                    Instantiate(fadeParticle, tiles[i].transform);
                    tiles[i].GetComponent<Tile_script>().ShowNewTP();
                }

            }
        }
        else if (cardLevel == 4)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                if (tiles[i].GetComponent<Tile_script>().tilePower != null)
                {
                    int randomTPick = Random.Range(1, 4);
                    string pow = tiles[i].GetComponent<Tile_script>().tilePower;

                    if (pow == "TP Red") tiles[i].GetComponent<Tile_script>().tilePower = "TP Green";
                    else if (pow == "TP Green")
                    {
                        tiles[i].GetComponent<Tile_script>().tilePower = "TP Blue";
                    }
                    else if (pow == "TP Blue")
                    {
                        tiles[i].GetComponent<Tile_script>().tilePower = "TP Yellow";
                    }
                    else if (pow == "TP Yellow")
                    {
                        tiles[i].GetComponent<Tile_script>().tilePower = "TP Red";
                    }

                    Instantiate(fadeParticle, tiles[i].transform);
                    tiles[i].GetComponent<Tile_script>().ShowNewTP();
                }

            }
        }

    }

    /// <summary>
    /// Revokes one random power among the tiles in gControl.room.roomArrayV and plays the bleeding
    /// effect under the "Boss Skill" object; with no powered tile nothing happens, not even the
    /// effect.
    /// </summary>
    public void OneRoomTPminus()
    {
        GameObject[] selRoomArr = gControl.room.roomArrayV;

        // A first pass counts powered tiles so the second can fill an array of exactly that size.
        int howManytpowerInArray = 0;

        for (int i = 0; i < selRoomArr.Length; i++)
        {
            if (selRoomArr[i].GetComponent<Tile_script>().tilePower != null)
            {
                howManytpowerInArray++;
            }
        }
        GameObject[] tilesWithTP = new GameObject[howManytpowerInArray];
        int t = 0;
        for (int i = 0; i < selRoomArr.Length; i++)
        {
            if (selRoomArr[i].GetComponent<Tile_script>().tilePower != null)
            {
                tilesWithTP[t] = selRoomArr[i];
                print(tilesWithTP[t].GetComponent<Tile_script>().tilePower);
                t++;
            }
        }
        if (tilesWithTP.Length > 0)
        {
            // Same shuffle as TPowerOff, so index 0 is afterwards a uniformly random powered tile.
            for (int u = tilesWithTP.Length - 1; u > 0; u--)
            {
                int r = Random.Range(0, u + 1);
                GameObject tmpT = tilesWithTP[u];
                tilesWithTP[u] = tilesWithTP[r];
                tilesWithTP[r] = tmpT;
            }

            Transform tilesTransform = tilesWithTP[0].transform;

            // The chosen tile's icon children are found by tag and faded through TPLeaving.
            for (int i = 0; i < tilesTransform.childCount; i++)
            {
                GameObject go = tilesTransform.GetChild(i).gameObject;
                if (go.tag == "tilepower")
                {
                    StartCoroutine(TPLeaving(go));
                }
            }
            Instantiate(gControl.bleeding, GameObject.Find("Boss Skill").transform);

            // Fields are cleared right away, while the icon is still fading, so a click during the
            // fade cannot collect this power.
            tilesWithTP[0].GetComponent<Tile_script>().tpActive = false;
            tilesWithTP[0].GetComponent<Tile_script>().tilePower = null;

        }
    }

    /// <summary>
    /// Waits a random 0 to 1 seconds so icons removed together fade at staggered times, then fades
    /// the Image alpha to zero over one second and destroys the icon as the fade ends.
    /// </summary>
    public IEnumerator TPLeaving(GameObject tpower)
    {

        yield return new WaitForSeconds(Random.Range(0f, 1f));
        // Unity's object check skips icons destroyed during the wait, for example by TPowerChange.
        if (tpower)
        {

            Instantiate(fadeParticle, tpower.transform);
            SoundsFX.Instance.Play("magic01");
            tpower.GetComponent<Image>().CrossFadeAlpha(0, 1f, true);
            Destroy(tpower, 1f);
        }
        yield return null;
    }

    /// <summary>
    /// Same flight as Tile_script.AddTPower: the icon closes 10% of the gap to its color's HUD slot
    /// each frame for about a second, snaps in place, plays the plop there and is destroyed.
    /// Unknown colors fall back to the red slot.
    /// </summary>
    public IEnumerator AddTPower(Vector3 from, GameObject icon, string whichTP)
    {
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
                icon.transform.position = Vector3.Lerp(icon.transform.position, where.transform.position, 0.1f);
            }

            // Time.deltaTime is summed per frame, so the step count follows frame rate: at 30 fps
            // about 30 steps leave 0.9^30, roughly 4% of the gap, for the snap.
            t += Time.deltaTime;

            yield return null;
        } while (t < 1.0f);

        if (where && icon)
        {
            icon.transform.position = where.transform.position;
        }
        

        Instantiate(plopParticle, where.transform);
        SoundsFX.Instance.Play("plop01");
        Destroy(icon);
            
        
        yield return null;
    }

}
