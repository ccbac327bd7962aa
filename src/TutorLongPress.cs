/*
 * Turns a press held for holdTime seconds into a long-press event: pointer down disables the
 * button and schedules OnLongPress, while pointer up or exit cancels that schedule. When the long
 * press fires at tutorial step 24, it closes the tutorial window, removes the tutorial hand and
 * item, shows healthInfo and moves the step to 25.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TutorLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField, Tooltip("How long must pointer be down on this object to trigger a long press")]
    private float holdTime = 0.6f;

    public UnityEvent onLongPress = new UnityEvent();

    public GameObject healthInfo;

    private bool held;

    public void OnPointerDown(PointerEventData eventData)
    {
        // held records whether the long press fired, so pointer up re-enables the button only
        // after a short press.
        held = false;
        GetComponent<UnityEngine.UI.Button>().interactable = false;
        Invoke("OnLongPress", holdTime);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CancelInvoke("OnLongPress");
        if (!held)
        {
            GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CancelInvoke("OnLongPress");
    }

    void OnLongPress()
    {

        held = true;
        onLongPress.Invoke();

        print(name + " Long Press");

        print(GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().tutSteps);
        // Only step 24 acts here; at any other step the press just raises onLongPress.
        if (GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().tutSteps == 24)
        {
            GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().OffTutorWindow();
            Destroy(GameObject.FindGameObjectWithTag("tutorhand"));
            Destroy(GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().itemStep24);
            healthInfo.SetActive(true);
            SoundsFX.Instance.Play("hm01");
            GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>().tutSteps = 25;
        }
    }
}
