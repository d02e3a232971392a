/*
 * Runs the game's HTTP web-service calls as Unity coroutines and pushes each reply into live scene
 * objects. Each coroutine fetches a URL, yields until the request finishes, then reads error_code
 * and error_string through JsonUtility and pulls the payload with JSONNode. The values go to
 * LoginScreenScript, FriendsDetailManager, AndarBaharLogicScript or the per-game singletons.
 * Transport failures all go to ShowErrorMessage, which probes a public site to pick between a
 * generic and a connectivity message, while server errors show error_string in a ShowPopUp dialog.
 * Social sign-in chains the ID check, sign-up and login, using two private flags to carry its
 * choice. Nested classes give the reply shapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Held as a scene-surviving singleton so coroutines started through instance keep running across
/// scene loads; every static helper here goes through instance and needs it set.
/// </summary>
public class WebServiceController : MonoBehaviour
{
		public static WebServiceController instance;

		/// <summary>
		/// Set by the social flow just before its sign-up request completes, so a successful
		/// sign-up logs in by email with the fb flag; cleared by CallLoginOnceRegistered.
		/// </summary>
		private bool loginAfterSignUp;

		private float timer = 0f;

		/// <summary>
		/// True while a social sign-up is in flight; stops the sign-up handler from also logging in
		/// with the typed username and password. Reset at the end of every sign-up result.
		/// </summary>
		private bool socialSignUpBool;

		private static ShowPopUp.ButtonEvent kb;

		/// <summary>
		/// DontDestroyOnLoad runs before the duplicate check, so a second copy brought in by
		/// reloading a scene is first marked persistent and then destroyed, leaving the first
		/// instance in place.
		/// </summary>
		private void Awake ()
		{
				DontDestroyOnLoad (gameObject);

				if (instance == null) {

						instance = this;

				} else if (instance != this) {

						Destroy (gameObject);
			
				}
		}

		private void OnEnable ()
		{
				
		}

		#region Check For Web Service Controller

		/// <summary>
		/// Static entry point for transport failures: the wait for the probe runs on instance, so
		/// the caller is never blocked.
		/// </summary>
		public static void ShowErrorMessage ()
		{
				instance.StartCoroutine (instance.WaitToShowErrorMessage ());
		}

		/// <summary>
		/// Probes a public site to decide which message to show. If it loads, the network works and
		/// the failure is blamed on the service; otherwise the player is told to check the
		/// connection. It also stores the probe result on LoginScreenScript.instance, which must
		/// exist here.
		/// </summary>
		IEnumerator WaitToShowErrorMessage ()
		{
				WWW googleUrl = new WWW ("http://www.google.com");

				yield return googleUrl;
				LoginScreenScript.instance.internetConnected = googleUrl.error == null;
				if (googleUrl.error == null) {
						ShowMessage ("Some Thing went wrong.");
				} else {
						ShowMessage ("Please check your internet connection");
				}
		}

		/// <summary>
		/// Checks connectivity synchronously before login. With no connection, the dialog's button
		/// runs CheckInternetAgain, which reloads UIScene so the check repeats. With a connection,
		/// control passes straight to CheckLoginDetails.
		/// </summary>
		public static void CheckIntenet ()
		{
				LoginScreenScript.instance.internetConnected = CheckForInternetConnection ();
				if (!LoginScreenScript.instance.internetConnected) {
						ShowPopUp.instance.ShowOneButtonDialogue ("Please check your internet connection", "Ok", CheckInternetAgain);
				} else {
						LoginScreenScript.instance.CheckLoginDetails ();
				}
		}

		/// <summary>
		/// Failed means the network is reachable, so the fault lies with the service; NetworkIssue
		/// means the probe itself failed.
		/// </summary>
		public static StatusOfWebService GetErrorStatus ()
		{
				if (CheckForInternetConnection ()) {

						return StatusOfWebService.Failed;

				} else {

						return StatusOfWebService.NetworkIssue;

				}
		}

		/// <summary>
		/// OpenRead blocks the calling thread until the site answers or fails, so calling this from
		/// Update or UI code stalls the frame. Any exception, such as a DNS, timeout or HTTP error,
		/// maps to false. Both branches write LoginScreenScript.instance.internetConnected, so that
		/// instance must exist.
		/// </summary>
		public static bool CheckForInternetConnection ()
		{
				WebClient client = null;
				System.IO.Stream stream = null;
				try {
						client = new WebClient ();
						stream = client.OpenRead ("http://www.google.com");
						// The flag is written here as well as returned, so callers that ignore the
						// return value still update the login screen's state.
						LoginScreenScript.instance.internetConnected = true;
						return true;
				} catch {
						LoginScreenScript.instance.internetConnected = false;
						return false;

				} finally {
						if (client != null) {
								client.Dispose ();
						}
						if (stream != null) {
								stream.Dispose ();
						}
				}
		}
		
		#endregion

		/// <summary>
		/// Shows the message you wanna show.
		/// </summary>
		/// <param name="message">Message.</param>
		public static void ShowMessage (string message)
		{
				// Does nothing when no ShowPopUp exists in the scene, so messages raised during
				// scene changes are dropped rather than throwing.
				if (ShowPopUp.instance) {
						ShowPopUp.instance.ShowOneButtonDialogue (message, "Ok", null);
				}
		}

		/// <summary>
		/// Used as the retry button callback: reloading UIScene restarts the scene's startup flow,
		/// which runs the connectivity check again.
		/// </summary>
		public static void CheckInternetAgain ()
		{
				Debug.Log ("Check Internet Again");
				SceneManager.LoadScene ("UIScene");
		}


		#region Login To Game
		
		/// <summary>
		/// Logs in with a username or, for social sign-in, an email with an empty password and
		/// fbLogin set to 1. Both values are URL-escaped, so characters such as &amp; or spaces
		/// cannot break the query. On success it saves the credentials to PlayerPrefs, copies the
		/// result fields into LoginScreenScript.userDetails, then refreshes the labels before
		/// calling LoginSuccessful.
		/// </summary>
		public IEnumerator WaitToCheckLoginCredentials (string username1, string password1, int fbLogin)
		{

				WWW loginUrl = new WWW ("http://api.example/casino-game/ws/login.php?user_name=" + Uri.EscapeDataString (username1) + "&password=" + Uri.EscapeDataString (password1) + "&fb=" + fbLogin);
							
				yield return loginUrl;
				LoginClass myObject = new LoginClass ();
				// The reply is parsed only when the request succeeded. After a transport error,
				// myObject keeps its defaults: error_code 0 and a null error_string. Because the
				// transport error is checked first below, those defaults never count as a
				// successful login. The same pattern repeats in every coroutine here.
				myObject = loginUrl.error == null ? JsonUtility.FromJson<LoginClass> (loginUrl.text) : myObject;
				Debug.Log (loginUrl.data);

				if (loginUrl.error == null) {

						if (myObject.error_code == 0) {

								// The credentials are saved only after the server accepts them, so
								// a failed attempt never overwrites the last good login stored in
								// PlayerPrefs.
								PlayerPrefs.SetString ("UserName", username1);
								PlayerPrefs.SetString ("Password", password1);
								PlayerPrefs.Save ();
								// Payload values are read with JSONNode rather than from myObject;
								// only error_code and error_string are taken from the JsonUtility
								// result.
								JSONNode N = JSONNode.Parse (loginUrl.text);
								LoginScreenScript.userDetails.user_name = N ["result"] ["user_name"].AsString;
								LoginScreenScript.userDetails.id = N ["result"] ["id"].AsString;
								LoginScreenScript.userDetails.email = N ["result"] ["email"].AsString;
								LoginScreenScript.userDetails.no_win_game = N ["result"] ["no_win_game"].AsInt;
								LoginScreenScript.userDetails.no_loss_game = N ["result"] ["no_loss_game"].AsInt;
								// The server field spin_before_time becomes the float
								// timerForVideoCall; AsFloat turns the string form into a number,
								// for example "30" becomes 30f.
								LoginScreenScript.userDetails.timerForVideoCall = N ["result"] ["spin_before_time"].AsFloat;
								LoginScreenScript.userDetails.profile_picture = N ["result"] ["profile_picture"].AsString;
								LoginScreenScript.userDetails.ref_Code = N ["result"] ["ref_code"].AsString;
								// final_balance comes as a string and long.Parse throws on an
								// empty or non-numeric value. That would end the coroutine before
								// AssignPlayerDetailText and LoginSuccessful run, so the login
								// screen would never advance.
								LoginScreenScript.userDetails.final_balance = long.Parse (N ["result"] ["final_balance"].AsString);
								Debug.Log ("coin" + LoginScreenScript.userDetails.final_balance);
								LoginScreenScript.instance.AssignPlayerDetailText ();
								LoginScreenScript.instance.LoginSuccessful ();
								print ("PHOTO SERVERURL" + LoginScreenScript.userDetails.profile_picture);

						} else {

								// A rejected login clears both input fields and shows the server's
								// own error_string.
								LoginScreenScript.instance.usernameInputField.text = string.Empty;
								LoginScreenScript.instance.passwordInputField.text = string.Empty;
								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

						}

				} else {

						ShowErrorMessage ();

				}			

		}
		
		#endregion

		#region SingUp

		/// <summary>
		/// The caller builds the full sign-up URL; emailID is used only by the social flow. On
		/// success it opens the referral-code popup and then logs in one of two ways. The social
		/// path logs in by email through CallLoginOnceRegistered. The plain path logs in with the
		/// typed username and password.
		/// </summary>
		public IEnumerator WaitToCheckSignUpCredentials (string url, string emailID = "")
		{
				Debug.Log(url);
		
				WWW signUpUrl = new WWW (url);
							
				yield return signUpUrl;

				SignUpClass myObject = new SignUpClass ();
				// Reads data rather than text, like several coroutines below; both give the body
				// as a string here.
				myObject = signUpUrl.error == null ? JsonUtility.FromJson<SignUpClass> (signUpUrl.data) : myObject;

				if (signUpUrl.error == null) {

						if (myObject.error_code == 0) {
								Debug.Log ("******* Sign Up");
								LoginScreenScript.instance.refCodePopUp.SetActive (true);
								LoginScreenScript.instance.SignUpComplete ();

								// loginAfterSignUp is true only when WaitToCheckIfIDIsRegistered
								// started this sign-up. It sets the flag after StartCoroutine
								// returns, but still before this line resumes, because the request
								// takes at least one frame.
								if (loginAfterSignUp) {

										CallLoginOnceRegistered (emailID);

								}


								// Without this guard, a social sign-up would also start a second
								// login with the username and password fields, which that flow
								// leaves unfilled.
								if (!socialSignUpBool) {

										StartCoroutine (WaitToCheckLoginCredentials (LoginScreenScript.instance.usernameInput.text, LoginScreenScript.instance.passwordInput.text, 0));

								}

						} else if (myObject.error_code != 10) {
								Debug.Log (myObject.error_code);

								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

								LoginScreenScript.instance.usernameInput.text = string.Empty;
								LoginScreenScript.instance.emailIDInput.text = string.Empty;
								LoginScreenScript.instance.passwordInput.text = string.Empty;
								LoginScreenScript.instance.reEnterPasswordInput.text = string.Empty;

						}

				} else {

						ShowErrorMessage ();

				}

				// Cleared on every path, including transport errors, so a later manual sign-up is
				// never treated as social.
				socialSignUpBool = false;
		}


		/// <summary>
		/// Logs in by email with an empty password and fb set to 1, then clears loginAfterSignUp so
		/// the next plain sign-up does not log in by email too.
		/// </summary>
		void CallLoginOnceRegistered (string emailID)
		{

				StartCoroutine (WaitToCheckLoginCredentials (emailID, string.Empty, 1));

				loginAfterSignUp = false;

		}

		#endregion

		#region Update Balance

		/// <summary>
		/// Reads the balance the server returns after an update. With isOwnBalance false the
		/// request is still made but, on success, the local balance and labels are left untouched.
		/// Otherwise the new balance is copied into userDetails and into whichever of the login and
		/// Andar Bahar balance labels exists.
		/// </summary>
		public IEnumerator WaitToUpdateBalance (string url, bool isOwnBalance = true)
		{
					
				WWW updateBalanceUrl = new WWW (url);

				
				yield return updateBalanceUrl;
				// The try wraps everything after the yield; a C# iterator cannot yield inside a
				// try that has a catch. Any exception thrown while parsing or updating ends the
				// coroutine with no message to the player.
				try {
						
						UpdateBalanceClass myObject = new UpdateBalanceClass ();

						myObject = updateBalanceUrl.error == null ? JsonUtility.FromJson<UpdateBalanceClass> (updateBalanceUrl.data) : myObject;

						if (updateBalanceUrl.error == null) {

								if (myObject.error_code == 0) {

										if (!isOwnBalance) {
												yield break;
										}

										JSONNode N = JSONNode.Parse (updateBalanceUrl.text);

										LoginScreenScript.userDetails.final_balance = long.Parse (N ["result"] ["final_balance"].AsString);

										// Both screens are checked on their own, so if both
										// singletons exist, both labels show the same value.
										if (LoginScreenScript.instance) {
												LoginScreenScript.instance.balanceOfUser.text = LoginScreenScript.userDetails.final_balance.ToString ();										
										}

										if (AndarBaharLogicScript.instance) {	
												AndarBaharLogicScript.instance.userBalance.text = LoginScreenScript.userDetails.final_balance.ToString ();												
										}

								} else {

										ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

								}

						} else {

								ShowErrorMessage ();

						}

				} catch (Exception) {
				}


		}

		#endregion

		#region 24hours

		/// <summary>
		/// Sets canSpin from the server's answer: true only for error_code 0 and false for any
		/// other code. After a transport error, canSpin keeps its previous value and only the error
		/// message is shown.
		/// </summary>
		public IEnumerator WaitToCheck24Hours (string url)
		{
				Debug.Log(url);
				WWW check24HoursUrl = new WWW (url);

				yield return check24HoursUrl;

				Check24HoursClass myObject = new Check24HoursClass ();
				myObject = check24HoursUrl.error == null ? JsonUtility.FromJson<Check24HoursClass> (check24HoursUrl.data) : myObject;
				Debug.Log ("Error Code is: " + myObject.error_code);
				if (check24HoursUrl.error == null) {
						
						if (myObject.error_code == 0) {

								LoginScreenScript.instance.canSpin = true;
								Debug.Log (LoginScreenScript.instance.canSpin);

						} else {

								LoginScreenScript.instance.canSpin = false;
								Debug.Log (LoginScreenScript.instance.canSpin);

						}

				} else {

						ShowErrorMessage ();

				}

		}

		#region Video Call Timer

		/// <summary>
		/// Only reports failure; a success reply is accepted without reading its result, so the
		/// timer value used elsewhere comes from the login reply.
		/// </summary>
		public IEnumerator WaitToCheckTimerForVideoCall (string url)
		{
				Debug.Log (url);
				WWW videoCallTimerUrl = new WWW (url);
				
				yield return videoCallTimerUrl;
				
				CheckTimerForVideoCall myObject = new CheckTimerForVideoCall ();
				myObject = videoCallTimerUrl.error == null ? JsonUtility.FromJson<CheckTimerForVideoCall> (videoCallTimerUrl.data) : myObject;
				Debug.Log ("Error Code is: " + myObject.error_code);
				if (videoCallTimerUrl.error == null) {
						
						if (myObject.error_code == 0) {

						} else {


								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);
								
						}
						
				} else {
						
						ShowErrorMessage ();
						
				}
				
		}

		#endregion

		#endregion

		#region SignUp/Login By Facebook

		public IEnumerator WaitToCheckIfIDIsRegistered (string url, string emailID, string socialSignUp)
		{
				WWW checkIdUrl = new WWW (url);

				yield return checkIdUrl;
				Debug.Log (checkIdUrl.data);
				Debug.Log ("Email Id Entered: " + emailID);
				if (!string.IsNullOrEmpty (emailID)) {

						if (checkIdUrl.data.Contains (emailID)) {

								LoginScreenScript.idAlreadyRegistered = true;
								Debug.Log ("Email ID Registered: " + LoginScreenScript.idAlreadyRegistered);
								StartCoroutine (WaitToCheckLoginCredentials (emailID, string.Empty, 1));

						} else {

								LoginScreenScript.idAlreadyRegistered = false;

								// The sign-up coroutine runs up to its request yield inside this
								// call. The two flags set just after still land before that
								// request completes, so its result handler sees them.
								StartCoroutine (WaitToCheckSignUpCredentials (socialSignUp, emailID));

								loginAfterSignUp = true;

								socialSignUpBool = true;

						}

				} else {

						Debug.Log ("Error Fetching Email Address");

				}
		}


		#endregion

		#region Profile Picture Update

		/// <summary>
		/// The image reference travels inside the caller-built URL; the reply is only logged and
		/// the success branch is empty, so nothing in the game changes after an upload.
		/// </summary>
		public IEnumerator WaitToUploadProfilePic (string url)
		{
				WWW uploadPicUrl = new WWW (url);

				yield return uploadPicUrl;
				Debug.Log (uploadPicUrl.data);
				Debug.Log ("imageUrl" + url);
				if (uploadPicUrl.error == null) {

				}
		}

		#endregion

        #region Send Request

		/// <summary>
		/// On success, forwards the friend request to the game chosen by GLOBALS.gameNoSelected: 1
		/// is Teen Patti, 2 is Rummy, 3 is Poker. Any other value makes no call. The matching game
		/// singleton must exist for its branch.
		/// </summary>
		public IEnumerator WaitToUserSendRequest (string url)
		{

				Debug.Log(url);
				WWW sendRequestUrl = new WWW (url);

				yield return sendRequestUrl;

				MainUserDataClass myObject = new MainUserDataClass ();
				myObject = sendRequestUrl.error == null ? JsonUtility.FromJson<MainUserDataClass> (sendRequestUrl.data) : myObject;
				Debug.Log ("Error Code is: " + myObject.error_code);
				if (sendRequestUrl.error == null) {
			
						if (myObject.error_code == 0) {

								if (GLOBALS.gameNoSelected == 1) {

										TeenPattiGame.instance.SendFriendRequest ();

								} else if (GLOBALS.gameNoSelected == 2) {

										RummyGame.instance.SendFriendRequest ();

								} else if (GLOBALS.gameNoSelected == 3) {

										PokerGame.instance.SendFriendRequest ();
								}
			

						} else {
				
								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);
				
						}
			
				} else {

						ShowErrorMessage ();
			
				}
		}
		
		#endregion

		#region Friends Status



		/// <summary>
		/// Accept and reject share this call; success needs no follow-up here, and only failures
		/// reach the player.
		/// </summary>
		public IEnumerator WaitToUserAcceptRejectFriend (string url)
		{
				Debug.Log(url);
				WWW acceptRejectUrl = new WWW (url);
			
				yield return acceptRejectUrl;
			
				FriendRequestAcceptReject myObject = new FriendRequestAcceptReject ();
				myObject = acceptRejectUrl.error == null ? JsonUtility.FromJson<FriendRequestAcceptReject> (acceptRejectUrl.data) : myObject;
				Debug.Log ("Error Code is: " + myObject.error_code);
				if (acceptRejectUrl.error == null) {
					
						if (myObject.error_code == 0) {

						} else {
						
								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);
						
						}
					
				} else {
					
						ShowErrorMessage ();
					
				}
		}

		#endregion

		#region Friends Details

		/// <summary>
		/// Sizes the friend list first, then appends one entry per result to four parallel lists in
		/// the same order, so index i is the same friend in each. With three results,
		/// AssignDataToFriendList(3) runs, then each list grows by three. A nonzero error_code
		/// shows nothing.
		/// </summary>
		public IEnumerator WaitToGetFriendsDetails (string url)
		{
				Debug.Log(url);
				WWW friendsDetailsUrl = new WWW (url);
			
				yield return friendsDetailsUrl;
			
				FriendsDetailsMainClass myObject = new FriendsDetailsMainClass ();
				myObject = friendsDetailsUrl.error == null ? JsonUtility.FromJson<FriendsDetailsMainClass> (friendsDetailsUrl.text) : myObject;
				Debug.Log ("Error Code is: " + myObject.error_code);
				if (friendsDetailsUrl.error == null) {
						
						//WebService's returns no error.

						if (myObject.error_code == 0) {

								JSONNode N = JSONNode.Parse (friendsDetailsUrl.text);
								FriendsDetailManager.instance.AssignDataToFriendList (N ["result"].Count);

								for (int i = 0; i < N["result"].Count; i++) {

										// The id arrives as a string and int.Parse throws on a
										// non-numeric value, ending the loop with the lists only
										// partly filled.
										FriendsDetailManager.instance.friendId.Add (int.Parse (N ["result"] [i] ["id"].AsString));
										FriendsDetailManager.instance.friendUesrName.Add (N ["result"] [i] ["user_name"].AsString);
										FriendsDetailManager.instance.friendFinalBalance.Add (N ["result"] [i] ["final_balance"].AsString);
										FriendsDetailManager.instance.friendProfilePic.Add (N ["result"] [i] ["profile_picture"].AsString);
								}
								
						}

				} else {
						
						ShowErrorMessage ();
					
				}
		}

		#endregion

		#region Friends Requests Details

		/// <summary>
		/// Same flow as the friends list but over result.received_requests, filling three parallel
		/// lists for id, user name and picture; index i matches across them.
		/// </summary>
		public IEnumerator WaitToGetFriendRequestDetails (string url)
		{
				Debug.Log(url);
				WWW friendRequestsUrl = new WWW (url);

				yield return friendRequestsUrl;
			
				ReceivedRequestMainClass myObject = new ReceivedRequestMainClass ();
				myObject = friendRequestsUrl.error == null ? JsonUtility.FromJson<ReceivedRequestMainClass> (friendRequestsUrl.data) : myObject;
				Debug.Log ("Error Code is: " + myObject.error_code);
				if (friendRequestsUrl.error == null) {
					
						//WebService's returns no error.
					
						if (myObject.error_code == 0) {
							
								JSONNode N = JSONNode.Parse (friendRequestsUrl.text);
								FriendsDetailManager.instance.AssignDataToRequestList (N ["result"] ["received_requests"].Count);

								for (int i = 0; i < (N ["result"] ["received_requests"].Count); i++) {
										FriendsDetailManager.instance.requestFriendId.Add (int.Parse (N ["result"] ["received_requests"] [i] ["id"].AsString));
										FriendsDetailManager.instance.requestFriendUesrName.Add (N ["result"] ["received_requests"] [i] ["user_name"].AsString);
										FriendsDetailManager.instance.requestFriendProfilePic.Add (N ["result"] ["received_requests"] [i] ["profile_picture"].AsString);
								}
								
						}
					
				} else {
					
						ShowErrorMessage ();
					
				}
		}

		#endregion

		#region Diamonds Details
		/// <summary>
		/// Writes the server's diamond count to one screen only. The login screen wins when
		/// present, and the Andar Bahar screen is used only when the login screen is absent. The
		/// daily-bonus popup shows only on the login screen, with its fixed text, whatever count
		/// the server sends.
		/// </summary>
		public IEnumerator WaitToCheckDiamondsDetails (string url)
		{
				WWW diamondsUrl = new WWW (url);
				Debug.Log ("Url Entered: " + url);
				yield return diamondsUrl;

				CheckForDiamonds myObject = new CheckForDiamonds ();
				myObject = diamondsUrl.error == null ? JsonUtility.FromJson<CheckForDiamonds> (diamondsUrl.text) : myObject;

				if (diamondsUrl.error == null) {
						Debug.Log ("Url error is null");
						//WebService's returns no error.
						
						if (myObject.error_code == 0) {

								JSONNode N = JSONNode.Parse (diamondsUrl.text);
								Debug.Log ("Web service called");

								if (LoginScreenScript.instance) {
										Debug.Log ("Login Screen Is On");

										bool daily_bonus = N ["result"] ["got_daily_bonus"].AsBool;

										if (daily_bonus) {
												ShowPopUp.instance.ShowOneButtonDialogue ("Congratulations..!!\n You have a daily reward of 5 Diamonds..!!", "Ok", null);
												Debug.Log ("Got the bonus");
										}

										LoginScreenScript.instance.diamondsForAndarBahar = N ["result"] ["diamonds"].AsInt;
										Debug.Log (LoginScreenScript.instance.diamondsForAndarBahar.ToString ());
										LoginScreenScript.instance.diamondsTxt.text = LoginScreenScript.instance.diamondsForAndarBahar.ToString ();
								} else if (AndarBaharLogicScript.instance) {
										Debug.Log ("Andar Bahar Is On");
										AndarBaharLogicScript.instance.diamondsCount = N ["result"] ["diamonds"].AsInt;
										AndarBaharLogicScript.instance.diamondsTxt.text = AndarBaharLogicScript.instance.diamondsCount.ToString ();
								}

						} else {

								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

						}
				} else {
						
						ShowErrorMessage ();
						
				}
		}
		#endregion

		#region Device Token

		/// <summary>
		/// Only a transport failure is reported; both success and a nonzero error_code end
		/// silently.
		/// </summary>
		public IEnumerator WaitToGetDeviceToken (string url)
		{
				WWW deviceTokenUrl = new WWW (url);
				Debug.Log ("Url Entered: " + url);
				yield return deviceTokenUrl;
				
				GetDeviceToken myObject = new GetDeviceToken ();
				myObject = deviceTokenUrl.error == null ? JsonUtility.FromJson<GetDeviceToken> (deviceTokenUrl.text) : myObject;

				if (deviceTokenUrl.error == null) {
						Debug.Log ("Url error is null");
						//WebService's returns no error.
						
						if (myObject.error_code == 0) {

						} 
				} else {
						
						ShowErrorMessage ();
						
				}
		}
		#endregion

		#region Checking List Of Requests.

		/// <summary>
		/// Rebuilds the list of received game requests from scratch. The three parallel lists are
		/// cleared and the old rows destroyed before a row is created per result entry. Each row
		/// shows table_no and user_name and carries sender_id, so index i in the lists matches the
		/// i-th new row.
		/// </summary>
		public IEnumerator WaitToGetListOfRequests (string url)
		{
				WWW listOfRequestsUrl = new WWW (url);
				Debug.Log ("Url Entered: " + url);
				yield return listOfRequestsUrl;

				GetListOfRequests myObject = new GetListOfRequests ();
				myObject = listOfRequestsUrl.error == null ? JsonUtility.FromJson<GetListOfRequests> (listOfRequestsUrl.text) : myObject;

				if (listOfRequestsUrl.error == null) {
						Debug.Log ("Url error is null");
						//WebService's returns no error.
						
						if (myObject.error_code == 0) {

								JSONNode N = JSONNode.Parse (listOfRequestsUrl.text);

								LoginScreenScript.instance.roomNameFromRequests.Clear ();
								LoginScreenScript.instance.userNameFromRequests.Clear ();
								LoginScreenScript.instance.idFromRequests.Clear ();
								// Destroy is deferred to the end of the frame, so children are not
								// removed while this loop runs and indexing by i up to childCount
								// visits each old row once.
								for (int i = 0; i < LoginScreenScript.instance.contentOfRequestsRecieved.transform.childCount; i++) {
										DestroyObject (LoginScreenScript.instance.contentOfRequestsRecieved.transform.GetChild (i).gameObject);
								}

								for (int i = 0; i < N["result"].Count; i++) {
										Debug.Log ("**************************************** ");
										LoginScreenScript.instance.roomNameFromRequests.Add (N ["result"] [i] ["table_no"].AsString);
										LoginScreenScript.instance.userNameFromRequests.Add (N ["result"] [i] ["user_name"].AsString);
										LoginScreenScript.instance.idFromRequests.Add (int.Parse (N ["result"] [i] ["sender_id"].AsString));

										GameObject gmObjHolder = Instantiate (LoginScreenScript.instance.friendListDetails, LoginScreenScript.instance.contentOfRequestsRecieved.transform.position, Quaternion.identity) as GameObject;
										// Setting transform.parent keeps the world scale, which
										// can leave an odd local scale under a scaled canvas, so
										// localScale is reset to 1 straight after.
										gmObjHolder.transform.parent = LoginScreenScript.instance.contentOfRequestsRecieved.transform;
										gmObjHolder.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
										// Content height is 100 units per request, so 4 requests
										// give a height of 400. It is reassigned on each pass with
										// the same value.
										LoginScreenScript.instance.contentOfRequestsRecieved.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, N["result"].Count * 100);
										gmObjHolder.transform.GetChild (0).GetComponent<Text> ().text = "" + LoginScreenScript.instance.roomNameFromRequests [i];
										gmObjHolder.transform.GetChild (1).GetComponent<Text> ().text = "" + LoginScreenScript.instance.userNameFromRequests [i];
										// The sender id is parsed from a string with int.Parse,
										// which throws on a non-numeric value and stops the
										// rebuild partway.
										gmObjHolder.GetComponent<FriendDetails> ().senderID = LoginScreenScript.instance.idFromRequests [i];
								}



						} else {

								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

						}
				} else {
						
						ShowErrorMessage ();

				}
		}
		#endregion

		#region SendNotification.

		/// <summary>
		/// Unlike most calls here, success is confirmed to the player with a fixed popup.
		/// </summary>
		public IEnumerator WaitToSendNotification (string url)
		{
				WWW sendNotificationUrl = new WWW (url);
				Debug.Log ("Url Entered: " + url);
				yield return sendNotificationUrl;

				SendNotificationClass myObject = new SendNotificationClass ();
				myObject = sendNotificationUrl.error == null ? JsonUtility.FromJson<SendNotificationClass> (sendNotificationUrl.text) : myObject;

				if (sendNotificationUrl.error == null) {
						Debug.Log ("Url error is null");
						//WebService's returns no error.
						
						if (myObject.error_code == 0) {

								ShowPopUp.instance.ShowOneButtonDialogue ("Invite Sent Successfully..!", "Ok", null);

						} else {

								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

						}
				} else {
						
						ShowErrorMessage ();
						
				}
		}
		#endregion

		#region GetReferralCode.

		/// <summary>
		/// StopLoadingScreen is called on all three paths, so the loading overlay is always
		/// dismissed. Only success closes the referral-code popup that sign-up opened; after a
		/// rejection it stays open for another try.
		/// </summary>
		public IEnumerator WaitToGetReferralCode (string url)
		{
				WWW getRefCodeUrl = new WWW (url);
				Debug.Log ("Url Entered: " + url);
				yield return getRefCodeUrl;

				GetReferralCodeClass myObject = new GetReferralCodeClass ();
				myObject = getRefCodeUrl.error == null ? JsonUtility.FromJson<GetReferralCodeClass> (getRefCodeUrl.text) : myObject;

				if (getRefCodeUrl.error == null) {
						Debug.Log ("Url error is null");
						//WebService's returns no error.
						
						if (myObject.error_code == 0) {

								ShowPopUp.instance.ShowOneButtonDialogue ("\nReferral Code Accepted..!\n\nYou get 1,00,000 referral bonus chips..!", "Ok", null);
								LoginScreenScript.instance.refCodePopUp.SetActive (false);
								LoginScreenScript.instance.StopLoadingScreen ();

						} else {
								LoginScreenScript.instance.StopLoadingScreen ();

								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);

						}
				} else {
						
						LoginScreenScript.instance.StopLoadingScreen ();
						ShowErrorMessage ();
						
				}
		}
		#endregion

		#region Delete Request

		/// <summary>
		/// Reuses the SendNotificationClass reply shape, since only error_code and error_string are
		/// read; success needs no further action.
		/// </summary>
		public IEnumerator WaitToDeleteRequest (string url)
		{
				WWW deleteReqUrl = new WWW (url);
				Debug.Log ("Url Entered: " + url);
				yield return deleteReqUrl;
				
				SendNotificationClass myObject = new SendNotificationClass ();
				myObject = deleteReqUrl.error == null ? JsonUtility.FromJson<SendNotificationClass> (deleteReqUrl.text) : myObject;
				
				if (deleteReqUrl.error == null) {
						Debug.Log ("Url error is null");
						//WebService's returns no error.
						
						if (myObject.error_code == 0) {
								
						} else {
								
								ShowPopUp.instance.ShowOneButtonDialogue (myObject.error_string, "Ok", null);
								
						}
				} else {
						
						ShowErrorMessage ();
						
				}
		}
		#endregion

		#region Models For Parsing With Json Utility

		/// <summary>
		/// The reply classes below share error_code and error_string as public fields, the only
		/// members the coroutines read after JsonUtility parsing. Result payloads are read
		/// separately with JSONNode.
		/// </summary>
		public class LoginClass
		{
				public int error_code;

				public string error_string;

				public  Result result{ get; set; }

		}

		/// <summary>
		/// Numeric values such as final_balance are strings in this shape, matching the login
		/// handler, which reads them with AsString and then parses them.
		/// </summary>
		[System.Serializable]
		public class Result
		{
				public  string id{ get; set; }

				public  string user_name{ get; set; }

				public  string email{ get; set; }

				public  string password{ get; set; }

				public  string final_balance{ get; set; }

				public  string spin_time{ get; set; }

				public  string spin_before_time{ get; set; }

				public  string profile_picture{ get; set; }

				public  string verif_code{ get; set; }

				public  string reg_datetime{ get; set; }

				public  string last_login_datetime{ get; set; }

				public  string status{ get; set; }

				public  IList<PlayerGameHistory> player_game_history { get; set; }
		}

		public class SignUpClass
		{
				public int error_code;
			
				public string error_string;

		}

		public class ResultClass
		{
				public ResultClass ()
				{
			
				}

				public  int final_balance;

				public int no_hands_lost{ get; set; }

				public int no_hands_win{ get; set; }
		}

		public class UpdateBalanceClass
		{
				public int error_code;
			
				public string error_string;

				public ResultClass result{ get; set; }
		}

		/// <summary>
		/// Reply shape for WaitToCheck24Hours; only error_code is used there to set canSpin.
		/// </summary>
		public class ResultClass24Hours
		{
				public ResultClass24Hours ()
				{
			
				}

				public  bool spin_flag{ get; set; }

				public string spin_time{ get; set; }
		}

		public class Check24HoursClass
		{
				public int error_code;
			
				public string error_string;

				public ResultClass24Hours result{ get; set; }
		}

		public class ResultClassTimerForVideoCall
		{
				public ResultClassTimerForVideoCall ()
				{
			
				}

				public string spin_before_time{ get; set; }
		}

		public class CheckTimerForVideoCall
		{
				public int error_code;
			
				public string error_string;
			
				public ResultClassTimerForVideoCall result{ get; set; }
		}

		public class PlayerGameHistory
		{
				public PlayerGameHistory ()
				{
			
				}

				public  string id{ get; set; }

				public  string game_id{ get; set; }

				public  string player_id{ get; set; }

				public  string cards_type_id{ get; set; }

				public  string cards_value_id{ get; set; }

				public  string batting_balance{ get; set; }

				public  string winning_balance{ get; set; }

				public  string total_balance{ get; set; }

				public string result{ get; set; }

				public  string playing_datetime{ get; set; }
		}
        
		public class MainUserDataClass
		{
				public int error_code;
			
				public string error_string;

				public  Result result{ get; set; }
		}

		#region Friends Details

		public class FriendRequestAcceptReject
		{
				public int error_code;
			
				public string error_string;
			
				public  string[] result{ get; set; }
		}

		public class FriendsDetails
		{
				public FriendsDetails ()
				{
			
				}

				public string id{ get; set; }

				public string user_name{ get; set; }

				public string email{ get; set; }

				public string profile_picture{ get; set; }

				public string requested_by{ get; set; }

				public string final_balance{ get; set; }
		}

		/// <summary>
		/// Unlike the property-based results elsewhere, result here is a public array field.
		/// </summary>
		public class FriendsDetailsMainClass
		{
				public int error_code;

				public string error_string;

				public  FriendsDetails[] result;
		}

		#endregion

		#region Received Request Details

		public class ReceivedRequest
		{
				public ReceivedRequest ()
				{
						
				}
				
				public string id{ get; set; }
				
				public string user_name{ get; set; }
				
				public string email{ get; set; }
				
				public string profile_picture{ get; set; }
				
				public string requested_by{ get; set; }
				
				public string final_balance{ get; set; }
		}

		public class ResultLists
		{
				public ResultLists ()
				{
						
				}

				public  ReceivedRequest[] received_requests{ get; set; }
		}

		/// <summary>
		/// Here result is a public field holding received_requests, matching the
		/// result.received_requests path that WaitToGetFriendRequestDetails reads with JSONNode.
		/// </summary>
		public class ReceivedRequestMainClass
		{
				public int error_code;
				
				public string error_string;
				
				public  ResultLists result;
		}

		#endregion

		#region Diamond Details

		/// <summary>
		/// got_daily_bonus and diamonds match the keys WaitToCheckDiamondsDetails reads with
		/// JSONNode.
		/// </summary>
		public class ResultForDiamonds
		{
				public ResultForDiamonds ()
				{
				
				}
			
				public string id{ get; set; }
			
				public int diamonds{ get; set; }
			
				public string diamond_last_updated{ get; set; }

				public bool got_daily_bonus{ get; set; }
		}

		public class CheckForDiamonds
		{
				public int error_code;
			
				public string error_string;
			
				public ResultForDiamonds result{ get; set; }
		}

		#endregion

		#region Get Device Token

		public class GetDeviceToken
		{
				public int error_code;
			
				public string error_string;
			
				public bool result{ get; set; }
		}

		#endregion

		#region Get List Of Requests

		public class GetListOfRequests
		{
				public int error_code;
			
				public string error_string;
			
				public IList<ResultOfListOfRequests> result{ get; set; }
		}

		/// <summary>
		/// sender_id, user_name and table_no are the keys WaitToGetListOfRequests reads for each
		/// row; sender_id must parse as an int.
		/// </summary>
		public class ResultOfListOfRequests
		{
				public ResultOfListOfRequests ()
				{
			
				}

				public string sender_id{ get; set; }

				public string user_name{ get; set; }
			
				public string id{ get; set; }
			
				public string table_no{ get; set; }
		}

		#endregion

		#region Send Notification

		public class SendNotificationClass
		{
				public int error_code;
			
				public string error_string;

				public IList<string> result{ get; set; }
		}

		#endregion

		#region Get Referral Code

		public class GetReferralCodeClass
		{
				public int error_code;
			
				public string error_string;
			
				public IList<string> result{ get; set; }
		}

		#endregion

		#region Delete Request

		public class DeleteRequestClass
		{
				public int error_code;
			
				public string error_string;
			
				public IList<string> result{ get; set; }
		}
		#endregion


		#endregion
}
