/*
 * Switches between the map panel and the cards panel and tracks which one is shown in whereIAm. It
 * starts a dungeon by saving its name under "Dungeon" in PlayerPrefs and then loading the Game
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Map_Controller : MonoBehaviour
{
    public GameObject mapUI;
    public GameObject cardsUI;

    public string whereIAm = "map";

    void Update()
    {
        // Escape goes back one level: from the map it loads the Menu scene, and from any other
        // panel it shows the map again.
        if(Input.GetKeyDown("escape"))
        {
            if (whereIAm == "map")
                SceneManager.LoadScene("Menu");
            else
                ChangeMenu("map");
        }
    }

    public void LoadDungeon(string dungeon)
    {
        PlayerPrefs.SetString("Dungeon", dungeon);
        SceneManager.LoadScene("Game");
    }

    public void ChangeMenu(string whichMenu)
    {
        // A name other than "base" or "map" changes nothing, so both panels and whereIAm keep
        // their current state.
        if(whichMenu == "base")
        {
            mapUI.SetActive(false);
            cardsUI.SetActive(true);
            whereIAm = "base";
        }
        else if (whichMenu == "map")
        {
            mapUI.SetActive(true);
            cardsUI.SetActive(false);
            whereIAm = "map";
        }
    }

}
