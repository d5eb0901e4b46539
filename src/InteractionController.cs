/*
 * Shows an info card and a row of action buttons over a clicked object. Show wires buttons to the
 * options in order; a click runs the option's action and then shrinks the row. It also animates
 * the row open from a pivot derived from the object's viewport position. Hide stops the animations
 * and hides the card and every button, and the shown flag lets a new Show clear the screen first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InteractionController : MonoBehaviour
{

    public Camera player_camera, UI_camera;

    public IOCard card;

    public RectTransform buttons_parent;

    public RotateInterractionButton[] buttons;

    private bool shown;

    public void Init()
    {
        foreach (RotateInterractionButton b in buttons)
            b.Init(UI_camera, player_camera);
    }

    public void ShowCard(Sprite icon, string name)
    {
        card.Set(icon, name);
        card.Show();
        shown = true;
    }
    public void ShowCard(IDamagable damagable, Sprite icon, string name)
    {
        card.Set(damagable, icon, name);
        card.Show();
        shown = true;
    }

    Coroutine crt_show_buttons;

    public void Show(AdvancedOption[] options, Transform click_obj)
    {
        if (shown)
            Hide();
        List<RotateInterractionButton> list = new List<RotateInterractionButton>();
        // One button is used per option, so options.Length must not exceed buttons.Length.
        for (int i = 0; i < options.Length; i++)
        {
            list.Add(buttons[i]);
            list[i].icon.sprite = options[i].Icon;
            Button.ButtonClickedEvent bce = new Button.ButtonClickedEvent();
            // Copied to a local so each listener keeps its own option's action rather than the
            // loop's last.
            System.Action method = options[i].Method;
            bce.AddListener(() =>
            {
                method();
                HideButtons();
            });

            list[i].ButtonScript.onClick = bce;
        }

        crt_show_buttons = StartCoroutine(ShowButtons(list, click_obj));
        shown = true;
    }

    public void HideButtons()
    {
        // Stopping every coroutine cancels an opening animation that is still scaling the row up.
        StopAllCoroutines();
        StartCoroutine(crt_HideButtons());
    }

    public void Hide()
    {
        StopAllCoroutines();
        card.Hide();

        shown = false;
        for (int i = 0; i < buttons.Length; i++)
            buttons[i].Hide();
    }

    IEnumerator crt_HideButtons()
    {

        float max_time = 0.3f;
        float timer = max_time;
        Vector3 tmp_vect = Vector3.zero;
        RectTransform scaler = buttons_parent;

        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            // Scale falls linearly from 1 to 0 over 0.3 s, and the assignment after the loop
            // covers a last frame that overshoots below zero.
            tmp_vect.x = tmp_vect.y = timer / max_time;
            scaler.localScale = tmp_vect;
            yield return null;
        }

        scaler.localScale = Vector3.zero;
    }

    IEnumerator ShowButtons(List<RotateInterractionButton> buttons, Transform io_trans)
    {
        Vector2 viewportPoint = player_camera.WorldToViewportPoint(io_trans.position);
        float button_width = 80f;
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].Show(io_trans);
        }

        // Width is 80 per button plus one spacing, e.g. 3 buttons with spacing 10 give 250.
        buttons_parent.sizeDelta = new Vector2(buttons.Count * button_width + buttons_parent.GetComponent<HorizontalLayoutGroup>().spacing, buttons_parent.sizeDelta.y);

        buttons_parent.anchorMin = viewportPoint;
        buttons_parent.anchorMax = viewportPoint;

        RectTransform scaler = buttons_parent;
        // The pivot is pushed toward the nearer edge so the row opens toward the centre. For
        // example, x 0.8 becomes 1.2 and is clamped to 1, while x 0.3 becomes 0.15.
        viewportPoint.x = Mathf.Clamp(viewportPoint.x > 0.5f ? viewportPoint.x * 1.5f : viewportPoint.x / 2f, 0f, 1f);
        viewportPoint.y = Mathf.Clamp(viewportPoint.y > 0.5f ? viewportPoint.y * 1.5f : viewportPoint.y / 2f, 0f, 1f);
        scaler.pivot = viewportPoint;

        Vector3 tmp_vect = Vector3.zero;
        scaler.localScale = tmp_vect;
        float timer = 0;
        float max_time = 0.3f;
        while (timer < max_time)
        {
            timer += Time.deltaTime;
            tmp_vect.x = tmp_vect.y = timer / max_time;
            scaler.localScale = tmp_vect;
            yield return null;
        }

        scaler.localScale = Vector3.one;
    }
}
