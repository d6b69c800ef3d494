using UnityEngine;

/// <summary>
/// Measures taps per second: the best so far goes to analytics when beaten, and the averages every
/// avgReportSeconds, counted in real (unscaled) seconds.
/// </summary>
public class TapAnalyzer : MonoBehaviour
{
    public int avgReportSeconds = 10;

    int tapsThisSecond;
    float secondLeft = 1.0f;
    int seconds;
    int validSeconds;
    int totalTaps;
    float maxTps;

    public void Tap()
    {
        tapsThisSecond++;
    }

    void Update()
    {
        secondLeft -= Time.unscaledDeltaTime;
        if (secondLeft > 0.0f)
            return;
        secondLeft += 1.0f;

        seconds++;
        totalTaps += tapsThisSecond;
        if (tapsThisSecond > 0)
        {
            validSeconds++;
        }
        if (tapsThisSecond > maxTps)
        {
            maxTps = tapsThisSecond;
            AnalyticsIntegration.UpdateTps(maxTps);
        }
        tapsThisSecond = 0;

        if (seconds % avgReportSeconds == 0)
        {
            AnalyticsIntegration.UpdateAvgTps((float)totalTaps / seconds, validSeconds > 0 ? (float)totalTaps / validSeconds : 0.0f);
        }
    }
}
