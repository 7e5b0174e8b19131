/*
 * Inactivity timeout for player input. TrackTime sets absolute deadlines from Time.time, and
 * Update pushes them back whenever the controller reports movement or a game action. When the
 * warning deadline passes, Update raises TIME_OUT_WARNING and re-arms it; when the timeout
 * deadline passes, it raises TIME_OUT once and stops tracking. StopTimers stops tracking without
 * marking a timeout.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    // How long ago was the user last interacting with pinsetter before we issue a timeout warning
    float timer;

    /// <summary>
    /// Absolute time of the next warning, compared against Time.time just as timer is.
    /// </summary>
    float warningTimer;

    bool isTrackingTime;
    bool isTimeOut;

    float timeOutSeconds;
    /// <summary>
    /// -1 means no warning.
    /// </summary>
    float timeOutWarningSeconds;

    VirtualIOController controller;
    
    // Use this for initialization
    void Start()
    {
        InputManager mgr = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = mgr.GetController();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (isTrackingTime)
        {
            if (controller.InputDeltaVector.magnitude > 0f || controller.GetGameAction() != (int)VirtualIOController.GameActions.NO_ACTION)
            {
                timer = Time.time + timeOutSeconds;
                warningTimer = Time.time + timeOutWarningSeconds;
            }

            // Warnings repeat every timeOutWarningSeconds of idleness. With TrackTime(30, 20), a
            // warning fires at 20 s idle and the next would be due at 40 s, but TIME_OUT at 30 s
            // ends tracking first.
            if (timeOutWarningSeconds != -1f && Time.time >= warningTimer)
            {
                warningTimer = Time.time + timeOutWarningSeconds;
                EventManager.TriggerEvent(EventManager.EventID.TIME_OUT_WARNING);
            }

            if (Time.time > timer)
            {
                EventManager.TriggerEvent(EventManager.EventID.TIME_OUT);

                isTrackingTime = false;
                isTimeOut = true;
            }
        }
    }

    public void TrackTime(float secondsToTimeOut, float secondsToTimeOutWarning = -1f)
    {
        timeOutWarningSeconds = -1f;

        timeOutSeconds = secondsToTimeOut;
        // A warning that is not shorter than the timeout is dropped; TrackTime(10, 15) gives no
        // warning.
        if (secondsToTimeOutWarning != -1f && secondsToTimeOutWarning < secondsToTimeOut)
        {
            timeOutWarningSeconds = secondsToTimeOutWarning;
            warningTimer = Time.time + timeOutWarningSeconds;
        }

        // The controller is also fetched here in case TrackTime runs before this object's Start.
        if (controller == null)
        {
            InputManager mgr = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
            controller = mgr.GetController();
        }

        controller.Clear();

        timer = Time.time + this.timeOutSeconds;

        isTimeOut = false;
        isTrackingTime = true;
    }

    public void StopTimers()
    {
        // isTimeOut keeps its last value, so IsTimeOut still reports a timeout that has already
        // fired.
        timer = 0f;
        warningTimer = 0f;
        isTrackingTime = false;
    }

    public bool IsTimeOut()
    {
        return isTimeOut;
    }
}
