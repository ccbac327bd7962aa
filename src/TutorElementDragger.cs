/*
 * Drives card dragging during the tutorial. Each frame, Update reads the mouse. On press it asks
 * GetDraggableObjectUnderMouse for the object under the pointer, and that filter answers only
 * for the card and zone allowed at the current Tutorial_Manager.tutSteps value. While the button
 * is held the card follows the cursor. On release the same filter finds the zone under the
 * pointer, and either the matching TutStep method is called or the card is put back. State from
 * press to release lives in objectToDrag, originalPosition, originalSize and objectToDragImage,
 * and Tutorhand reads the zone fields to aim its hint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class TutorElementDragger : MonoBehaviour
{
    /// <summary>
    /// Public, but Start replaces it with the object named Tutorial Manager, so an Inspector value
    /// is not kept; the same holds for sfxManager.
    /// </summary>
    public Tutorial_Manager tutorManager;
    public SFX_Manager sfxManager;
    Card_Script cardScript;

    public const string DRAGGABLE_TAG = "card";

    /// <summary>
    /// Shared buffer for every UI raycast; EventSystem.RaycastAll clears and refills it, so only
    /// the latest call's hits are valid.
    /// </summary>
    private List<RaycastResult> hitObjects = new List<RaycastResult>();

    /// <summary>
    /// True from a press on an allowed object until the next release; while it is true, Update
    /// moves objectToDrag to the cursor.
    /// </summary>
    private bool dragging = false;

    /// <summary>
    /// Only x and y are kept, so putting the card back writes z = 0 to its position.
    /// </summary>
    private Vector2 originalPosition;
    private Vector3 originalSize;

    /// <summary>
    /// Null when no drag is in progress; cleared on release.
    /// </summary>
    private GameObject objectToDrag;
    private Image objectToDragImage;

    /// <summary>
    /// Shown while a card is held and hidden again on every release except a drop on Drop Card.
    /// </summary>
    public GameObject dropZone;
    /// <summary>
    /// levelUpCard, infoAboutCard, dropCard and playCard are read by Tutorhand.ShiftCard as slide
    /// destinations; infoAboutCard is also shown or hidden on each pick-up.
    /// </summary>
    public GameObject levelUpCard;
    public GameObject infoAboutCard;

    public GameObject dropCard;
    public GameObject playCard;

    public GameObject infoBox;
    /// <summary>
    /// Hidden every time GetDraggableObjectUnderMouse accepts an object, on press and on
    /// release.
    /// </summary>
    public GameObject itemsInfoBox;

    /// <summary>
    /// Both managers are found by name, so objects named Tutorial Manager and SFX Manager must
    /// exist when this starts.
    /// </summary>
    void Start()
    {
        tutorManager = GameObject.Find("Tutorial Manager").GetComponent<Tutorial_Manager>();
        sfxManager = GameObject.Find("SFX Manager").GetComponent<SFX_Manager>();
    }

    void Update ()
    {
        // Press: the step filter decides whether anything may be picked up now.
        if (Input.GetMouseButtonDown(0))
        {
            objectToDrag = GetDraggableObjectUnderMouse();
            if (objectToDrag != null && objectToDrag.GetComponent<Card_Script>() == null)
                objectToDrag = null;
            if (objectToDrag != null)
            {                
                dragging = true;
                // Moves the object last among its siblings so Unity UI draws it above them.
                objectToDrag.transform.SetAsLastSibling();

                cardScript = objectToDrag.GetComponent<Card_Script>();

                originalPosition = objectToDrag.transform.position;

                // The original scale is saved before enlarging so every return path can restore
                // it; a card of scale 1 is held at 1.1.
                originalSize = objectToDrag.transform.localScale;
                objectToDrag.transform.localScale *= 1.1f; //SIZE OF DRAGGED CARD

                objectToDragImage = objectToDrag.GetComponent<Image>();
                // Turns off raycasts on the held card so that on release the raycast reaches the
                // zone beneath it instead of the card itself. Every path that puts the card back
                // turns this on again.
                objectToDragImage.raycastTarget = false;

                dropZone.SetActive(true);

                // The picked object must carry a Card_Script at this point.
                if (objectToDrag.GetComponent<Card_Script>().cardID != 666) //EXCEPT BASE CARD
                {
                    infoAboutCard.SetActive(true);
                }
                else
                {
                    infoAboutCard.SetActive(false);
                }
            }
        }

        // Runs in the same frame as the press, so the card jumps to the cursor at once.
        if (dragging)
        {
            if (NameOfObjectUnderMouse()== "Drop Card")
            {
            }

            Vector3 pos = Input.mousePosition;
            // Gives the screen point a depth of 100 units in front of Camera.main before it is
            // converted to world space.
            pos.z = 100f;
            objectToDrag.transform.position = Camera.main.ScreenToWorldPoint(pos);
        }

        if (Input.GetMouseButtonUp(0))
        {
            GameObject draggedObject = objectToDrag;

            if (objectToDrag != null)
            {
                // The release reuses the step filter, so a zone counts only if it is the one
                // allowed at this step. At step 3, for example, releasing over Drop Card returns
                // null and the card falls through to the put-back branch.
                var dropObject = GetDraggableObjectUnderMouse();

                print("Nesena karta " + draggedObject.name);
                if (dropObject != null)
                    print("Pokladana na " + dropObject.name);

                // Hands the card and its original scale to TutStep05; dropZone, position, scale
                // and raycastTarget are left unchanged here.
                if (dropObject != null && dropObject.name == "Drop Card")
                {
                    print("DROP THIS CARD!" + objectToDrag.name);
                    tutorManager.TutStep05(objectToDrag, originalSize);
                }
                else if (dropObject != null && dropObject.name == "Info Card")
                {
                    print("INFO ABOUT THIS CARD!");
                    dropZone.SetActive(false);
                    // Step 14 advances with TutStep15 and step 17 with TutStep17; at any other
                    // step the card is only put back.
                    if (tutorManager.tutSteps == 14)
                        tutorManager.TutStep15();
                    else if (tutorManager.tutSteps == 17)
                        tutorManager.TutStep17();

                    objectToDrag.transform.localScale = originalSize;
                    objectToDrag.transform.position = originalPosition;
                    objectToDragImage.raycastTarget = true;
                }
                else
                {
                    // Play-zone drops are routed by the current step. Each TutStep method receives
                    // the card and its original scale, and the card is not put back here.
                    if (dropObject != null && (dropObject.name == "Play Card" || (dropObject.name == "Play Card Ico")))
                    {
                        dropZone.SetActive(false);

                        print("PLAY UP THIS CARD" + objectToDrag.name);
                        if (tutorManager.tutSteps == 3)
                            tutorManager.TutStep03(objectToDrag, originalSize);
                        else if (tutorManager.tutSteps == 8)
                            tutorManager.TutStep08(objectToDrag, originalSize);
                        else if (tutorManager.tutSteps == 13)
                            tutorManager.TutStep13(objectToDrag, originalSize);
                        else if (tutorManager.tutSteps == 18)
                            tutorManager.TutStep18(objectToDrag, originalSize);
                        else if (tutorManager.tutSteps == 20)
                            tutorManager.TutStep20(objectToDrag, originalSize);
                        else if (tutorManager.tutSteps == 29)
                            tutorManager.TutStep29(objectToDrag, originalSize);
                    }
                    else if (dropObject != null && dropObject.name == "LevelUp Card")
                    {
                        print("LEVEL UP THIS CARD");
                        dropZone.SetActive(false);

                        // Only step 16 has a level-up action; the card always returns to where it
                        // was.
                        if (tutorManager.tutSteps == 16)
                            tutorManager.TutStep16();

                        objectToDrag.transform.position = originalPosition;
                        objectToDrag.transform.localScale = originalSize;
                        objectToDragImage.raycastTarget = true;
                    }
                    else
                    {
                        // Any other target, or none, cancels the drag and restores position, scale
                        // and raycasts.
                        dropZone.SetActive(false);

                        objectToDrag.transform.position = originalPosition;
                        objectToDrag.transform.localScale = originalSize;
                        objectToDragImage.raycastTarget = true;
                    }
                }
                    // Cleared so that a later release with nothing held only resets the flag.
                    objectToDrag = null;
            }
            dragging = false;
        }
    }

   
    /// <summary>
    /// Returns the front-most UI object under the pointer, or null; First is the top hit after the
    /// event system sorts its results.
    /// </summary>
    private GameObject GetObjectUnderMouse()
    {
        var pointer = new PointerEventData(EventSystem.current);
        pointer.position = Input.mousePosition;

        EventSystem.current.RaycastAll (pointer, hitObjects);
        
        if (hitObjects.Count <= 0) 
            return null;

        return hitObjects.First().gameObject;
    }

    /// <summary>
    /// Same raycast as GetObjectUnderMouse, returning only the name.
    /// </summary>
    private string NameOfObjectUnderMouse()
    {
        var pointer = new PointerEventData(EventSystem.current);
        pointer.position = Input.mousePosition;

        EventSystem.current.RaycastAll(pointer, hitObjects);

        if (hitObjects.Count <= 0)
            return null;

        return hitObjects.First().gameObject.name;
    }

    /// <summary>
    /// Returns the object under the mouse if it is one of the objects
    /// allowed in the current tutorial step.
    /// </summary>
    private GameObject GetDraggableObjectUnderMouse()
    {
        var clickedObject = GetObjectUnderMouse();

        // Each step pairs one card name with one zone name, and that pair serves both for picking
        // up on press and for the drop target on release. Steps missing from this chain, such as
        // 5, accept nothing, so no drag can start.
        if (tutorManager.tutSteps == 3)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card DETECTION" || clickedObject.name == "Play Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 4)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card BASE" || clickedObject.name == "Drop Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 8)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card REGENERATION" || clickedObject.name == "Play Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 13)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card ATTACK" || clickedObject.name == "Play Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 14)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card FIREBALL" || clickedObject.name == "Info Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 16)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card FIREBALL" || clickedObject.name == "LevelUp Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 17)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card FIREBALL" || clickedObject.name == "Info Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 18)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card REDUP" || clickedObject.name == "Play Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 20)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card FIREBALL" || clickedObject.name == "Play Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }
        else if (tutorManager.tutSteps == 29)
        {
            if (clickedObject != null)
            {
                if (clickedObject.name == "Card MAGIC SHIELD" || clickedObject.name == "Play Card")
                {
                    print("Objekt pod mysi: " + clickedObject.name);
                    itemsInfoBox.SetActive(false);
                    return clickedObject;
                }
            }
        }

        // Reached when the step has no entry, nothing is under the pointer, or the object is not
        // in that step's pair.
        return null;
    }
}
