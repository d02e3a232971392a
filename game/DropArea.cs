/*
 * Marks a container as a drop target for Draggable objects: while one is dragged over it, its
 * placeholder is routed here, and dropping makes this container its new parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropArea : MonoBehaviour,IDropHandler,IPointerEnterHandler,IPointerExitHandler
{

	#region Use this for initialization
	void Start ()
	{
		
	}
	#endregion

	#region IPointerEnterHandler implementation

	public void OnPointerEnter (PointerEventData eventData)
	{
		
		// pointerDrag is null when the pointer moves without a drag, so plain hovering changes
		// nothing.
		if (eventData.pointerDrag == null) {
			return;
		}
		Draggable d = eventData.pointerDrag.GetComponent<Draggable> ();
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
		Draggable d = eventData.pointerDrag.GetComponent<Draggable> ();
		// Resets only if this area is still the target, so entering a neighbouring area before
		// leaving this one is not undone.
		if (d != null && d.placeholderParent == this.transform) {
			d.placeholderParent = d.parentToReturnTo;
		}
	}

	#endregion
	#region IDropHandler implementation
	public void OnDrop (PointerEventData eventData)
	{

		Debug.Log (eventData.pointerDrag.name + " was dropped on " + gameObject.name);
		Draggable d = eventData.pointerDrag.GetComponent<Draggable> ();
		if (d != null) {
			d.parentToReturnTo = this.transform;
		}
	}
	#endregion
}
