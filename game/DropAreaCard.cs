/*
 * Drop target for DraggableCard that also limits how the decks in
 * RummyGame.instance.finishDeckList fill up. A rejected drop leaves parentToReturnTo unchanged, so
 * the card goes back to where it came from.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropAreaCard : MonoBehaviour,IDropHandler,IPointerEnterHandler,IPointerExitHandler
{
	bool someoneHasFourCards;
	int index;
	#region Use this for initialization
	void Start ()
	{

	}
	#endregion

	#region IPointerEnterHandler implementation

	public void OnPointerEnter (PointerEventData eventData)
	{
		
		if (eventData.pointerDrag == null) {
			return;
		}
		DraggableCard d = eventData.pointerDrag.GetComponent<DraggableCard> ();
		if (d != null) {
			d.placeholderParent = this.transform;
		}
	}

	#endregion

	#region IPointerExitHandler implementation

	public void OnPointerExit (PointerEventData eventData)
	{
		if (eventData.pointerDrag == null) {
			return;
		}
		DraggableCard d = eventData.pointerDrag.GetComponent<DraggableCard> ();
		if (d != null && d.placeholderParent == this.transform) {
			d.placeholderParent = d.parentToReturnTo;
		}
	}

	#endregion
	#region IDropHandler implementation
	public void OnDrop (PointerEventData eventData)
	{
		
		Debug.Log (eventData.pointerDrag.name + " was dropped on " + gameObject.name);

		// Finds this deck by name; the last match wins, and with no match index keeps its previous
		// value, which starts at 0.
		for (int i = 0; i < RummyGame.instance.finishDeckList.Count; i++) {
			if (gameObject.name.CompareTo (RummyGame.instance.finishDeckList[i].name) == 0) {
				index = i;
			}
		}
		// Counts may include the drag placeholder, which OnDrag parents under this deck while it
		// is hovered.
		if (RummyGame.instance.finishDeckList [index].childCount == 5) {
			Debug.Log ("Return from here");
			return;
		} else if (RummyGame.instance.finishDeckList [index].childCount == 4) {
			// A deck at four children accepts only if no other deck also has exactly four.
			// Example: with counts 4, 4, 2, dropping on the first finds the second at 4 and
			// rejects; dropping on the third falls through and accepts.
			for (int i = 0; i < RummyGame.instance.finishDeckList.Count; i++) {
				if (index != i) {
					if (RummyGame.instance.finishDeckList [i].childCount == 4) {
						Debug.Log ("Return from here");
						return; 
					} else {
						Debug.Log ("childcount grater 3");
					}
				}
			}
		} else if (RummyGame.instance.finishDeckList [index].childCount < 4) {
			
		}
		DraggableCard d = eventData.pointerDrag.GetComponent<DraggableCard> ();
		if (d != null) {
			d.parentToReturnTo = this.transform;
		}
	}
	#endregion
}
