using UnityEngine;
using DG.Tweening;

public class SimpleHideShowAnimation : MonoBehaviour
{
    public float show_time = 0.5f;

    public void Show()
    {
        gameObject.SetActive(true);
        // The scale is forced to zero first so the tween always starts from nothing, and a hide
        // still running is killed so its end does not deactivate the object.
        transform.DOKill();
        transform.localScale = Vector3.zero;

        transform.DOScale(1, show_time);
    }

    public void Hide()
    {
        transform.localScale = Vector3.one;

        // The object is deactivated only after the shrink finishes, so the animation stays
        // visible.
        transform.DOScale(0, show_time).OnComplete(() => gameObject.SetActive(false));
    }
}
