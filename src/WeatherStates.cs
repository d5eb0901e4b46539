/// <summary>
/// WeatherController picks a random state from Cloudy up to, not including, Undefined, so the
/// order matters.
/// </summary>
public enum WeatherStates
{
    Sunny,
    Cloudy,
    Foggy,
    LowRain,
    Storm,
    SandStorm,
    Undefined
}
