/*
 * When a door is used, decides whether to start a tunnel-digging scene with a dwarf or simply
 * enter the next room through the game controller. Rooms 13, 23, 33, 41 and 47 each map to one
 * character of the saved string tunnels01, and a '0' there marks that tunnel as still diggable.
 * Digging also needs a positive saved gem count.
 */
using UnityEngine;

public class Door_Opened : MonoBehaviour {

    public Game_Controller gControl;
    public bool canDigTunnel;
    public GameObject dwarf;


    void Start () {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }
    public void GotoNewRoom()
    {
        if (gControl.roomsCounter == 13 || gControl.roomsCounter == 23 || gControl.roomsCounter == 33 || gControl.roomsCounter == 41 || gControl.roomsCounter == 47)
        {
            // canDigTunnel is reset only for these rooms; in any other room it keeps its previous
            // or Inspector value, which still counts in the check below.
            canDigTunnel = false;
            var tempGetTunnels01 = PlayerPrefs.GetString("tunnels01");
            // Room to index: 13 to 0, 23 to 1, 33 to 2, 41 to 3, 47 to 4; indexing throws if the
            // saved string is shorter than the needed index.
            if (gControl.roomsCounter == 13 && tempGetTunnels01[0] == '0')
            {
                canDigTunnel = true;
            }
            else if (gControl.roomsCounter == 23 && tempGetTunnels01[1] == '0')
            {
                canDigTunnel = true;
            }
            else if (gControl.roomsCounter == 33 && tempGetTunnels01[2] == '0')
            {
                canDigTunnel = true;
            }
            else if (gControl.roomsCounter == 41 && tempGetTunnels01[3] == '0')
            {
                canDigTunnel = true;
            }
            else if (gControl.roomsCounter == 47 && tempGetTunnels01[4] == '0')
            {
                canDigTunnel = true;
            }
        }
        if (canDigTunnel && PlayerPrefs.GetInt("gems") > 0)
        {
            // Existing objects tagged dwarf are destroyed first so only the newly spawned dwarf
            // under Game UI remains after BlockAndWait is called.
            GameObject[] oldDwarfs = GameObject.FindGameObjectsWithTag("dwarf");
            for (int i = 0; i < oldDwarfs.Length; i++)
            {
                Destroy(oldDwarfs[i]);
            }
            gControl.blockingCanvas.GetComponent<Blocking_Canvas_Script>().BlockAndWait();
            Instantiate(dwarf, GameObject.Find("Game UI").transform);
            SoundsFX.Instance.Play("funnyspeech01");
        }
        else
        {
            // Without a diggable tunnel or without gems, the door acts as a plain entrance.
            gControl.EnterDoor();
        }
    }
}
