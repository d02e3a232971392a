/*
 * Keeps the friend and pending-request lists for the signed-in player and rebuilds their
 * scroll-list rows. Fetches go through WebServiceController using
 * LoginScreenScript.userDetails.id, and accepting or rejecting a request sends Photon RPCs so
 * every client refetches its own lists. A rebuild takes two steps: AssignData methods clear the
 * parallel lists and destroy the old rows, then a delayed Invoke creates one row per list entry
 * and fills it. The lists must be refilled between those two steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FriendsDetailManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake to the most recently awakened instance; other scripts reach the manager only
	/// through it.
	/// </summary>
	public static FriendsDetailManager instance;
	/// <summary>
	/// friendId, friendUesrName, friendFinalBalance and friendProfilePic are parallel: index i
	/// across them describes one friend, so they must stay the same length.
	/// </summary>
	public List<int> friendId;
	public List<string> friendUesrName;
	public List<string> friendFinalBalance;
	public List<string> friendProfilePic;
	public GameObject friendsListDetailsItem;
	public GameObject contentObject;
	public GameObject friendsListPanel;
	public GameObject friendsListInviteItem;
	public GameObject contentObjectInvite;

	//request list
	public List<int> requestFriendId;
	public List<string> requestFriendUesrName;
	public List<string> requestFriendProfilePic;
	public GameObject requestListDetailsItem;
	public GameObject requestContentObject;

	private int countResults;
	private int countRequestsResults;
	public GameObject friendPanel;
	public GameObject requestPanel;
	public GameObject chipsTransfarPanel;
	// Use this for initialization
	void Awake ()
	{
		instance = this;
		friendId = new List<int> ();
		friendUesrName = new List<string> ();
		friendFinalBalance = new List<string> ();
		friendProfilePic = new List<string> ();
		requestFriendId = new List<int> ();
		requestFriendUesrName = new List<string> ();
		requestFriendProfilePic = new List<string> ();
	}

	#region Friend Request Accept Reject
	public IEnumerator AcceptFriendRequest (int requestedFriendid)
	{
		// action=1 accepts the request; RejectFriendRequest sends 0.
		string URL = "http://casino.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + requestedFriendid + "&action=" + 1;
		// Waiting for the web call keeps the refresh RPCs from running before the server has
		// stored the change.
		yield return StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(URL));
		// PhotonTargets.All also runs on this client; each receiver builds its URL from its own
		// user id, so both players refresh their own lists.
		gameObject.GetComponent<PhotonView> ().RPC ("GetFriendsListDetails", PhotonTargets.All);
		gameObject.GetComponent<PhotonView> ().RPC ("GetRequestListDetails", PhotonTargets.All);
	}

	public IEnumerator RejectFriendRequest (int requestedFriendid)
	{
		string URL = "http://casino.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + requestedFriendid + "&action=" + 0;
		yield return StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(URL));
		// Only the request list changes on a rejection, so the friend list is not refetched.
		gameObject.GetComponent<PhotonView> ().RPC ("GetRequestListDetails", PhotonTargets.All);
	}
	#endregion

	#region Get FreindsList

	[PunRPC]
	public void GetFriendsListDetails ()
	{
		string URL = "http://casino.example/casino-game/ws/friend-list.php?player_id=" + LoginScreenScript.userDetails.id;
		StartCoroutine(WebServiceController.instance.WaitToGetFriendsDetails(URL));
	}

	[PunRPC]
	public void GetRequestListDetails ()
	{
		string URL = "http://casino.example/casino-game/ws/friend-request-pending.php?player_id=" + LoginScreenScript.userDetails.id;
		StartCoroutine(WebServiceController.instance.WaitToGetFriendRequestDetails(URL));
	}
	#endregion

	#region Assign Faeirnd List
	public void AssignDataToFriendList (int Count)
	{
		Debug.Log ("************************ Accepted");
		friendId.Clear ();
		friendUesrName.Clear ();
		friendFinalBalance.Clear ();
		friendProfilePic.Clear ();
		// Layout groups on the rows are turned off before the rows are destroyed.
		for (int i = 0; i < contentObject.transform.childCount; i++) {
			contentObject.transform.GetChild (i).GetComponent<HorizontalLayoutGroup> ().enabled = false;
		}
		// Destroy is deferred to the end of the frame, so childCount stays fixed and this index
		// loop reaches every row.
		for (int i = 0; i < contentObject.transform.childCount; i++) {
			DestroyObject (contentObject.transform.GetChild (i).transform.gameObject);
		}
		for (int i = 0; i < contentObjectInvite.transform.childCount; i++) {
			DestroyObject (contentObjectInvite.transform.GetChild (i).transform.gameObject);
		}
		countResults = Count;
		// The one-second delay lets the old rows be destroyed first, because FriendsDataAssignment
		// addresses the new rows by child index; the friend lists must be refilled before it runs.
		Invoke ("FriendsDataAssignment", 1f);

	}

	public void FriendsDataAssignment ()
	{
		for (int i = 0; i < friendId.Count; i++) {
			GameObject go = Instantiate (friendsListDetailsItem, contentObject.transform.position, Quaternion.identity) as GameObject;
			go.transform.parent = contentObject.transform;
			// Parenting through transform.parent keeps world scale, so local scale is reset to 1.
			go.transform.localScale = new Vector3 (1, 1, 1);
			// Content height is 100 per friend, so three friends give 300 and the scroll area fits
			// every row.
			contentObject.GetComponent<RectTransform> ().sizeDelta = new Vector2(0, friendId.Count * 100);
			go = Instantiate (friendsListInviteItem, contentObjectInvite.transform.position, Quaternion.identity) as GameObject;
			go.transform.parent = contentObjectInvite.transform;
			go.transform.localScale = new Vector3 (1, 1, 1);
			contentObjectInvite.GetComponent<RectTransform> ().sizeDelta = new Vector2(0, friendId.Count * 100);
		}
		// Child i is the row made for friend i only because both containers were emptied before
		// the rows were created.
		for (int i = 0; i < friendId.Count; i++) {
			contentObject.transform.GetChild (i).GetComponent<FriendDetails> ().friendPlayerId = friendId [i];
			contentObject.transform.GetChild (i).GetComponent<FriendDetails> ().friendName = friendUesrName [i];
			contentObject.transform.GetChild (i).GetComponent<FriendDetails> ().friendBal = friendFinalBalance [i];
			// Row layout: the first child of child 0 is the avatar RawImage, child 1 is the name
			// Text and child 2 is the balance Text.
			RawImage img = contentObject.transform.GetChild (i).GetChild (0).transform.GetChild (0).GetComponent<RawImage>();


			StartCoroutine(fetchAllProfilePic(img, friendProfilePic [i]));
			contentObject.transform.GetChild (i).GetChild (1).GetComponent<Text>().text = string.Empty + friendUesrName[i];
			contentObject.transform.GetChild (i).GetChild (2).GetComponent<Text>().text = string.Empty + friendFinalBalance[i];
			contentObjectInvite.transform.GetChild (i).GetComponent<FriendDetails> ().friendPlayerId = friendId [i];
			contentObjectInvite.transform.GetChild (i).GetComponent<FriendDetails> ().friendName = friendUesrName [i];
			contentObjectInvite.transform.GetChild (i).GetComponent<FriendDetails> ().friendBal = friendFinalBalance [i];
			RawImage inviteImg = contentObjectInvite.transform.GetChild (i).GetChild (0).transform.GetChild (0).GetComponent<RawImage> ();


			StartCoroutine(fetchAllProfilePic(inviteImg, friendProfilePic [i]));
			contentObjectInvite.transform.GetChild (i).GetChild (1).GetComponent<Text> ().text = string.Empty + friendUesrName [i];
			contentObjectInvite.transform.GetChild (i).GetChild (2).GetComponent<Text> ().text = string.Empty + friendFinalBalance [i];
		}
	}

	IEnumerator fetchAllProfilePic(RawImage img, string url)
	{
		// An empty URL leaves the image's current texture in place.
		if(url != string.Empty)
		{
			WWW www = new WWW(url);
			yield return www;
			img.texture = www.texture;
		}

	}
	#endregion



	#region Assign Request List

	public void AssignDataToRequestList (int Count)
	{
		requestFriendId.Clear ();
		requestFriendUesrName.Clear ();
		requestFriendProfilePic.Clear ();
		for (int i = 0; i < requestContentObject.transform.childCount; i++) {
			requestContentObject.transform.GetChild (i).GetComponent<HorizontalLayoutGroup> ().enabled = false;
		}
		for (int i = 0; i < requestContentObject.transform.childCount; i++) {
			DestroyObject (requestContentObject.transform.GetChild (i).transform.gameObject);
		}
		countRequestsResults = Count;
		// Same two-step rebuild as the friend list, with a shorter delay of 0.1 seconds.
		Invoke ("RequestsDataAssignment", 0.1f);
	}

	public void RequestsDataAssignment ()
	{
		for (int i = 0; i < requestFriendId.Count; i++) {
			GameObject go = Instantiate (requestListDetailsItem, requestContentObject.transform.position, Quaternion.identity) as GameObject;
			go.transform.parent = requestContentObject.transform;
			go.transform.localScale = new Vector3 (1, 1, 1);
			requestContentObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, requestFriendId.Count * 100);
		}

		for (int i = 0; i < requestFriendId.Count; i++) {
			
			requestContentObject.transform.GetChild (i).GetComponent<FriendDetails> ().friendPlayerId = requestFriendId [i];
			requestContentObject.transform.GetChild (i).GetComponent<FriendDetails> ().friendName = requestFriendUesrName [i];
			requestContentObject.transform.GetChild (i).GetComponent<FriendDetails> ().friendBal = requestFriendProfilePic [i];
			// Request rows show only the name, in child 1.
			requestContentObject.transform.GetChild (i).GetChild (1).GetComponent<Text> ().text = string.Empty + requestFriendUesrName [i];
		}
	}
	public void OpenCloseFriendsPanel(bool value){
		friendsListPanel.SetActive (value);
		Debug.Log ("open Panel main ...........");
		// Closing also resets to the friends sub-panel and removes the rows, so the next open
		// starts empty.
		if (!value) {
			friendPanel.SetActive (true);
			requestPanel.SetActive (false);
			ClearFriendList ();
		} else {
			// Opening refreshes the list through the current game scene's object, or directly in
			// any other scene.
			UpdateFriendList ();
			Debug.Log ("open Panel");
		}
	}

	public void OpenCloseSubPanels(GameObject panel){
		
		// Hides both sub-panels before showing the one given, so only one is visible at a time.
		friendPanel.SetActive (false);
		requestPanel.SetActive (false);
		panel.SetActive (true);
	}

	public void OpenCloseTransfarPanel(bool value){
		chipsTransfarPanel.SetActive (value);
	}

	void UpdateFriendList(){
		if (Application.loadedLevelName == "3PattiGame") {
			TeenPattiGame.instance.GetFriendsListDetail ();
		} else if (Application.loadedLevelName == "RummyGame") {
			RummyGame.instance.GetFriendsListDetail ();
		} else if (Application.loadedLevelName == "PokerGame") {
			PokerGame.instance.GetFriendsListDetail ();
		} else {
			GetFriendsListDetails ();
		}
	}
	#endregion
	#region Common Function
	public void ClearFriendList ()
	{
		// Indexes both containers with the same counter, so they must hold equal numbers of rows;
		// FriendsDataAssignment creates them in pairs.
		for (int i = 0; i < contentObject.transform.childCount; i++) {
			contentObject.transform.GetChild (i).GetComponent<HorizontalLayoutGroup> ().enabled = false;
			contentObjectInvite.transform.GetChild (i).GetComponent<HorizontalLayoutGroup> ().enabled = false;

		}
		for (int i = 0; i < contentObject.transform.childCount; i++) {
			DestroyObject (contentObject.transform.GetChild (i).transform.gameObject);
			DestroyObject (contentObjectInvite.transform.GetChild (i).transform.gameObject);
		}
	}
	#endregion
}
