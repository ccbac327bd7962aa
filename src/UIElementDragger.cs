/*
 * Drags cards from the hand with the mouse and settles the drop by which named zone lies under the
 * pointer on release. Mouse down picks a card, scales it up, turns off its raycast target so the
 * zones beneath it can be hit, and shows the zones allowed for that card. Each dragging frame
 * moves the card to the pointer and, over the discard zone, previews the life loss and rewards.
 * Release then discards, shows info, plays, levels up or returns the card. The drag fields hold
 * state only from mouse down to mouse up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIElementDragger : MonoBehaviour
{

    public Game_Controller gControl;
    public SFX_Manager sfxManager;
    private Card_Script cardScript;
    public GameObject dropZone;
    public GameObject levelUpCard;
    public GameObject infoAboutCard;
    public GameObject dropCard;
    public GameObject infoBox;
    public GameObject itemsInfoBox;
    /// <summary>
    /// Tag that marks a card as draggable; it is also passed to Infobox.ShowInfo.
    /// </summary>
    public const string DRAGGABLE_TAG = "card";
    private bool dragging;
    private Vector2 originalPosition;
    private Vector3 originalSize;
    private GameObject objectToDrag;
    private Image objectToDragImage;

    /// <summary>
    /// Reused raycast buffer; EventSystem.RaycastAll clears it and fills it with hits sorted front
    /// to back, so the first entry is the topmost element.
    /// </summary>
    private List<RaycastResult> hitObjects = new List<RaycastResult>();


    private void Start()
    {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        sfxManager = GameObject.Find("SFX Manager").GetComponent<SFX_Manager>();
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {

            // Null unless the topmost UI element under the pointer is a card or one of the named
            // zones.
            objectToDrag = GetDraggableObjectUnderMouse();
            if (objectToDrag != null)
            {
                dragging = true;
                gControl.RefreshCards();
                // Drawing the card as last sibling keeps it above the rest of the hand while
                // dragged.
                objectToDrag.transform.SetAsLastSibling();
                cardScript = objectToDrag.GetComponent<Card_Script>();
                originalPosition = objectToDrag.transform.position;
                // Position and scale are saved so that most release branches can put the card
                // back.
                originalSize = objectToDrag.transform.localScale;
                objectToDrag.transform.localScale = objectToDrag.transform.localScale * 1.1f;
                objectToDragImage = objectToDrag.GetComponent<Image>();
                // Without this the dragged card would always be the topmost hit and the zone
                // beneath it could never be detected.
                objectToDragImage.raycastTarget = false;
                dropZone.SetActive(true);

                // The level-up zone appears only for a card that can level, labelled with its
                // price as a cost, e.g. a price of 50 shows "-50".
                if (objectToDrag.GetComponent<Card_Script>().CouldBeLeveled())
                {
                    levelUpCard.SetActive(true);
                    levelUpCard.GetComponentInChildren<Text>().text = "-" + objectToDrag.GetComponent<Card_Script>().NextLevelPrice();
                } else
                {
                    levelUpCard.SetActive(false);
                }

                if (objectToDrag.GetComponent<Card_Script>().cardID != 666)
                {
                    infoAboutCard.SetActive(true);
                }
                else
                {
                    infoAboutCard.SetActive(false);
                }

                // The discard zone is offered only while gControl.canDropCard is set and the card
                // ID is not 16, 17, 18 or 19.
                if (gControl.canDropCard && objectToDrag.GetComponent<Card_Script>().cardID != 16 && 
                    objectToDrag.GetComponent<Card_Script>().cardID != 17 &&
                    objectToDrag.GetComponent<Card_Script>().cardID != 18 &&
                    objectToDrag.GetComponent<Card_Script>().cardID != 19)
                {
                    dropCard.SetActive(true);
                } else
                {
                    dropCard.SetActive(false);
                }
            }
        }

        if (dragging)
        {
            // This runs every dragging frame: over the discard zone the HUD shows cost and rewards
            // without applying them, and anywhere else it is rebuilt from the real values, which
            // undoes the preview once the pointer leaves.
            if (NameOfObjectUnderMouse() == "Drop Card")
            {
                // The bar shows one life less: with 5 of 10 life it fills to (5 - 1) / 10 = 0.4
                // and the text reads "5-1/10".
                gControl.playerLife.GetComponent<Image>().fillAmount = ((float)gControl.playerLifeAmount - 1) / gControl.playerLifeAmountMax;
                gControl.playerLife.GetComponentInChildren<Text>().text = gControl.playerLifeAmount + "-"+ "1/" + gControl.playerLifeAmountMax;
                // Each reward is shown as current plus price only when the price is positive, e.g.
                // 120 coins and a price of 30 show "120+30".
                if (cardScript.priceGems > 0)
                {
                    gControl.gemsText.text = string.Empty + PlayerPrefs.GetInt("gems") + "+" + cardScript.priceGems;
                }
                if (cardScript.priceCoins > 0)
                {
                    gControl.coinsText.text = string.Empty + PlayerPrefs.GetInt("coins") + "+" + cardScript.priceCoins;
                }
                if (cardScript.priceRed > 0)
                {
                    gControl.redTPtext.text = string.Empty + gControl.tPowerRed + "+" + cardScript.priceRed;
                }
                if (cardScript.priceGreen > 0)
                {
                    gControl.greenTPtext.text = string.Empty + gControl.tPowerGreen + "+" + cardScript.priceGreen;
                }
                if (cardScript.priceBlue > 0)
                {
                    gControl.blueTPtext.text = string.Empty + gControl.tPowerBlue + "+" + cardScript.priceBlue;
                }
                if (cardScript.priceYellow > 0)
                {
                    gControl.yellowTPtext.text = string.Empty + gControl.tPowerYellow + "+" + cardScript.priceYellow;
                }

            } else
            {
                gControl.playerLife.GetComponent<Image>().fillAmount = (float)gControl.playerLifeAmount / gControl.playerLifeAmountMax;
                gControl.playerLife.GetComponentInChildren<Text>().text = gControl.playerLifeAmount + "/" + gControl.playerLifeAmountMax;
                gControl.gemsText.text = string.Empty + PlayerPrefs.GetInt("gems");
                gControl.coinsText.text = string.Empty + PlayerPrefs.GetInt("coins");
                gControl.redTPtext.text = string.Empty + gControl.tPowerRed;
                gControl.greenTPtext.text = string.Empty + gControl.tPowerGreen;
                gControl.blueTPtext.text = string.Empty + gControl.tPowerBlue;
                gControl.yellowTPtext.text = string.Empty + gControl.tPowerYellow;
            }
            Vector3 position = Input.mousePosition;
            // ScreenToWorldPoint reads z as distance from the camera, so the card sits 100 units
            // in front of it.
            position.z = 100.0f;
            objectToDrag.transform.position = Camera.main.ScreenToWorldPoint(position);
        }

        if (Input.GetMouseButtonUp(0))
        {

            GameObject go = objectToDrag;

            if (objectToDrag != null)
            {

                // The card's raycast target is still off, so this finds the zone under the pointer
                // rather than the card.
                GameObject draggableObjectUnderMouse = GetDraggableObjectUnderMouse();
                dropZone.SetActive(false);

                // Discarding clears canDropCard, so a further discard is refused until other code
                // sets it again.
                if (draggableObjectUnderMouse != null && (draggableObjectUnderMouse).name == "Drop Card" && gControl.canDropCard)
                {
                    print("DROP THIS CARD!");
                    gControl.canDropCard = false;
                    go.transform.localScale = originalSize;
                    // The discarded card stays unpickable; this branch never restores its raycast
                    // target.
                    go.GetComponent<Image>().raycastTarget = false;
                    StartCoroutine(go.GetComponent<Card_Script>().CardToDiscard(0, "drop"));
                    // The next deck card is drawn into this card's slot before cardPosition is
                    // cleared to 0 below.
                    go.GetComponent<Card_Script>().cardManager.NextDeckCard(go.GetComponent<Card_Script>().cardPosition);
                    // Discarding costs one life, matching the preview shown while dragging.
                    go.GetComponent<Card_Script>().gControl.GetComponent<Game_Controller>().ChangePlayerLife(-1, "POISON");
                    go.GetComponent<Card_Script>().cardWasPlayed = true;
                    go.GetComponent<Card_Script>().cardPosition = 0;
                    go.GetComponent<Card_Script>().cardManager.StartAnim("trashcanbite");
                    // Each positive price is granted: the four colours through ChangeTPower, coins
                    // and gems through CoinsCalc and GemsCalc, each with an effect spawned at the
                    // "Drop Card Position" object.
                    if (go.GetComponent<Card_Script>().priceRed > 0)
                    {
                        gControl.ChangeTPower("TP Red", go.GetComponent<Card_Script>().priceRed);
                        StartCoroutine(sfxManager.TPupEffects("R", go.GetComponent<Card_Script>().priceRed, GameObject.Find("Drop Card Position").transform.position));

                    }

                    if (go.GetComponent<Card_Script>().priceGreen > 0)
                    {
                        gControl.ChangeTPower("TP Green", go.GetComponent<Card_Script>().priceGreen);
                        StartCoroutine(sfxManager.TPupEffects("G", go.GetComponent<Card_Script>().priceGreen, GameObject.Find("Drop Card Position").transform.position));
                    }

                    if (go.GetComponent<Card_Script>().priceBlue > 0)
                    {
                        gControl.ChangeTPower("TP Blue", go.GetComponent<Card_Script>().priceBlue);
                        StartCoroutine(sfxManager.TPupEffects("B", go.GetComponent<Card_Script>().priceBlue, GameObject.Find("Drop Card Position").transform.position));
                    }

                    if (go.GetComponent<Card_Script>().priceYellow > 0)
                    {
                        gControl.ChangeTPower("TP Yellow", go.GetComponent<Card_Script>().priceYellow);
                        StartCoroutine(sfxManager.TPupEffects("Y", go.GetComponent<Card_Script>().priceYellow, GameObject.Find("Drop Card Position").transform.position));
                    }

                    if (go.GetComponent<Card_Script>().priceCoins > 0)
                    {
                        gControl.CoinsCalc(go.GetComponent<Card_Script>().priceCoins);
                        StartCoroutine(sfxManager.CGupEffects("C", go.GetComponent<Card_Script>().priceCoins, GameObject.Find("Drop Card Position").transform.position));
                    }

                    if (go.GetComponent<Card_Script>().priceGems > 0)
                    {
                        gControl.GemsCalc(go.GetComponent<Card_Script>().priceGems);
                        StartCoroutine(sfxManager.CGupEffects("E", go.GetComponent<Card_Script>().priceGems, GameObject.Find("Drop Card Position").transform.position));
                    }

                    gControl.RefreshCards();
                }
                else if (draggableObjectUnderMouse != null && draggableObjectUnderMouse.name == "Info Card")
                {
                    SoundsFX.Instance.Play("hm01");
                    infoBox.SetActive(true);
                    infoBox.GetComponent<Infobox>().ShowInfo(DRAGGABLE_TAG, go.GetComponent<Card_Script>().cardID);
                    objectToDrag.transform.localScale = originalSize;
                    objectToDrag.transform.position = originalPosition;
                    objectToDragImage.raycastTarget = true;
                }
                else if ((draggableObjectUnderMouse != null) && (draggableObjectUnderMouse.name == "Play Card" || draggableObjectUnderMouse.name == "Play Card Ico"))
                {
                    // The card's Button interactable flag chooses between PlayThisCard and
                    // IncorrectPlay; only scale and raycast target are restored here, not
                    // position.
                    if (go.GetComponent<Button>().interactable)
                    {
                        go.GetComponent<Card_Script>().PlayThisCard();
                    }
                    else
                    {
                        go.GetComponent<Card_Script>().IncorrectPlay();
                    }
                    objectToDragImage.raycastTarget = true;
                    objectToDrag.transform.localScale = originalSize;
                    // stop dragging
                }
                else if (draggableObjectUnderMouse != null && draggableObjectUnderMouse.name == "LevelUp Card") // Level Up Card !!!!!
                {
                    // Whether the card can level is checked again at release; the card returns to
                    // its start either way.
                    if (objectToDrag.GetComponent<Card_Script>().CouldBeLeveled())
                    {
                        objectToDrag.GetComponent<Card_Script>().LevelUpCard();
                    }

                    objectToDrag.transform.position = originalPosition;
                    objectToDrag.transform.localScale = originalSize;
                    objectToDragImage.raycastTarget = true;
                }
                else
                {
                    // Releasing anywhere else returns the card unchanged.
                    objectToDrag.transform.position = originalPosition;
                    objectToDrag.transform.localScale = originalSize;
                    objectToDragImage.raycastTarget = true;
                }

                objectToDrag = null;

            }

            // dragging is reset on every mouse up, even when nothing was held.
            dragging = false;
        }
    }





    /// <summary>
    /// Returns the topmost UI element under the pointer, or null when the raycast hits nothing.
    /// </summary>
    private GameObject GetObjectUnderMouse()
    {
        var pointer = new PointerEventData(EventSystem.current);

        pointer.position = Input.mousePosition;

        EventSystem.current.RaycastAll(pointer, hitObjects);

        if (hitObjects.Count <= 0) return null;

        return hitObjects.First().gameObject;
    }

    /// <summary>
    /// Same raycast as GetObjectUnderMouse but returns the name; called every dragging frame to
    /// drive the preview.
    /// </summary>
    private string NameOfObjectUnderMouse()
    {
        var pointer = new PointerEventData(EventSystem.current);

        pointer.position = Input.mousePosition;

        EventSystem.current.RaycastAll(pointer, hitObjects);

        if (hitObjects.Count <= 0) return null;

        return hitObjects.First().gameObject.name;
    }

    /// <summary>
    /// Accepts only cards carrying DRAGGABLE_TAG or the five named zones; any accepted hit also
    /// hides itemsInfoBox.
    /// </summary>
    private GameObject GetDraggableObjectUnderMouse()
    {
        var clickedObject = GetObjectUnderMouse();
        if (clickedObject != null && (clickedObject.tag == DRAGGABLE_TAG || clickedObject.name == "Drop Card" || clickedObject.name == "Play Card" || clickedObject.name == "Info Card" || clickedObject.name == "Play Card Ico" || clickedObject.name == "LevelUp Card"))
        {
            itemsInfoBox.SetActive(false);
            return clickedObject;
        }
        return null;
    }
}
