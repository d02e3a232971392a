/*
 * Holds one player's id, name and balance for a popup and sends that player a friend request from
 * a button, closing the popup afterward.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerId : MonoBehaviour {

	public int friendPlayerId;
	public string friendName;
	public string friendBal;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#region Friend Request Notification
	public void SendFriendRequest()
	{
		// Stored in static fields of LoginScreenScript before the request is sent.
		LoginScreenScript.requestedPlayerid = friendPlayerId;
		LoginScreenScript.requestedPlayerName = friendName;
		string URL = "http://casino.example/casino-game/ws/friend-request-send.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + friendPlayerId;
		// Run on WebServiceController so the request keeps going after ClosePopUp deactivates this
		// object three seconds later.
		WebServiceController.instance.StartCoroutine(WebServiceController.instance.WaitToUserSendRequest(URL));
		Invoke ("ClosePopUp", 3f);
	}
	public void ClosePopUp(){
		this.transform.gameObject.SetActive (false);
	}
	#endregion
}
