/*
 * Turns each new touch, and a test timer, into a click broadcast to the ClickInputReceivers found
 * at Start. Receivers created after Start are not in the cached array and get no clicks.
 */
using UnityEngine;

public class ClickInput : MonoBehaviour
{
    public float testAutoClickInterval = 0.0f;   // TEST : auto click action by time interval (sec)
    float testAutoClickIntervalLeft;

    ClickInputReceiver[] receivers;

	void Start ()
	{
        receivers = FindObjectsOfType<ClickInputReceiver>();
	}
	
	void Update ()
	{
        InputTouch();
        UpdateTestAutoClick();
	}

    bool InputTouch()
    {
        Touch[] touches = Input.touches;
        if (touches.Length > 0)
        {
            for(int i = 0; i < Input.touchCount; ++i)
            {
                Touch curTouch = touches[i];
                // Only the Began phase counts, so a held finger clicks once, while several fingers
                // landing in one frame each click.
                if (curTouch.phase == TouchPhase.Began)
                    ClickEvent();
            }
        }
        return true;
    }

    bool InputMouse()
    {
        if (Input.GetMouseButtonDown(0))
            ClickEvent();
        return true;
    }

    // TEST : Call ClickInput Event by time interval (sec)
    void UpdateTestAutoClick()
    {
        // An interval of zero or less turns the test clicker off. The remaining time starts at 0,
        // so the first auto click fires on the first frame.
        if (testAutoClickInterval > 0)
        {
            testAutoClickIntervalLeft -= Time.deltaTime;
            if (testAutoClickIntervalLeft < 0)
            {
                testAutoClickIntervalLeft = testAutoClickInterval;
                ClickEvent();
            }
        }
    }

    void ClickEvent()
    {
        foreach (ClickInputReceiver rec in receivers)
            rec.ClickEvent();
    }
}
