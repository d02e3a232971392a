/*
 * Slides a UI element's anchored position from where it starts to targetPosition over
 * animationTime seconds using iTween, then deactivates the element.
 */
using UnityEngine;

public class CardAnimation : MonoBehaviour {

    public RectTransform uGuiElement;
    public Vector2 targetPosition;

    public float animationTime = 0.5f;

    // Use this for initialization
    void Awake () {
        uGuiElement = transform.GetComponent<RectTransform>();

         
	}

    void Start()
    {
        SlideIn();
        // HideCards runs 0.4 s after Start, regardless of animationTime.
        Invoke("HideCards", 0.4f);
    }
	
    void Update()
    {
        
    }

    public void SlideIn()
    {
        // ValueTo interpolates between the two Vector2 values and passes each step to
        // MoveGuiElement on this object.
        iTween.ValueTo(uGuiElement.gameObject, iTween.Hash
             ("from", uGuiElement.anchoredPosition, 
             "to", targetPosition,
             "time", animationTime,
             "onupdatetarget", gameObject,
             "onupdate", "MoveGuiElement"));
    }

    public void MoveGuiElement(Vector2 position)
    {
        uGuiElement.anchoredPosition = position;
    }

    void HideCards()
    {
        uGuiElement.gameObject.SetActive(false);
    }

}
