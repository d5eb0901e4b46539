// Stand-in for UnityEngine.UI's ScrollRect: a scroll view (the scripts only switch it on and off).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
    }
}
