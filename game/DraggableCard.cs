/*
 * Lets a card be dragged between layout-group containers while a placeholder of the same size
 * holds its slot in the layout. OnBeginDrag creates the placeholder, records the card's parent in
 * parentToReturnTo and lifts the card out to its grandparent. OnDrag moves the card with the
 * pointer, moves the placeholder into placeholderParent (which drop areas change) and orders it by
 * the card's x position. OnEndDrag puts the card under parentToReturnTo at the placeholder's index
 * and destroys the placeholder. The card needs LayoutElement, CanvasGroup and RectTransform
 * components.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableCard : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
	//here we use 3 inbuilt interface for drag and drop
{
	/// <summary>
	/// Drop areas overwrite parentToReturnTo in OnDrop and placeholderParent on pointer enter and
	/// exit, so the card lands where it was dropped or falls back to its original container.
	/// </summary>
	public Transform parentToReturnTo = null;
	public Transform placeholderParent = null;
	GameObject placeholder = null;
	Vector3
		pos;
	int index;

	#region IBeginDragHandler implementation

	public void OnBeginDrag (PointerEventData eventData)
	{
		Debug.Log ("OnBeginDrag");
		placeholder = new GameObject ();
		LayoutElement le = placeholder.AddComponent<LayoutElement> ();
		// Flexible size is zeroed below so the placeholder takes exactly the card's preferred size
		// in the layout.
		le.preferredWidth = this.GetComponent<LayoutElement> ().preferredWidth;//Size to maintain when leave card form deck
		le.preferredHeight = this.GetComponent<LayoutElement> ().preferredHeight;
		le.flexibleWidth = 0;
		le.flexibleHeight = 0;

		placeholder.transform.SetSiblingIndex (this.transform.GetSiblingIndex());
		parentToReturnTo = this.transform.parent;
		placeholderParent = parentToReturnTo;
		// Moving the card to its grandparent takes it out of the layout group, so the layout stops
		// positioning it while it follows the pointer.
		this.transform.SetParent (this.transform.parent.parent);

		// Turned off so raycasts pass through the dragged card and reach the drop areas under the
		// pointer.
		GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}

	#endregion

	#region IDragHandler implementation

	public void OnDrag (PointerEventData eventData)
	{

		pos = new Vector3(eventData.position.x-700f, eventData.position.y-460f,0);//1,else dragable card position wrongly positioned
		GetComponent<RectTransform> ().anchoredPosition3D = pos;
		if (placeholder.transform.parent != placeholderParent) {
			placeholder.transform.SetParent (placeholderParent);
		}
		// The default is the end of the container, used when no child lies to the right of the
		// card.
		int newSiblingIndex = placeholderParent.childCount;

		for (int i=0; i<placeholderParent.childCount; i++) {
			if (this.transform.position.x < placeholderParent.GetChild (i).position.x) {
				newSiblingIndex = i;
				// Example: children A, placeholder, B, C with the card between B and C; C is the
				// first child to its right, at index 3, and since the placeholder at index 1 moves
				// out, the target becomes 2, giving A, B, placeholder, C.
				if (placeholder.transform.GetSiblingIndex () < newSiblingIndex)
					newSiblingIndex--;
				break; 
			}
		}
		placeholder.transform.SetSiblingIndex (newSiblingIndex);
	}

	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag (PointerEventData eventData)
	{
		Debug.Log ("parentToReturnTo" + parentToReturnTo.gameObject.name);
		Debug.Log ("OnEndDrag");
		// The event system runs OnDrop before OnEndDrag, so parentToReturnTo already names the
		// drop target here.
		this.transform.SetParent (parentToReturnTo);

		this.transform.SetSiblingIndex (placeholder.transform.GetSiblingIndex ());

		GetComponent<CanvasGroup> ().blocksRaycasts = true;

		Destroy (placeholder);
	}
	#endregion

	/// <summary>
	/// Logs and returns early when deck index has four or more children, or when any other deck
	/// does; it has no other effect.
	/// </summary>
	public void CheckChildOfDeck(int index)
	{
		if (RummyGame.instance.finishDeckList [index].childCount < 4) {
			for (int i = 0; i < RummyGame.instance.finishDeckList.Count; i++) {
				if (index != i) {
					if (RummyGame.instance.finishDeckList [i].childCount >= 4) {
						Debug.Log ("childcount grater 3");
						return;
					}
				}
			}
		} else {
			Debug.Log ("childcount grater 4");
			return;
		}
	}
}
