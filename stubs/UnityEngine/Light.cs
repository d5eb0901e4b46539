// Stand-in for UnityEngine's Light and RenderSettings: values the day cycle and weather set; nothing is drawn.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class RenderSettings
    {
        public static float fogDensity, ambientIntensity = 1f;
        public static Color fogColor = Color.gray;
    }
}
