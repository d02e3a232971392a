/*
 * Lets a card be dragged within a horizontal hand. On begin it leaves a placeholder of the same
 * size in the card's slot and lifts the card out of the layout. While dragging, it moves the
 * placeholder to where the card would land. On drop, the card takes the placeholder's slot, or,
 * past a right-hand x limit, joins RummyGame's sortedDeckList[5].
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform parentToReturnTo = null;
    public Transform placeholderParent = null;

    GameObject placeholder = null;

    private Vector3 pos;

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("OnBeginDrag");

        // Disables the layout group during the drag so it does not snap the lifted card or the
        // placeholder around while positions change; OnEndDrag turns it back on.
        RummyGame.instance.cardDeckMain.transform.parent.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = false;
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
        LayoutElement le = placeholder.AddComponent<LayoutElement>();
        le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
        le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;

        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        // Reparenting to the grandparent keeps the card out of the hand's children, which OnDrag
        // scans.
        this.transform.SetParent(this.transform.parent.parent);

        // With raycast blocking off, pointer events reach the objects under the dragged card.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        pos = new Vector3(eventData.position.x - 420, eventData.position.y - 460, 0);
        GetComponent<RectTransform>().anchoredPosition3D = pos;
        if (placeholder.transform.parent != placeholderParent)
            placeholder.transform.SetParent(placeholderParent);

        int newSiblingIndex = placeholderParent.childCount;

        for (int i = 0; i < placeholderParent.childCount; i++)
        {
            // Picks the first child to the right of the card. When the placeholder sits before
            // that index, removing it shifts later children left, hence the decrement: with the
            // placeholder at 1 and the first child to the right at 4, the new index is 3.
            if (this.transform.position.x < placeholderParent.GetChild(i).position.x)
            {

                newSiblingIndex = i;

                if (placeholder.transform.GetSiblingIndex() < newSiblingIndex)
                    newSiblingIndex--;

                break;
            }
        }

        placeholder.transform.SetSiblingIndex(newSiblingIndex);

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        RummyGame.instance.cardDeckMain.transform.parent.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = true;

        // A drop with anchored x past 1050 goes to the end of sortedDeckList[5] instead of back
        // into the hand.
        if (GetComponent<RectTransform>().anchoredPosition.x>1050)
        {
            this.transform.parent = RummyGame.instance.sortedDeckList[5].transform;
            transform.SetAsLastSibling();
        }
        else
        {
            Debug.Log("OnEndDrag");
            this.transform.SetParent(parentToReturnTo);
            this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        }
        

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
    }

}
