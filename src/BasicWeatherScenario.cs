/*
 * A weather preset that sets global fog, rain intensity and random lightning for a timed span,
 * then raises EndScenarioEvent. Init must pass in the rain and lightning objects before either
 * start method runs. StartScenario fades the fog from the current render settings toward this
 * preset in a coroutine, then calls DefaultStart, which applies the final values and sets
 * IsStarted. HardStartScenario applies them at once. FixedUpdate counts TimeLeft down only while
 * IsStarted is set, so after a fade the timer starts only once the fade is done.
 */
using UnityEngine;
using System.Collections;

public class BasicWeatherScenario : MonoBehaviour {

  public System.Action EndScenarioEvent;
  public float TimeLeft;
  public bool IsStarted;

  public Color SkyColor;
  public Color FogColor;
  public float FogDensity;
  public float RainIntensity;

  public bool WillLighting;
  public float CloudSpeed;

  private MyRainScript Rain;
  private Lighting Lighting;

  public float SpeedTransition;
  private float Transition;

  public void Init(MyRainScript rain, Lighting lighting) {
    Rain = rain;
    Lighting = lighting;
  }

  public virtual void StartScenario(float time) {
    TimeLeft = time;
    Transition = 0;
    StartCoroutine("StartingScenario");
  }

  /// <summary>
  /// Skips the fade, so the preset's fog and rain apply on this call and the countdown begins at
  /// the next fixed step.
  /// </summary>
  public virtual void HardStartScenario(float time) {
    TimeLeft = time;
    DefaultStart();
  }

  public void DefaultStart() {
    RenderSettings.fogDensity = FogDensity;
    RenderSettings.fogColor = FogColor;

    Rain.RainIntensity = RainIntensity;

    if (WillLighting) {
      StartCoroutine("ShowingLighting");
    }

    IsStarted = true;
  }

  public void FixedUpdate() {
    if (IsStarted) {
      // Inside FixedUpdate, Time.deltaTime returns the fixed step, so TimeLeft drops by real
      // seconds.
      TimeLeft -= Time.deltaTime;
      if (TimeLeft <= 0) {
        TimeLeft = 0;
        IsStarted = false;
        EndScenario();
      }
    }
  }

  protected void EndScenario() {
    if (WillLighting) {
      // The name must match the string passed to StartCoroutine in DefaultStart.
      StopCoroutine("ShowingLighting");
    }

    if (EndScenarioEvent != null) {
      EndScenarioEvent();
    }
  }

  protected virtual IEnumerator StartingScenario() {
    Rain.RainIntensity = RainIntensity;

    float start_fog = RenderSettings.fogDensity;
    Color start_color = RenderSettings.fogColor;

    while (true) {
      yield return new WaitForEndOfFrame();
      Transition = Mathf.MoveTowards(Transition, 1, Time.deltaTime * SpeedTransition);
      // The step is the full distance times Transition, so this equals a lerp: start 0.01, target
      // 0.05 and Transition 0.5 give a move of 0.02, which is 0.03.
      RenderSettings.fogDensity = Mathf.MoveTowards(start_fog, FogDensity, Mathf.Abs((FogDensity - start_fog) * Transition));
      RenderSettings.fogColor = Color.Lerp(start_color, FogColor, Transition);
      // A tolerance is used because MoveTowards stops exactly at 1. With SpeedTransition at zero,
      // Transition stays at 0 and this loop keeps running.
      if (Aux.Approximately(Transition, 1, 0.001f)) {
        DefaultStart();
        break;
      }
    }
  }

  private IEnumerator ShowingLighting() {
    while (true) {
      // The wait is drawn again before each flash, so flashes come 0 to 2 seconds apart until
      // EndScenario stops the loop.
      yield return new WaitForSeconds(Random.Range(0f, 2f));
      Lighting.ShowLighting();
    }
  }

}
