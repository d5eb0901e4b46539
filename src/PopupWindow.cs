using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class PopupWindow : MonoBehaviour 
{
    public Image shadow;
    public Transform window;

    public void Show()
    {
        shadow.color = new Color(0,0,0,0);
        // A hide still running is killed, so its end does not deactivate the popup.
        shadow.DOKill();
        window.DOKill();
        // Multiplying by zero collapses the window, so it grows from nothing.
        window.localScale *= 0;
        gameObject.SetActive(true);

        // SetUpdate(true) makes these tweens ignore the time scale, so the popup also animates
        // while the game is paused.
        shadow.DOFade(0.5f, 0.5f).SetUpdate(true);
        window.DOScale(Vector3.one, 0.5f).SetUpdate(true);
    }

    public void Hide()
    {
        shadow.DOFade(0, 0.5f).SetUpdate(true);
        window.DOScale(Vector3.zero, 0.5f).SetUpdate(true).OnComplete(() => gameObject.SetActive(false));
    }
}
