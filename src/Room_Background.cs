/*
 * Swaps the room's three background layers (room, tiles, road) by destroying every object tagged
 * "background" and instantiating a prefab set chosen from the game controller's room counter under
 * fixed parent transforms. It also eases this object's own scale to 90% of its starting scale or
 * back over about three seconds. A flag stops a second request in the same direction from starting
 * another scaling. Start must run first, since it caches the starting scale and the controller
 * both methods rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Room_Background : MonoBehaviour {
    /// <summary>
    /// Captured once in Start; both scale targets derive from it, so repeated shrinking never
    /// compounds.
    /// </summary>
    Vector3 initialSize;

    public Game_Controller gControl;

    /// <summary>
    /// Flipped before the coroutine starts, so a second request in the same direction is ignored.
    /// </summary>
    public bool resizedBackgroundDown = false;

    /// <summary>
    /// Parents that receive the instantiated prefabs; the three per-floor prefab groups below map
    /// onto these in order.
    /// </summary>
    public Transform roomBackground;
    public Transform tilesBackground;
    public Transform road;

    public GameObject floor1RoomBckg;
    public GameObject floor1TilesBckg;
    public GameObject floor1road;
    
    public GameObject floor2RoomBckg;
    public GameObject floor2TilesBckg;
    public GameObject floor2road;

    public GameObject floor3RoomBckg;
    public GameObject floor3TilesBckg;
    public GameObject floor3road;

    public GameObject floor4RoomBckg;
    public GameObject floor4TilesBckg;
    public GameObject floor4road;

    public GameObject floor5RoomBckg;
    public GameObject floor5TilesBckg;
    public GameObject floor5road;

    public GameObject floor6RoomBckg;
    public GameObject floor6TilesBckg;
    public GameObject floor6road;

    public GameObject treasureRoomBckg;
    public GameObject treasureTilesBckg;
    public GameObject treasureRoad;

    public GameObject finalRoomBckg;
    public GameObject finalTilesBckg;
    public GameObject finalRoad;

    
    void Start() {
        initialSize = transform.localScale;
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }

    public void SwitchBackgrounds() {
        // Destroy is deferred to the end of the frame, so the old objects still exist while the
        // new set is instantiated below.
        GameObject[] allBckg = GameObject.FindGameObjectsWithTag("background");

        if (allBckg.Length > 0) {
            for (int i = 0; i < allBckg.Length; i++) {
                Destroy(allBckg[i]);
            }
        }

        // The strict bounds leave out 7, 18, 28, 37 and 44, which fall through to the treasure
        // branch. For example, 18 fails floor 2 (< 18) and floor 3 (> 18). Exactly 49 picks the
        // final set, and a counter below 0 or above 49 matches nothing, leaving no background.
        if (gControl.roomsCounter >= 0 && gControl.roomsCounter < 7) {
            Instantiate(floor1RoomBckg, roomBackground);
            Instantiate(floor1TilesBckg, tilesBackground);
            Instantiate(floor1road, road);
        }
        else if (gControl.roomsCounter > 7 && gControl.roomsCounter < 18) {
            Instantiate(floor2RoomBckg, roomBackground);
            Instantiate(floor2TilesBckg, tilesBackground);
            Instantiate(floor2road, road);
        }
        else if (gControl.roomsCounter > 18 && gControl.roomsCounter < 28) {
            Instantiate(floor3RoomBckg, roomBackground);
            Instantiate(floor3TilesBckg, tilesBackground);
            Instantiate(floor3road, road);
        }
        else if (gControl.roomsCounter> 28 && gControl.roomsCounter < 37) {
            Instantiate(floor4RoomBckg, roomBackground);
            Instantiate(floor4TilesBckg, tilesBackground);
            Instantiate(floor4road, road);
        }
        else if (gControl.roomsCounter> 37 && gControl.roomsCounter < 44) {
            Instantiate(floor5RoomBckg, roomBackground);
            Instantiate(floor5TilesBckg, tilesBackground);
            Instantiate(floor5road, road);
        }
        else if (gControl.roomsCounter > 44 && gControl.roomsCounter < 49) {
            Instantiate(floor6RoomBckg, roomBackground);
            Instantiate(floor6TilesBckg, tilesBackground);
            Instantiate(floor6road, road);
        }
        else if (gControl.roomsCounter == 49) {
            Instantiate(finalRoomBckg, roomBackground);
            Instantiate(finalTilesBckg, tilesBackground);
            Instantiate(finalRoad, road);
        }
        else if (gControl.roomsCounter == 7 || gControl.roomsCounter == 18 || gControl.roomsCounter == 28 || gControl.roomsCounter == 37 || gControl.roomsCounter == 44) {
            Instantiate(treasureRoomBckg, roomBackground);
            Instantiate(treasureTilesBckg, tilesBackground);
            Instantiate(treasureRoad, road);
        }
    }

    public void ScaleIfPossible(bool scaleDown) {
        if (scaleDown == true && resizedBackgroundDown == false) {
            resizedBackgroundDown = true;
            // With a starting scale of (1,1,1), the target is (0.9,0.9,0.9).
            StartCoroutine(ScaleBackground(initialSize * 0.9f));
        }
        else if (scaleDown == false && resizedBackgroundDown == true) {
            resizedBackgroundDown = false;
            StartCoroutine(ScaleBackground(initialSize));
        }
    }

    IEnumerator ScaleBackground(Vector3 size) {
        float currentTime = 0.0f;
        float time = 3.0f;
        do {
            // Each frame lerps from the current scale by elapsed/3 of the remaining gap, so motion
            // speeds up near the end. For example, at 1.5 s it closes half the remaining distance.
            transform.localScale = Vector3.Lerp(transform.localScale, size, currentTime / time);
            currentTime += Time.deltaTime;
            yield return null;
        } while (currentTime <= time);
        yield return null;
    }
}
