/*
 * Keeps a day clock with ratio_1h_sec real seconds per game hour. Real time accumulates in
 * sys_time_sec, wraps after 24 game hours and is turned into hours and minutes each frame. Init
 * must run before Update, because it creates game_time from StartTime. Above ground, light and
 * ambient intensity follow a 24-hour curve, and OnHourPlayed fires once per ratio_1h_sec of play.
 */
using UnityEngine;
using System;

[Serializable]
public class HourMin
{
    public int h;
    public int m;

    /// <summary>
    /// Wraps a single day only: 25 becomes 1, but 49 becomes 25, and negative values are kept.
    /// </summary>
    public int H
    {
        get
        {
            return h;
        }
        set
        {
            h = value;
            if (h > 23)
            {
                h = h - 24;
            }
        }
    }

    /// <summary>
    /// Carries one hour: 75 gives m 15 and H + 1, while values of 120 or more stay above 59.
    /// </summary>
    public int M
    {
        get
        {
            return m;
        }
        set
        {
            m = value;
            if (M > 59)
            {
                m = m - 60;
                H++;
            }
        }
    }

    /// <summary>
    /// With ratio 60, 750 seconds is 12.5 hours, giving H 12 and M 30.
    /// </summary>
    public HourMin Set(float system_seconds, float ratio)
    {
        float h = system_seconds / ratio;
        this.H = (int)h;
        this.M = (int)Mathf.Round((h - this.H) * 60);
        return this;
    }

    public HourMin Set(int h, int m)
    {
        this.H = h;
        this.M = m;
        return this;
    }

    public HourMin Set(HourMin hm)
    {
        return Set(hm.H, hm.M);
    }

    /// <summary>
    /// Inverse of Set: 12:30 with ratio 60 gives 720 + 30 = 750 seconds.
    /// </summary>
    public float GetSystemTime(float ratio)
    {
        return H * ratio + M * ratio / 60;
    }

    public float GetGameTime()
    {
        return H + M / 60f;
    }
}

public class TimeController : MonoBehaviour
{
    public HourMin StartTime;
    public int xp_per_hour;
    public bool is_underground;

    [Header("Light")]
    public Light light;
    public AnimationCurve lighting_curve_by_24h;
    public float light_curve_multipler;

    private float sys_time_sec;
    private HourMin game_time;
    private float sys_played;
    private float hour_timer;

    [Header("Data")]
    public float ratio_1h_sec = 60;

    public event Action OnHourPlayed;

    public void Init()
    {
        game_time = new HourMin();
        game_time.Set(StartTime);
        sys_time_sec = game_time.GetSystemTime(ratio_1h_sec);
        if (!is_underground)
        {
            light.intensity = lighting_curve_by_24h.Evaluate(game_time.GetGameTime()) * light_curve_multipler;
        }
    }

    void Update()
    {
        sys_time_sec += Time.deltaTime;
        if (sys_time_sec >= SecondsInOneDay)
        {
            sys_time_sec = 0;
        }

        sys_played += Time.deltaTime;
        hour_timer += Time.deltaTime;
        // The timer resets only while a listener exists; without one it keeps growing.
        if (hour_timer > ratio_1h_sec && OnHourPlayed != null)
        {
            hour_timer = 0;
            OnHourPlayed();
        }

        game_time.Set(sys_time_sec, ratio_1h_sec);
        if (!is_underground)
        {
            light.intensity = lighting_curve_by_24h.Evaluate(game_time.GetGameTime()) * light_curve_multipler;
            RenderSettings.ambientIntensity = lighting_curve_by_24h.Evaluate(game_time.GetGameTime()) * light_curve_multipler;
        }
    }

    public float SecondsInOneDay { get { return ratio_1h_sec * 24; } }

    public HourMin GameTime { get { return game_time; } }
    
    /// <summary>
    /// Goes through H and M so that overflow carries: 22:50 plus 1:20 becomes 23:70, then 24:10,
    /// then 00:10. The seconds counter is then resynced.
    /// </summary>
    public void AddTime(int h, int m)
    {
        game_time.Set(game_time.H + h, game_time.M + m);
        sys_time_sec = game_time.GetSystemTime(ratio_1h_sec);
    }
}
