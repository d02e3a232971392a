/*
 * Lets a card in a hand be dragged with the mouse and dropped into a new slot among its siblings.
 * OnPointerDown records the card's start position and sibling index and raises it above the
 * others. Update makes the card follow Input.mousePosition while the button is held, and keeps it
 * inside the parent's rect every frame. OnPointerUp turns the horizontal distance moved into a new
 * sibling index and lays the cards out again at the x values in RummyGame.instance.positionsTaken.
 * This relies on cardsParent's children lining up with that list by index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragCard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool mouseDown = false;
    private Vector3 startMousePos;
    private Vector3 startPos;
    private Vector3 endPos;
    public RectTransform parentRT, dragObjectRT;

    private bool restrictX = false;
    private bool restrictY = false;
    private float newX, newY;
    private float myWidth;
    private float myHeight;
    private Vector2 widthAndHeight;
    public HorizontalLayoutGroup hlg;


    public int getSiblingNo;
    int calculateNow;

    // Use this for initialization
    void Start()
    {
        // Half the card's size plus a 5-unit margin; Update keeps the card's center at least this
        // far from each parent edge. For a 69-wide card in an 800-wide parent, myWidth is 37 and x
        // stays within ±363.
        myWidth = (dragObjectRT.rect.width + 5f) / 2;
        myHeight = (dragObjectRT.rect.height + 5f) / 2;
        widthAndHeight = new Vector2(myWidth, myHeight);
    }


    public void OnPointerDown(PointerEventData ped)
    {
        mouseDown = true;
        startPos = transform.localPosition;
        startMousePos = Input.mousePosition;

        // The index is saved before the card is raised, so a drop can restore it or count slots
        // from it.
        getSiblingNo = transform.GetSiblingIndex();

        // Moving the card to last sibling draws it above the rest while it is dragged.
        transform.SetAsLastSibling();
        
    }

    public void OnPointerUp(PointerEventData ped)
    {
        mouseDown = false;

        endPos = transform.localPosition;

        // A move of 10 units or less either way counts as no move; the else branch below restores
        // the card's slot and position.
        if (startPos.x-10 > endPos.x)
        {
            Debug.Log("Moved Left");
            Debug.Log("Start Pos: "+startPos.x+" End Pos: "+endPos.x);

            // A card that is already first cannot move left, so it goes back where it was.
            if (getSiblingNo==0)
            {
                transform.SetSiblingIndex(getSiblingNo);
                transform.GetComponent<RectTransform>().anchoredPosition = startPos;
                return;
            }

            float calValue = startPos.x-endPos.x;
            // Every full 50 units of travel is one slot. From slot 5, a drop 120 units to the left
            // gives 2 slots, so the card goes to slot 3. The result is clamped to 0–13.
            int convertValue = (int)(calValue / 50);
            int val = 0;

            if ((getSiblingNo-convertValue)<0)
            {
                val = 0;
            }
            else if ((getSiblingNo-convertValue)>13)
            {
                val = 13;
            }
            else
            {
                val = getSiblingNo - convertValue;
            }

            transform.SetSiblingIndex(val);
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(RummyGame.instance.positionsTaken[val], -174);

            // Cards from the new slot onward are placed at their slot's x, which repositions those
            // pushed right by the insert.
            for (int i = val; i < RummyGame.instance.positionsTaken.Count; i++)
            {

                RummyGame.instance.cardsParent.GetChild(i).transform.GetComponent<RectTransform>().anchoredPosition = 
                    new Vector2(RummyGame.instance.positionsTaken[i], -174);
            }
        }
        else if (endPos.x>startPos.x+10)
        {
            Debug.Log("Moved Right");
            Debug.Log("Start Pos: " + startPos.x+" End Pos: "+endPos.x);

            // A card at index 12 or 13 goes back where it was instead of moving right.
            if (getSiblingNo== 12 || getSiblingNo==13)
            {
                transform.SetSiblingIndex(getSiblingNo);
                transform.GetComponent<RectTransform>().anchoredPosition = startPos;
                return;
            }

            float calValue = endPos.x - startPos.x;
            Debug.Log(calValue);
            int convertValue = (int)(calValue / 50);
            int val = 0;

            if ((getSiblingNo + convertValue) < 0)
            {
                val = 0;
            }
            else if ((getSiblingNo + convertValue) > 13)
            {
                val = 13;
            }
            else
            {
                val = getSiblingNo + convertValue;
            }


            Debug.Log(val);
            transform.SetSiblingIndex(val);
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(RummyGame.instance.positionsTaken[val], -174);

            // Cards before the new slot, which moved left, are resized and placed at their slot's
            // x; the dropped card was positioned just above.
            for (int i = 0; i < val; i++)
            {
                RummyGame.instance.cardsParent.GetChild(i).transform.GetComponent<RectTransform>().sizeDelta = 
                    new Vector2(69, 106);

                RummyGame.instance.cardsParent.GetChild(i).transform.GetComponent<RectTransform>().anchoredPosition =
                     new Vector2(RummyGame.instance.positionsTaken[i],-174);
            }

            
        }
        else
        {
            transform.SetSiblingIndex(getSiblingNo);
            transform.GetComponent<RectTransform>().anchoredPosition = startPos;
        }
    }

    void Update()
    {

        // While the button is held, the card's position is its start position plus the mouse's
        // offset from where the press began.
        if (mouseDown)
        {
            Vector3 currMousePos = Input.mousePosition;

            Vector3 mouseFinalPos = currMousePos - startMousePos;

            Vector3 finalPos = startPos + mouseFinalPos;

            transform.GetComponent<RectTransform>().anchoredPosition = finalPos;
        }
        

        // Runs every frame whether or not the card is held: a center past either side limit is
        // snapped to that limit, separately for x and y.
        if (transform.localPosition.x < (0 - ((parentRT.rect.width / 2) - myWidth)) ||
        transform.localPosition.x > ((parentRT.rect.width / 2) - myWidth))
        {
            restrictX = true;
        }
        else
        {
            restrictX = false;
        }

        if (transform.localPosition.y < (0 - ((parentRT.rect.height / 2) - myHeight)) ||
        transform.localPosition.y > ((parentRT.rect.height / 2) - myHeight))
        {
            restrictY = true;
        }
        else
        {
            restrictY = false;
        }

        if (restrictX)
        {
            if (transform.localPosition.x < 0)
            {
                newX = 0 - ((parentRT.rect.width / 2) - myWidth);
            }
            else
            {
                newX = ((parentRT.rect.width / 2) - myWidth);
            }

            Vector3 vecX = new Vector3(newX, transform.localPosition.y, 0);
            transform.localPosition = vecX;

        }
        if (restrictY)
        {
            if (transform.localPosition.y < 0)
            {
                newY = 0 - ((parentRT.rect.height / 2) - myHeight);
            }
            else
            {
                newY = ((parentRT.rect.height / 2) - myHeight);
            }

            Vector3 vecY = new Vector3(transform.localPosition.x, newY, 0f);
            transform.localPosition = vecY;

        }


    }
}
