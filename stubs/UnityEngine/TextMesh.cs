// Stand-in for UnityEngine's TextMesh: a text drawn in the world (Indicator labels).
namespace UnityEngine
{
    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

    public class TextMesh : Component
    {
        public string text = "";
        public TextAnchor anchor;
    }
}
