/*
 * Counts down the remaining video-call time, shows it on screen, and keeps the player's saved
 * balance and the game server in sync. The balance is stored as a float in "minutes.seconds" form,
 * and Start converts it into seconds in timeLeft. Update counts down, the coroutine formats the
 * text, and Stop or UpdateWebserverTimer parse that text back and send it. When time runs out the
 * game returns to the login scene, and the purchase panel opens once when under five minutes
 * remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class TimerUtility : MonoBehaviour
{   
  public static TimerUtility instance;
  public float timeLeft = 300.0f;
  public bool stop = true;
  private float hours, minutes, seconds, fraction;
  public float from;
  public Text timeText;

  public string timerData;
  public string timerDataHour;
  /// <summary>
  /// Purchase durations in minutes, indexed by the Add*Hour methods.
  /// </summary>
  public List<int> timeForInApp;

  public GameObject timerInAppPanel;
  private bool isPopUpShown;

  private void Awake()
  {
    timeForInApp = new List<int> { 60, 120, 300, 600, 1440 };

    instance = this;
    // Every five seconds the current timerData is pushed to the server.
    InvokeRepeating("UpdateWebserverTimer", 5.0f, 5.0f);
  }

  void Start()
  {
    AssignTimerData(GetMinutes(LoginScreenScript.userDetails.timerForVideoCall), GetSeconds(LoginScreenScript.userDetails.timerForVideoCall));
    isPopUpShown = false;
  }
  void Update()
  {
    if (stop)
      return;

    timeLeft -= Time.deltaTime;

    minutes = Mathf.Floor(timeLeft / 60);
    // Example: timeLeft 270.4 gives minutes 4 and seconds 30.4.
    seconds = (timeLeft % 60);

    // Caps the value at 59 so that "{1:00}" can't round something like 59.7 up to "60".
    if (seconds > 59) seconds = 59;

    // Minutes only go negative once timeLeft drops below zero. The balance is saved as 0.00 and
    // the player goes back to the login scene.
    if (minutes < 0)
    {
      stop = true;
      minutes = 0;
      seconds = 0;
      StopTimerForVideoCall();
      SceneManager.LoadScene("LoginScene");
    }

    // isPopUpShown makes the panel open only once, until Start or AssignUpdatedTimer clears it.
    if(!isPopUpShown && minutes < 5)
    {
      isPopUpShown = true;
      timerInAppPanel.SetActive(true);
    }
  }

  IEnumerator updateCoroutine()
  {
    while (!stop)
    {
      // Builds the "M.SS" text that later calls parse as a float, for example "4.30".
      timerData = string.Format("{0:0}.{1:00}", minutes, seconds);

      timeText.text = "Time left for Video Calling: "+timerData;

      yield return new WaitForSeconds(0.00001f);
    }
  }

  public void StartTimerForVideoCall()
  {
    stop = false;
    StartCoroutine(updateCoroutine());
  }

  public void StopTimerForVideoCall()
  {
    // The text is parsed with the invariant culture because it always uses '.' as the separator.
    float timer = float.Parse(timerData, CultureInfo.InvariantCulture);

    stop = true;

    LoginScreenScript.userDetails.timerForVideoCall = timer;
    string link = "http://casino-server.example/casino-game/ws/time-spin-before-update.php?player_id=" + LoginScreenScript.userDetails.id + "&spin_before_time=" + LoginScreenScript.userDetails.timerForVideoCall;

    StartCoroutine(WebServiceController.instance.WaitToCheckTimerForVideoCall(link));

    StopCoroutine(updateCoroutine());
  }

  public void UpdateWebserverTimer()
  {
    float timer = float.Parse(timerData, CultureInfo.InvariantCulture);

    LoginScreenScript.userDetails.timerForVideoCall = timer;
    Debug.Log("=-====== " + timer);
    string link = "http://casino-server.example/casino-game/ws/time-spin-before-update.php?player_id=" + LoginScreenScript.userDetails.id + "&spin_before_time=" + LoginScreenScript.userDetails.timerForVideoCall;

    StartCoroutine(WebServiceController.instance.WaitToCheckTimerForVideoCall(link));
  }

  void OnApplicationPause(bool pauseStatus)
  {
    // Pausing saves and uploads the remaining time, and resuming starts the countdown again.
    if (pauseStatus)
    {
      StopTimerForVideoCall();
    }
    else
    {
      StartTimerForVideoCall();
    }
  }

  public int GetSeconds(float timer)
  {
    float min = Mathf.Floor(timer);
    // The two digits after the point are the seconds: 4.30 gives 30.
    int sec = (int)((timer - min) * 100);
    print("sec"+sec);
    return sec;
  }
  
  public int GetMinutes(float timer)
  {
    return (int)Mathf.Floor(timer);
  }

  public void AssignTimerData(int min, int sec)
  {
    timeLeft = min * 60 + sec;
  }

  /// <summary>
  /// This replaces timeLeft rather than adding to it. Index 0 sets 60 minutes, which is 3600
  /// seconds.
  /// </summary>
  public void PurchaseVideoCallHours(int index)
  {
    AssignTimerData(timeForInApp[index], 0);
  }

  public void Add1Hour()
  {
    PurchaseVideoCallHours(0);
  }

  public void Add2Hour()
  {
    PurchaseVideoCallHours(1);
  }
  public void Add5Hour()
  {
    PurchaseVideoCallHours(2);
  }
  public void Add10Hour()
  {
    PurchaseVideoCallHours(3);
  }

  public void Add24Hour()
  {
    PurchaseVideoCallHours(4);
  }

  private void OnDisable()
  {
    Debug.Log("PrintOnDisable: script was disabled");
    timeText.gameObject.SetActive(false);
  }

  private void OnEnable()
  {
    Debug.Log("PrintOnEnable: script was enabled");

    timeText.gameObject.SetActive(true);
  }

  public void OpenTimerInAppPanel()
  {
    timerInAppPanel.SetActive(true);
    StopTimerForVideoCall();
  }

  /// <summary>
  /// Reloads the countdown from the stored balance and lets the low-time panel appear again.
  /// </summary>
  public void AssignUpdatedTimer()
  {
    AssignTimerData(GetMinutes(LoginScreenScript.userDetails.timerForVideoCall), GetSeconds(LoginScreenScript.userDetails.timerForVideoCall));
    isPopUpShown = false;
  }
}
