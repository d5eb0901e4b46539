using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Modal window that fades in a half-transparent backdrop and scales its window from zero, running
/// on unscaled time so it works while the game is paused.
/// </summary>
public class SpecialMenu : MonoBehaviour {

    public Action AfterShowAction;

    public AudioSource music;
    private bool _shown = false;

    public bool Shown
    {
        get
        {
            return _shown;
        }
    }

    [SerializeField]
    private Image back;

    [SerializeField]
    private Transform window;

    public float time_to_show = 0.5f;

    private Color transpanent = new Color(0f, 0f, 0f, 0f);

    public void Show()
    {
        // A second Show while already shown is ignored, so AfterShowAction fires once per opening.
        if (_shown)
            return;

        back.color = transpanent;
        window.localScale = Vector3.zero;

        gameObject.SetActive(true);

        
        if (music != null)
        {
            music.DOKill();
            music.Play();
            music.DOFade(1f, time_to_show).SetUpdate(true);
        }

        // Kill running tweens first so a Hide still in progress cannot finish afterwards and
        // deactivate the menu (or stop its music).
        back.DOKill();
        window.DOKill();

        // SetUpdate(true) makes the tween ignore Time.timeScale, which Show in SpecialUIController
        // sets to zero.
        back.DOFade(0.5f, time_to_show).SetUpdate(true);
        window.DOScale(1f, time_to_show).SetUpdate(true).OnComplete(() =>
        {
            if (AfterShowAction != null)
                AfterShowAction();
        });

        _shown = true;
    }

    public void Hide()
    {
        _shown = false;
        // Likewise an opening still in progress stops here, and its AfterShowAction with it.
        back.DOKill();
        window.DOKill();
        if (music != null)
            music.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(() => {
                music.Stop();
            });

        window.DOScale(0f, time_to_show).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        back.DOFade(0, time_to_show).SetUpdate(true);
    }
}
