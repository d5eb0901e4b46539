// Stand-in for UnityEngine.UI's Selectable: the interactable flag shared by Button and Slider.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        // Interactable when its own flag is set and no CanvasGroup above it forbids interaction.
        public bool IsInteractable()
        {
            if (!interactable)
                return false;
            foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
                if (!group.interactable)
                    return false;
            return true;
        }
    }
}
