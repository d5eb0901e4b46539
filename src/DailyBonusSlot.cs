/*
 * Drives one daily bonus chest. Start loops a 1.25x yoyo pulse; Open stops it, shows the opened
 * sprite, disables the button and raises OnOpen; Close restores the closed look and restarts the
 * pulse. SetADS swaps the free marker for the ad marker while the chest is still closed.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DailyBonusSlot : MonoBehaviour
{
    public Sprite opened_chest_sprite;
    public Sprite closed_chest_sprite;
    public Transform chest;
    public Image chest_image;
    public GameObject open_free;
    public GameObject open_ads;
    public GameObject highlight;
    public Button button;
    bool opened;
    public event Action<DailyBonusSlot> OnOpen;

    private void Start()
    {
        chest.DOScale(1.25f, 1).SetLoops(-1, LoopType.Yoyo);
    }
    public void Open()
    {
        // Kills the tween without completing it, so the scale is reset by hand on the next line.
        chest.DOKill(false);
        chest.localScale = Vector2.one;
        chest_image.sprite = opened_chest_sprite;
        opened = true;
        button.interactable = false;
        highlight.SetActive(false);
        // Raised after the opened state is set, so a handler can call Close to undo it.
        if (OnOpen != null)
            OnOpen(this);
    }

    /// <summary>
    /// Undoes Open when the ad that pays for the chest was not watched, so it can be opened later.
    /// </summary>
    public void Close()
    {
        opened = false;
        button.interactable = true;
        chest_image.sprite = closed_chest_sprite;
        highlight.SetActive(true);
        Start();
    }

    public void SetADS()
    {
        open_free.SetActive(false);
        // An opened chest shows neither marker.
        open_ads.SetActive(!opened);
    }
}
