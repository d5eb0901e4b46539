// Stand-in for UnityEngine.UI's Selectable: the interactable flag shared by Button and Slider.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
