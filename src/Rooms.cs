/*
 * Shows the dungeon map overlay and redraws every marker on it from saved progress. RoomLight,
 * PauseMap, EndMap and MarkTheBase each activate one map object and play its Spine "Unfold"
 * animation; on completion the roomsIcons group moves from its hidden spot to startPosition.
 * ShowWindows does all redrawing: it clears "mapico" objects, places markers into the name-sorted
 * windows array, toggles barricades and can add dig or go-through buttons. Its inputs are
 * Game_Controller.roomsCounter and usedTunnels, the per-dungeon base string and the "tunnels01"
 * flags in PlayerPrefs. DigTunnel and GoThruTunnel change those flags and then redraw. Start must
 * run first, since it fills windows and startPosition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class Rooms : MonoBehaviour
{

    /// <summary>
    /// Seznam tunelů na mape
    /// </summary>
    public GameObject tunnel01_01;
    /// <summary>
    /// Together with tunnel01_01 above, these anchor tunnel markers, dig and go-through buttons and
    /// the dig effect; index 0 to 4 of both flag strings maps to tunnel01_01 through tunnel01_05.
    /// </summary>
    public GameObject tunnel01_02;
    public GameObject tunnel01_03;
    public GameObject tunnel01_04;
    public GameObject tunnel01_05;

    /// <summary>
    /// Seznam barikád na ikoně mapy
    /// </summary>
    public GameObject barricade01;
    /// <summary>
    /// With barricade01 above, each is shown while its character in the "tunnels01" string is '0'
    /// and hidden otherwise; ShowWindows sets them on every redraw.
    /// </summary>
    public GameObject barricade02;
    public GameObject barricade03;
    public GameObject barricade04;
    public GameObject barricade05;

    /// <summary>
    /// Seznam tlačítek pro tunely
    /// </summary>
    public GameObject goThru;

    /// <summary>
    /// Ikonky místností na mapě
    /// První četba mapy
    /// Základna
    /// Boj
    /// Smrt
    /// Síň slávy
    /// </summary>
    public GameObject roomBase;
    /// <summary>
    /// With roomBase above, these marker prefabs are instantiated as children of window slots; a
    /// redraw removes old markers only if they carry the "mapico" tag.
    /// </summary>
    public GameObject roomOk;
    public GameObject roomFight;
    public GameObject roomDeath;
    public GameObject roomRecord;

    /// <summary>
    /// Efekty kopání, vstupu do tunelu, razítka mapy, ikona prachu
    /// </summary>
    public GameObject digIt;
    public GameObject digEffect;
    public GameObject mapBackground;
    public GameObject mapPause;
    public GameObject mapBases;
    public GameObject mapEnd;
    public GameObject roomsIcons;
    /// <summary>
    /// Captured from mapPosition in Start; roomsIcons is moved here each time a map finishes
    /// unfolding.
    /// </summary>
    public Vector3 startPosition;
    public GameObject mapPosition;
    public GameObject dust;
    public GameObject dustSmall;
    public GameObject stampStain;

    /// <summary>
    /// Pozice schování posouvajících se políček
    /// </summary>
    public GameObject hidePosition;

    /// <summary>
    /// Game controller
    /// </summary>
    public Game_Controller gControl;

    /// <summary>
    /// Jsou to prostě okýnka...
    /// </summary>
    public GameObject lightOn;
    /// <summary>
    /// Sorted by GameObject name, so index n is the nth name in string order; room numbers index
    /// straight into this array, so names must sort in room order (for example with padded digits)
    /// and there must be more slots than the highest room number used.
    /// </summary>
    public GameObject[] windows;

    /// <summary>
    /// Aktuální pokoj
    /// </summary>
    public int activeRoom;

    /// <summary>
    /// BAT!
    /// </summary>
    public GameObject bat;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null if no active object has this name, and the GetComponent
        // call then throws.
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        activeRoom = 0;

        //Najeti okýnek a seřazení podle jména
        GameObject[] _windows = GameObject.FindGameObjectsWithTag("window");
        windows = _windows.OrderBy(go => go.name).ToArray();
        ShowWindows(false);
        startPosition = mapPosition.transform.position;
        // Keeps the icon group off the map until an unfold animation completes and moves it back
        // to startPosition.
        roomsIcons.transform.position = hidePosition.transform.position;

    }

    /// <summary>
    /// Restartuje hodnotu v aktivní místnosti z ukládaného parametru
    /// </summary>
    public void ResetActiveRoom()
    {

        // The value stored under "Dungeon" is the current dungeon's name, which is itself used as
        // the key. ShowWindows below sets activeRoom from Game_Controller.roomsCounter, so the
        // loaded number lasts only until that call.
        activeRoom = PlayerPrefs.GetInt(PlayerPrefs.GetString("Dungeon"));

        //Resetování mapy
        GameObject[] _windows = GameObject.FindGameObjectsWithTag("window");
        windows = _windows.OrderBy(go => go.name).ToArray();
        ShowWindows(false);
    }

    /// <summary>
    /// Místnost se rozsvítí 
    /// </summary>
    public void RoomLight()
    {
        SoundsFX.Instance.Play("unfold");
        mapBackground.SetActive(true);
        Instantiate(dust, mapBackground.transform);
        //Rozevře mapu a ukážou se všechny okýnka
        mapBackground.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Unfold", false).Complete += delegate
        {


            // This delegate runs only when the unfold animation completes, frames later, so
            // activeRoom here is the value assigned below from roomsCounter, not the value at call
            // time.
            roomsIcons.transform.position = startPosition;
            mapBackground.GetComponent<Button>().interactable = true;


            //Rozsvítí se okýnko v jediné místnosti, kde je zrovna postava
            StartCoroutine(WindowBlinking(activeRoom));

        };


        activeRoom++;
        // activeRoom ends up equal to the controller's room counter; both the delegate above and
        // the base check below use this value.
        activeRoom = gControl.roomsCounter;
        //Kontrola jestli někde není baselocation a uložení do game controlleru
        string _roomsString = PlayerPrefs.GetString(PlayerPrefs.GetString("Dungeon"));
        for (int i = 0; i < _roomsString.Length; i++)
        {
            // Each character encodes one base room as its code minus '0': '5' gives 53 - 48 = 5,
            // and RoomBase stores room 14 as '>' (48 + 14 = 62), which decodes back to 14.
            int _room = Convert.ToInt32(_roomsString[i]) - '0';

            if (_room == activeRoom)
            {
                print("NEMOCNICE BUDE!");
                // The loop does not stop on a match, so a repeated digit only sets the flag again.
                gControl.buildShrine = true;
            }
        }
    }

    /// <summary>
    /// Zapauzování hry a zobrazování mapy
    /// </summary>
    public void PauseMap()
    {
        SoundsFX.Instance.Play("unfold");
        mapPause.SetActive(true);
        //Rozevře mapu a ukážou se všechny okýnka
        mapPause.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Unfold", false).Complete += delegate
        {
            roomsIcons.transform.position = startPosition;
            // Unpausing becomes possible only once the unfold animation has finished.
            gControl.canUnpause = true;
        };

    }

    /// <summary>
    /// Rozevře se mapa a ikona postavy zůstane uvnitř dungeonu
    /// </summary>
    public void EndMap()
    {

        // The map is activated before the animation is started because GetComponentInChildren
        // skips inactive objects by default.
        mapEnd.SetActive(true);
        SoundsFX.Instance.Play("unfold");
        //Rozevře mapu a ukážou se všechny okýnka
        mapEnd.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Unfold", false).Complete += delegate
        {


            //Reset pozice
            roomsIcons.transform.position = startPosition;

            // Finds the object by its instance name; if none has that name, _fighter is null and
            // the next line throws.
            GameObject _fighter = GameObject.Find("Mapico Fight(Clone)");
            GameObject _parent = _fighter.transform.parent.gameObject;
            Destroy(_fighter);
            // The death marker takes the removed object's place under the same window.
            GameObject _death = Instantiate(roomDeath, _parent.transform);
            // Every marker copies the map background's local rotation so icons share the map's
            // orientation.
            _death.transform.rotation = mapBackground.transform.localRotation;


        };

    }

    /// <summary>
    /// Rozsvícení a zhasínání okýnka
    /// </summary>
    IEnumerator WindowBlinking(int aRoom)
    {

        // aRoom must be a valid index into windows; a light and a green marker that fades in are
        // added to that window.
        Instantiate(lightOn.transform, windows[aRoom].transform);
        GameObject okMark = Instantiate(roomOk, windows[aRoom].transform);
        okMark.transform.rotation = mapBackground.transform.localRotation;
        var roomColor = okMark.GetComponent<SpriteRenderer>().color;
        roomColor = Color.green;
        // Alpha 0 is the start value of the fade below.
        roomColor.a = 0;
        okMark.GetComponent<SpriteRenderer>().color = roomColor;

        // t grows by deltaTime / 0.5, so alpha goes from 0 to 1 in about half a second; at 60 fps
        // that is about 30 frames, with the green channel fixed at 0.7.
        float t = 0f;
        while (t < 1)
        {


            Color newColor = new Color(0, 0.7f, 0, Mathf.Lerp(roomColor.a, 1, t));
            okMark.GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
            t += Time.deltaTime / .5f;



        }


        yield return new WaitForSeconds(1f);
        SoundsFX.Instance.Play("roomcleared");
        // Redraws the whole map with doorEnter true; within this class this is the only call that
        // can add dig or go-through buttons.
        ShowWindows(true);
        // FindGameObjectWithTag returns a single object, so this removes one window light.
        Destroy(GameObject.FindGameObjectWithTag("wlight"));




        yield return null;
    }

    /// <summary>
    /// BAT! - Netopýři...
    /// </summary>
    /// <returns></returns>
    public IEnumerator Bats()
    {

        SoundsFX.Instance.Play("bats");
        // Three bats start at 0, 0.8 and 1.1 seconds; lower sortingOrder draws behind, so each
        // later bat appears beneath the earlier ones.
        Transform _bat = Instantiate(this.bat.transform);
        _bat.GetComponent<MeshRenderer>().sortingOrder = 2;

        yield return new WaitForSeconds(0.8f);
        _bat = Instantiate(this.bat.transform);
        _bat.GetComponent<MeshRenderer>().sortingOrder = 1;

        yield return new WaitForSeconds(0.3f);
        _bat = Instantiate(this.bat.transform);
        _bat.GetComponent<MeshRenderer>().sortingOrder = 0;

        yield return null;
    }

    /// <summary>
    /// 1 vteřina
    /// na začátku
    /// </summary>
    public IEnumerator WaitBeforeLights()
    {

        // Delay so the map opens one second after this coroutine is started.
        yield return new WaitForSeconds(1f);
        RoomLight();

    }

    /// <summary>
    /// Základna
    /// </summary>
    public void RoomBase()
    {
        // Overwrites only the first character of the dungeon's base string with the code character
        // '0' + activeRoom (7 gives '7', 14 gives '>') and keeps the rest; an empty string makes
        // Substring(1) throw.
        PlayerPrefs.SetString(PlayerPrefs.GetString("Dungeon"), (char)(activeRoom + '0') + PlayerPrefs.GetString(PlayerPrefs.GetString("Dungeon")).Substring(1));
        // Redraw so the new base marker appears.
        ShowWindows(false);

    }

    /// <summary>
    /// V mapě se odhalí všechna okýnka
    /// </summary>
    public void ShowWindows(bool doorEnter)
    {

        // Destroy takes effect at the end of the frame, so the old markers still exist while the
        // new ones are created below.
        GameObject[] _mapicosOld = GameObject.FindGameObjectsWithTag("mapico");

        for (int i = 0; i < _mapicosOld.Length; i++)
        {

            Destroy(_mapicosOld[i]);

        }


        // RoomMaximum is the saved record room; its marker is placed only if that number is an
        // index of windows.
        int _record = PlayerPrefs.GetInt("RoomMaximum");
        for (int i = windows.Length - 1; i > -1; i--)
        {


            if (i == _record)
            {
                GameObject _mark = Instantiate(roomRecord, windows[i].transform);
                _mark.transform.rotation = mapBackground.transform.localRotation;
            }

        }



        // usedTunnels must have at least five characters or the indexing below throws.
        activeRoom = GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter;
        string usedTunnels = GameObject.Find("Game Controller").GetComponent<Game_Controller>().usedTunnels;
        int _roomCounter = activeRoom;

        bool _tunnel = true;
        // Marks each room before the current one as cleared, except rooms hidden by a used tunnel:
        // tunnel 1 hides 2 to 12, tunnel 2 hides 14 to 22, tunnel 3 hides 24 to 32, tunnel 4 hides
        // 34 to 40, tunnel 5 hides 42 to 46. Example: usedTunnels "10000" with roomsCounter 13
        // marks rooms 0 and 1 only.
        for (int i = 0; i < _roomCounter; i++)
        {

            if (usedTunnels[0] != '0' && i > 1 && i < 13)
            {
                _tunnel = false;
            }
            else if (usedTunnels[1] != '0' && i > 13 && i < 23)
            {
                _tunnel = false;
            }
            else if (usedTunnels[2] != '0' && i > 23 && i < 33)
            {
                _tunnel = false;
            }
            else if (usedTunnels[3] != '0' && i > 33 && i < 41)
            {
                _tunnel = false;
            }
            else if (usedTunnels[4] != '0' && i > 41 && i < 47)
            {
                _tunnel = false;
            }


            if (_tunnel)
            {
                GameObject _mark = Instantiate(roomOk, windows[i].transform);
                _mark.transform.rotation = mapBackground.transform.localRotation;

            }
            // Reset on each pass so a skip applies to one room only.
            _tunnel = true;
        }

        //Najeti pole používaných tunelu
        for (int i = 0; i < usedTunnels.Length; i++)
        {
            // Any character other than '0' counts as used; indexes past 4 place nothing.
            if (usedTunnels[i] != '0')
            {

                if (i == 0)
                {
                    GameObject _mark = Instantiate(roomOk, tunnel01_01.transform);
                    _mark.transform.rotation = mapBackground.transform.localRotation;
                }
                else if (i == 1)
                {
                    GameObject _mark = Instantiate(roomOk, tunnel01_02.transform);
                    _mark.transform.rotation = mapBackground.transform.localRotation;
                }
                else if (i == 2)
                {
                    GameObject _mark = Instantiate(roomOk, tunnel01_03.transform);
                    _mark.transform.rotation = mapBackground.transform.localRotation;
                }
                else if (i == 3)
                {
                    GameObject _mark = Instantiate(roomOk, tunnel01_04.transform);
                    _mark.transform.rotation = mapBackground.transform.localRotation;
                }
                else if (i == 4)
                {
                    GameObject _mark = Instantiate(roomOk, tunnel01_05.transform);
                    _mark.transform.rotation = mapBackground.transform.localRotation;
                }


            }

        }

        string _roomsString = PlayerPrefs.GetString(PlayerPrefs.GetString("Dungeon"));
        for (int i = 0; i < _roomsString.Length; i++)
        {
            // Same decoding as in RoomLight; characters below '0' give negative values and are
            // skipped, while a value at or past windows.Length throws.
            int _room = Convert.ToInt32(_roomsString[i]) - '0';

            if (_room >= 0)
            {

                GameObject _mark = Instantiate(roomBase, windows[_room].transform);
                _mark.transform.rotation = mapBackground.transform.localRotation;

            }

        }


        // Current-room marker, placed after all other markers.
        GameObject _mark2 = Instantiate(roomFight, windows[activeRoom].transform);
        _mark2.transform.rotation = mapBackground.transform.localRotation;

        // '0' means the tunnel is not yet dug and shows its barricade; any other character hides
        // it. The saved string needs at least five characters.
        string _tunnels = PlayerPrefs.GetString("tunnels01");
        if (_tunnels[0] == '0')
        {
            barricade01.SetActive(true);
        }
        else
        {
            barricade01.SetActive(false);
        }

        if (_tunnels[1] == '0')
        {
            barricade02.SetActive(true);
        }
        else
        {
            barricade02.SetActive(false);
        }

        if (_tunnels[2] == '0')
        {
            barricade03.SetActive(true);
        }
        else
        {
            barricade03.SetActive(false);
        }

        if (_tunnels[3] == '0')
        {
            barricade04.SetActive(true);
        }
        else
        {
            barricade04.SetActive(false);
        }

        if (_tunnels[4] == '0')
        {
            barricade05.SetActive(true);
        }
        else
        {
            barricade05.SetActive(false);
        }

        // Dig buttons need gems and doorEnter. A tunnel is dug from room 14, 24, 34, 42 or 48
        // while its flag is still '0', and only the first matching case adds a button. The label
        // shows the whole gem count as the price, since DigTunnel sets gems to zero.
        if (PlayerPrefs.GetInt("gems") > 0 && doorEnter == true)
        {

            if (gControl.roomsCounter == 14 && _tunnels[0] == '0')
            {

                //Kliknutí na 
                GameObject _digButton = Instantiate(digIt, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _digButton.transform.position = tunnel01_01.transform.position;
                _digButton.GetComponentInChildren<Text>().text = "-" + PlayerPrefs.GetInt("gems");
                Vector3 _buttonPosition = _digButton.transform.position;
                // Only z changes, to -1; the button keeps the tunnel's x and y.
                _buttonPosition.z = -1;
                _digButton.transform.position = _buttonPosition;

            }
            else if (gControl.roomsCounter == 24 && _tunnels[1] == '0')
            {

                //Kliknutí na 
                GameObject _digButton = Instantiate(digIt, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _digButton.transform.position = tunnel01_02.transform.position;
                _digButton.GetComponentInChildren<Text>().text = "-" + PlayerPrefs.GetInt("gems");
                Vector3 _buttonPosition = _digButton.transform.position;
                _buttonPosition.z = -1;
                _digButton.transform.position = _buttonPosition;


            }

            else if (gControl.roomsCounter == 34 && _tunnels[2] == '0')
            {

                //Kliknutí na 
                GameObject _digButton = Instantiate(digIt, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _digButton.transform.position = tunnel01_03.transform.position;
                _digButton.GetComponentInChildren<Text>().text = "-" + PlayerPrefs.GetInt("gems");
                Vector3 _buttonPosition = _digButton.transform.position;
                _buttonPosition.z = -1;
                _digButton.transform.position = _buttonPosition;


            }
            else if (gControl.roomsCounter == 42 && _tunnels[3] == '0')
            {

                //Kliknutí na 
                GameObject _digButton = Instantiate(digIt, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _digButton.transform.position = tunnel01_04.transform.position;
                _digButton.GetComponentInChildren<Text>().text = "-" + PlayerPrefs.GetInt("gems");
                Vector3 _buttonPosition = _digButton.transform.position;
                _buttonPosition.z = -1;
                _digButton.transform.position = _buttonPosition;


            }
            else if (gControl.roomsCounter == 48 && _tunnels[4] == '0')
            {

                //Kliknutí na 
                GameObject _digButton = Instantiate(digIt, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _digButton.transform.position = tunnel01_05.transform.position;
                _digButton.GetComponentInChildren<Text>().text = "-" + PlayerPrefs.GetInt("gems");
                Vector3 _buttonPosition = _digButton.transform.position;
                _buttonPosition.z = -1;
                _digButton.transform.position = _buttonPosition;

            }


        }



        // Go-through buttons appear at rooms 2, 14, 24, 34 and 42 once the matching tunnel is dug.
        // For example, tunnel 1 is dug from room 14, after which room 2 gets a button that
        // GoThruTunnel turns into a jump to room 13. This chain is separate from the dig chain, so
        // rooms 14, 24, 34 and 42 can show both buttons at once.
        if (doorEnter == true)
        {



            if (gControl.roomsCounter == 2 && _tunnels[0] != '0')
            {
                print("muzes jit tunelem 1");

                //Kliknutí na 
                GameObject _goThruButton = Instantiate(goThru, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _goThruButton.transform.position = tunnel01_01.transform.position;
                Vector3 _buttonPosition = _goThruButton.transform.position;
                _buttonPosition.z = -1;
                _goThruButton.transform.position = _buttonPosition;

            }
            else if (gControl.roomsCounter == 14 && _tunnels[1] != '0')
            {
                print("muzes jit tunelem 2");

                //Kliknutí na 
                GameObject _goThruButton = Instantiate(goThru, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _goThruButton.transform.position = tunnel01_02.transform.position;
                Vector3 _buttonPosition = _goThruButton.transform.position;
                _buttonPosition.z = -1;
                _goThruButton.transform.position = _buttonPosition;
            }
            else if (gControl.roomsCounter == 24 && _tunnels[2] != '0')
            {
                print("muzes jit tunelem 3");

                //Kliknutí na 
                GameObject _goThruButton = Instantiate(goThru, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _goThruButton.transform.position = tunnel01_03.transform.position;
                Vector3 _buttonPosition = _goThruButton.transform.position;
                _buttonPosition.z = -1;
                _goThruButton.transform.position = _buttonPosition;

            }
            else if (gControl.roomsCounter == 34 && _tunnels[3] != '0')
            {
                print("muzes jit tunelem 4");

                //Kliknutí na 
                GameObject _goThruButton = Instantiate(goThru, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _goThruButton.transform.position = tunnel01_04.transform.position;
                Vector3 _buttonPosition = _goThruButton.transform.position;
                _buttonPosition.z = -1;
                _goThruButton.transform.position = _buttonPosition;
            }
            else if (gControl.roomsCounter == 42 && _tunnels[4] != '0')
            {
                print("muzes jit tunelem 5");

                //Kliknutí na 
                GameObject _goThruButton = Instantiate(goThru, GameObject.FindGameObjectWithTag("dungeonmap").transform);
                _goThruButton.transform.position = tunnel01_05.transform.position;
                _goThruButton.transform.position = tunnel01_05.transform.position;
                Vector3 _buttonPosition = _goThruButton.transform.position;
                _buttonPosition.z = -1;
                _goThruButton.transform.position = _buttonPosition;
            }
        }



    }

    /// <summary>
    /// Odblokovávání tunelu za cenu gemu 
    /// </summary>
    public void DigTunnel(GameObject button)
    {

        print("Digging!");
        // The clicked button is passed in and destroyed before the dig is applied.
        Destroy(button);
        SoundsFX.Instance.Play("digging01");
        print(PlayerPrefs.GetString("tunnels01"));
        print(GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter);

        // Maps the counter to a tunnel index and plays the dig effect at that tunnel: 14 gives 0,
        // 24 gives 1, 34 gives 2, 42 gives 3, 48 gives 4. Any other counter keeps index 0 and
        // shows no effect.
        int _binaryPosition = 0;
        if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 14)
        {
            _binaryPosition = 0;
            GameObject _digEffect = Instantiate(digEffect, GameObject.FindGameObjectWithTag("dungeonmap").transform);
            _digEffect.transform.position = GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().tunnel01_01.transform.position;
            Vector3 _digPosition = _digEffect.transform.position;
            _digPosition.z = -1;
            _digEffect.transform.position = _digPosition;

        }
        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 24)
        {
            _binaryPosition = 1;
            GameObject _digEffect = Instantiate(digEffect, GameObject.FindGameObjectWithTag("dungeonmap").transform);
            _digEffect.transform.position = GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().tunnel01_02.transform.position;
            Vector3 _digPosition = _digEffect.transform.position;
            _digPosition.z = -1;
            _digEffect.transform.position = _digPosition;
        }

        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 34)
        {
            _binaryPosition = 2;
            GameObject _digEffect = Instantiate(digEffect, GameObject.FindGameObjectWithTag("dungeonmap").transform);
            _digEffect.transform.position = GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().tunnel01_03.transform.position;
            Vector3 _digPosition = _digEffect.transform.position;
            _digPosition.z = -1;
            _digEffect.transform.position = _digPosition;

        }
        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 42)
        {
            _binaryPosition = 3;
            GameObject _digEffect = Instantiate(digEffect, GameObject.FindGameObjectWithTag("dungeonmap").transform);
            _digEffect.transform.position = GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().tunnel01_04.transform.position;
            Vector3 _digPosition = _digEffect.transform.position;
            _digPosition.z = -1;
            _digEffect.transform.position = _digPosition;
        }

        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 48)
        {
            _binaryPosition = 4;
            GameObject _digEffect = Instantiate(digEffect, GameObject.FindGameObjectWithTag("dungeonmap").transform);
            _digEffect.transform.position = GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().tunnel01_05.transform.position;
            Vector3 _digPosition = _digEffect.transform.position;
            _digPosition.z = -1;
            _digEffect.transform.position = _digPosition;
        }

        string _s = PlayerPrefs.GetString("tunnels01");
        var _strb = new StringBuilder(_s);
        print("Strpred=" + _strb);
        // The saved string must be longer than the index or the StringBuilder indexer throws.
        _strb[_binaryPosition] = '1';
        print("Strpo=" + _strb);
        _s = _strb.ToString();
        PlayerPrefs.SetString("tunnels01", _s);
        // Redraw without buttons; this tunnel's barricade is now hidden.
        GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().ShowWindows(false);


        //gemX nula
        PlayerPrefs.SetInt("gems", 0);
        // Called after the reset so the controller sees zero gems.
        GameObject.Find("Game Controller").GetComponent<Game_Controller>().UpdateGems();

    }


    /// <summary>
    /// Pouziti tunelu 
    /// </summary>
    public void GoThruTunnel(GameObject button)
    {

        print("Jdu skrz tunel...");
        Destroy(button);
        SoundsFX.Instance.Play("steps01");
        // Moves the counter from a tunnel's near end to its far end: 2 to 13, 14 to 23, 24 to 33,
        // 34 to 41, 42 to 47. Any other counter keeps index 0 and leaves the room unchanged.
        int _binaryPosition = 0;
        //Po tunelu 01_01
        if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 2)
        {

            _binaryPosition = 0;

            GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter = 13;
        }
        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 14)
        {
            _binaryPosition = 1;

            GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter = 23;
        }

        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 24)
        {
            _binaryPosition = 2;

            GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter = 33;
        }

        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 34)
        {
            _binaryPosition = 3;

            GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter = 41;
        }
        else if (GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter == 42)
        {
            _binaryPosition = 4;

            GameObject.Find("Game Controller").GetComponent<Game_Controller>().roomsCounter = 47;
        }

        // Marks the tunnel as used in the controller's usedTunnels field, not in PlayerPrefs like
        // the dug flags. ShowWindows then skips the rooms this tunnel bypassed.
        string _tunnels = GameObject.Find("Game Controller").GetComponent<Game_Controller>().usedTunnels;
        var _strb = new StringBuilder(_tunnels);
        _strb[_binaryPosition] = '1';

        _tunnels = _strb.ToString();
        GameObject.Find("Game Controller").GetComponent<Game_Controller>().usedTunnels = _tunnels;
        print("pouzite tunely:" + GameObject.Find("Game Controller").GetComponent<Game_Controller>().usedTunnels);

        GameObject.Find("Game Controller").GetComponent<Game_Controller>().rooms.GetComponent<Rooms>().ShowWindows(false);
    }

    /// <summary>
    /// Stamps a base marker on the current room: it pauses the game with unpausing blocked and
    /// unfolds mapBases. The marker starts at ten times its scale and shrinks by 4 per second back
    /// to it, then a stain is placed. It grows by 2.25 per second to 1.5 times and shrinks by 2.5
    /// per second back, then waits two seconds and is destroyed. With a starting scale of 1 the
    /// phases take about 2.25 s, 0.22 s and 0.2 s.
    /// </summary>
    public IEnumerator MarkTheBase()
    {

        gControl.pause = true;
        gControl.canUnpause = false;
        SoundsFX.Instance.Play("unfold");
        mapBases.SetActive(true);
        Instantiate(dust, mapBases.transform);
        //Rozevře mapu a ukážou se všechny okýnka
        mapBases.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "Unfold", false).Complete += delegate
        {
            roomsIcons.transform.position = startPosition;

        };


        GameObject mark = Instantiate(roomBase, windows[activeRoom].transform);
        mark.transform.rotation = mapBackground.transform.localRotation;
        Vector3 markScale = mark.transform.localScale;
        mark.transform.localScale = mark.transform.localScale * 10;
        float timer = 0;

        // Each loop ends on the first frame past its target, so the scale can overshoot by one
        // frame's step.
        while (markScale.x < mark.transform.localScale.x)
        {
            timer += Time.deltaTime;
            mark.transform.localScale -= new Vector3(1f, 1f, 1f) * Time.deltaTime * 4f;
            yield return null;

        }
        SoundsFX.Instance.Play("plesk01");
        Instantiate(stampStain, windows[activeRoom].transform);
        while (markScale.x * 1.5f > mark.transform.localScale.x)
        {
            timer += Time.deltaTime;
            mark.transform.localScale += new Vector3(1f, 1f, 1f) * Time.deltaTime * 2.25f;
            yield return null;

        }
        while (markScale.x < mark.transform.localScale.x)
        {
            timer += Time.deltaTime;
            mark.transform.localScale -= new Vector3(1f, 1f, 1f) * Time.deltaTime * 2.5f;
            yield return null;

        }

        yield return new WaitForSeconds(2f);
        Destroy(mark);





        yield return null;
    }
}
