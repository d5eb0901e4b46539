/*
 * Drives the full-screen overlay: it plays Animator states, turns animation events into one-shot
 * callbacks, fades a damage flash and shakes the camera. AnimationEnd and Action1 clear their
 * callbacks after running them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OverlayController : MonoBehaviour
{
    public Camera main_camera;
    public Animator anim;
    public Action AnimationEndAction;
    public Action AnimationAction1;
    public Image damage_popup;
    public Image low_hp_overlay;

    private Color transp = new Color(1,1,1,0);
    private Color white = Color.white;
    public void Play(string action)
    {
        anim.Play(action);
    }

    public void Damage()
    {
        // The coroutine is started by name so it can be stopped by name. A new hit restarts the
        // fade from fully opaque.
        StopCoroutine("crt_Damage");
        damage_popup.gameObject.SetActive(true);
        damage_popup.color = white;
        StartCoroutine("crt_Damage");
    }

    IEnumerator crt_Damage()
    {
        float max_time = .5f;
        float timer = max_time;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // Alpha falls linearly from 1 to 0 over half a second.
            damage_popup.color = Color.Lerp(transp, white, timer/max_time);
            yield return null;
        }
        damage_popup.gameObject.SetActive(false);
    }

    public void AnimationEnd()
    {
        if (AnimationEndAction != null)
            AnimationEndAction();
        AnimationEndAction = null;
    }

    public void Action1()
    {
        if (AnimationAction1 != null)
            AnimationAction1();
        AnimationAction1 = null;
    }

    public void ShakeCamera(float strength, float time)
    {
        StartCoroutine(crt_ShakeCamera(strength, time));
    }

    IEnumerator crt_ShakeCamera(float strength, float time)
    {
        float str = strength;
        float timer = time;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            main_camera.transform.position = CameraZoom.RecomendedPosition + UnityEngine.Random.insideUnitSphere*str;
            // The offset shrinks linearly: strength 1 over 2 seconds gives 0.75 with 1.5 seconds
            // left. The camera then returns to CameraZoom.RecomendedPosition.
            str = strength * (timer/time);
            yield return null;
        }
        main_camera.transform.position = CameraZoom.RecomendedPosition;
    }
}
