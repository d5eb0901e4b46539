// Stand-in for UnityEngine's Canvas: the root of a UI tree, with its render mode and camera.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceCamera }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }
}
