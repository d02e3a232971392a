/*
 * Backs one row of a friend, invite or request list: FriendsDetailManager fills friendPlayerId,
 * friendName and friendBal, and UI buttons call the handlers. In the login scene the handlers
 * switch panels. Elsewhere they send web requests through WebServiceController and
 * FriendsDetailManager, choosing the game by GLOBALS.gameNoSelected or by the row's text. After an
 * accept or reject, the row hides itself with a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FriendDetails : MonoBehaviour {

	public int friendPlayerId;
	public string friendName;
	public string friendBal;
	public  int senderID;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SendTableInviteRequest()
	{
		// In the login scene the row picks the chip-transfer recipient instead of sending an
		// invite: it labels the transfer panel, stores the id and swaps the friends panel for the
		// transfer panel.
		if (Application.loadedLevelName == "LoginScene") {
			LoginScreenScript.instance.friendNametxt.text = "Send Chips To " + friendName;
			LoginScreenScript.instance.idSelectedToTransfer = friendPlayerId;
			FriendsDetailManager.instance.OpenCloseFriendsPanel (false);
			FriendsDetailManager.instance.OpenCloseTransfarPanel (true);
		}
		else if (GLOBALS.gameNoSelected == 1) {
			string URL = "http://casino.example/casino-game/ws/notification-request.php?sender_id=" + LoginScreenScript.userDetails.id + "&receiver_id=" + friendPlayerId + "&table_no=" + TeenPattiGame.instance.createdRoomName;
			StartCoroutine(WebServiceController.instance.WaitToSendNotification(URL));

		} else if (GLOBALS.gameNoSelected == 2) {
			string URL = "http://casino.example/casino-game/ws/notification-request.php?sender_id=" + LoginScreenScript.userDetails.id + "&receiver_id=" + friendPlayerId + "&table_no=" + RummyGame.instance.createdRoomName;
			StartCoroutine(WebServiceController.instance.WaitToSendNotification(URL));
		}else if (GLOBALS.gameNoSelected == 3) {
			string URL = "http://casino.example/casino-game/ws/notification-request.php?sender_id=" + LoginScreenScript.userDetails.id + "&receiver_id=" + friendPlayerId + "&table_no=" + PokerGame.instance.createdRoomName;
			StartCoroutine(WebServiceController.instance.WaitToSendNotification(URL));
		}

	}
	public void AcceptFriend(){
		
		// Started on the manager rather than on this row, because OffListItem deactivates the row
		// two seconds later and a coroutine stops when its GameObject is deactivated.
		FriendsDetailManager.instance.StartCoroutine (FriendsDetailManager.instance.AcceptFriendRequest (friendPlayerId));
		// Invoke looks the method up by name, so renaming OffListItem means changing this string
		// too.
		Invoke ("OffListItem", 2f);
	}
	public void RejectFriend(){
		FriendsDetailManager.instance.StartCoroutine (FriendsDetailManager.instance.RejectFriendRequest (friendPlayerId));
		Invoke ("OffListItem", 2f);
	}
	public void ClosePopUp(){
		this.transform.gameObject.SetActive (false);
	}

	public void OffListItem(){
		this.gameObject.SetActive (false);
	}
	public void JoinRoomFromRequests(){
		// The first child's Text holds the table name; the words "Patti", "Rummy" and "Poker" in
		// it choose the scene, checked in that order.
		if (this.transform.GetChild (0).GetComponent<Text> ().text.Contains ("Patti")) {
			// Stored in a static field so it outlives the scene load below.
			LoginScreenScript.roomNameToBeJoined = this.transform.GetChild (0).GetComponent<Text> ().text;
			string URL = "http://casino.example/casino-game/ws/notification-delete.php?sender_id=" + senderID + "&receiver_id=" + LoginScreenScript.userDetails.id + "&table_no=" + this.transform.GetChild (0).GetComponent<Text> ().text;
			StartCoroutine(WebServiceController.instance.WaitToDeleteRequest(URL));
			SceneManager.LoadScene ("3PattiGame");
		}else if (this.transform.GetChild (0).GetComponent<Text> ().text.Contains ("Rummy")) {
			LoginScreenScript.roomNameToBeJoined = this.transform.GetChild (0).GetComponent<Text> ().text;
			string URL = "http://casino.example/casino-game/ws/notification-delete.php?sender_id=" + senderID + "&receiver_id=" + LoginScreenScript.userDetails.id + "&table_no=" + this.transform.GetChild (0).GetComponent<Text> ().text;
			StartCoroutine(WebServiceController.instance.WaitToDeleteRequest(URL));
			SceneManager.LoadScene ("RummyGame");
		}else if (this.transform.GetChild (0).GetComponent<Text> ().text.Contains ("Poker")) {
			LoginScreenScript.roomNameToBeJoined = this.transform.GetChild (0).GetComponent<Text> ().text;
			string URL = "http://casino.example/casino-game/ws/notification-delete.php?sender_id=" + senderID + "&receiver_id=" + LoginScreenScript.userDetails.id + "&table_no=" + this.transform.GetChild (0).GetComponent<Text> ().text;
			StartCoroutine(WebServiceController.instance.WaitToDeleteRequest(URL));
			SceneManager.LoadScene ("PokerGame");
		}
	}
}
