// Stand-in for UnityEngine.UI's Graphic: the base of Text and Image (color, raycastTarget).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }
}
