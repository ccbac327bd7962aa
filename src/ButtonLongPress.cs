/*
 * Detects a long press on a UI Button. Pointer down switches the button's interactable off and
 * schedules OnLongPress after holdTime seconds; release or exit cancels that schedule. If it
 * fires, it raises onLongPress and opens the card collection manager's info box for this object's
 * cardID, hiding the back button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// This Long Press Detect component should be placed on UI Button object

public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	private CardCollectionManager cardManager;
	/// <summary>
	/// Set only when OnLongPress fires. While it is true, release leaves the button
	/// non-interactable.
	/// </summary>
	private bool held = false;

	[SerializeField]
	[Tooltip("How long must pointer be down on this object to trigger a long press")]
	private float holdTime = 0.6f;

	private void Start()
	{
		cardManager = GameObject.Find ("Card Collection Manager").GetComponent<CardCollectionManager> ();
	}

	public UnityEvent onLongPress = new UnityEvent();

	public void OnPointerDown(PointerEventData eventData)
	{
		held = false;
		GetComponent<Button> ().interactable = false;
		// Invoke looks the method up by its string name, so renaming OnLongPress breaks the timer.
		Invoke ("OnLongPress", holdTime);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		CancelInvoke("OnLongPress");

		if (!held) {
			GetComponent<Button> ().interactable = true;
		}
	}

	/// <summary>
	/// Cancels the pending press but leaves interactable as it is, so re-enabling waits for
	/// OnPointerUp.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		CancelInvoke("OnLongPress");
	}

	private void OnLongPress()
	{
		print ("LongPressName " + gameObject.name);

		held = true;
		onLongPress.Invoke();

		print (gameObject.name + " Long Press");
		cardManager.infoBox.SetActive (true);
		// Needs a Card_Script on this same object to supply the cardID.
		cardManager.infoBox.GetComponent<Infobox> ().ShowInfo ("card", GetComponent<Card_Script> ().cardID);
		cardManager.backButton.SetActive(false);
	}
}
