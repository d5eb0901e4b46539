/*
 * Cycles the weather between a long sunny spell and one random other scenario. Init must hand the
 * rain and lightning objects to all six scenarios before any of them runs. End events drive the
 * chain: the sunny end handler starts a random non-sunny state, and that state's end handler
 * starts sunny again. Each handler unsubscribes itself first, so each event has only the current
 * listener. weatherState records the running scenario so the shared handler knows which event to
 * leave.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour {

  public WeatherStates weatherState;

  public MyRainScript Rain;
  public Lighting lighting;

  public BasicWeatherScenario sunnyScenario;
  public BasicWeatherScenario cloudyScenario;
  public BasicWeatherScenario foggyScenario;
  public BasicWeatherScenario lowRainScenario;
  public BasicWeatherScenario stormScenario;
  public BasicWeatherScenario sandstormScenario;

  public void Init() {
    sunnyScenario.Init(Rain, lighting);
    cloudyScenario.Init(Rain, lighting);
    foggyScenario.Init(Rain, lighting);
    lowRainScenario.Init(Rain, lighting);
    stormScenario.Init(Rain, lighting);
    sandstormScenario.Init(Rain, lighting);
  }


  void Start() {
    // Starts only while weatherState still holds the enum's zero value. The first step is a 2 s
    // hard-started sunny spell whose end leads into the normal cycle.
    if (weatherState == default(WeatherStates)) {
      weatherState = WeatherStates.Sunny;
      sunnyScenario.EndScenarioEvent += EndScenarioHandler;
      sunnyScenario.HardStartScenario(2f);
    }
  }

  void EndScenarioHandler() {
    // Uses weatherState to find the event this handler was subscribed to, so weatherState must be
    // set before any subscription.
    switch (weatherState) {
      case WeatherStates.Sunny:
        sunnyScenario.EndScenarioEvent -= EndScenarioHandler;
        break;
      case WeatherStates.Cloudy:
        cloudyScenario.EndScenarioEvent -= EndScenarioHandler;
        break;
      case WeatherStates.Foggy:
        foggyScenario.EndScenarioEvent -= EndScenarioHandler;
        break;
      case WeatherStates.LowRain:
        lowRainScenario.EndScenarioEvent -= EndScenarioHandler;
        break;
      case WeatherStates.Storm:
        stormScenario.EndScenarioEvent -= EndScenarioHandler;
        break;
      case WeatherStates.SandStorm:
        sandstormScenario.EndScenarioEvent -= EndScenarioHandler;
        break;
    }

    StartDefaultScenario();
  }

  void StartScenario(WeatherStates state) {
    // The float Random.Range includes both ends, so each non-sunny timer runs 2 to 4 s after its
    // fade. A state without a case below starts nothing, and no end event follows it.
    float time = Random.Range(2f, 4f);
    switch (state) {
      case WeatherStates.Cloudy:
        weatherState = WeatherStates.Cloudy;
        cloudyScenario.EndScenarioEvent += EndScenarioHandler;
        cloudyScenario.StartScenario(time);
        break;
      case WeatherStates.Foggy:
        weatherState = WeatherStates.Foggy;
        foggyScenario.EndScenarioEvent += EndScenarioHandler;
        foggyScenario.StartScenario(time);
        break;
      case WeatherStates.LowRain:
        weatherState = WeatherStates.LowRain;
        lowRainScenario.EndScenarioEvent += EndScenarioHandler;
        lowRainScenario.StartScenario(time);
        break;
      case WeatherStates.Storm:
        weatherState = WeatherStates.Storm;
        stormScenario.EndScenarioEvent += EndScenarioHandler;
        stormScenario.StartScenario(time);
        break;
      case WeatherStates.SandStorm:
        weatherState = WeatherStates.SandStorm;
        sandstormScenario.EndScenarioEvent += EndScenarioHandler;
        sandstormScenario.StartScenario(time);
        break;
    }
  }

  void StartDefaultScenario() {
    weatherState = WeatherStates.Sunny;
    sunnyScenario.EndScenarioEvent += EndDefaultScenario;
    // The sunny spell lasts 200 to 360 s of timer and fades from whatever fog the last scenario
    // left.
    sunnyScenario.StartScenario(Random.Range(200f, 360f));
  }

  void EndDefaultScenario() {
    sunnyScenario.EndScenarioEvent -= EndDefaultScenario;
    // The integer Random.Range excludes its upper bound, so this picks from Cloudy up to the
    // member just before Undefined. Which states that covers depends on the enum's member order.
    StartScenario((WeatherStates)Random.Range((int)WeatherStates.Cloudy, (int)WeatherStates.Undefined));
  }
}
