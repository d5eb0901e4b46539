/*
 * SetValue jumps both fills at once. The Value setter clamps to 0..1 and starts a two-stage
 * animation in Update: the main fill eases to the value first, then the aux fill follows. Both
 * stages share the velocity and the smoothing timer, which are reset between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class NiceFillBar : MonoBehaviour
{

    public Image main_fill;
    public Image aux_fill;
    public float animation_speed;
    float value;
    bool animating;
    bool main_fill_animated;
    float smooth_duration;
    float current_animation_speed;

    public void SetValue(float val)
    {
        value = val;
        main_fill.fillAmount = val;
        aux_fill.fillAmount = val;
        animating = false;
    }

    public float Value
    {
        get { return value; }
        set
        {
            this.value = Mathf.Clamp(value, 0f, 1f);
            animating = true;
            current_animation_speed = animation_speed;
            smooth_duration = 0f;
            main_fill_animated = false;
        }
    }

    private void Update()
    {
        if (!animating)
            return;

        if (main_fill_animated)
        {
            smooth_duration += Time.deltaTime;
            // The smooth time is smooth_duration, which grows from zero every frame, so the
            // approach is quick at first and then slows. animation_speed seeds the velocity and
            // caps the speed.
            aux_fill.fillAmount = Mathf.SmoothDamp(aux_fill.fillAmount, value, ref current_animation_speed, smooth_duration, animation_speed);
            if (Mathf.Abs(aux_fill.fillAmount - value) < 0.02f)
            {
                aux_fill.fillAmount = value;
                animating = false;
                main_fill_animated = false;
            }
        }
        else
        {
            smooth_duration += Time.deltaTime;
            main_fill.fillAmount = Mathf.SmoothDamp(main_fill.fillAmount, value, ref current_animation_speed, smooth_duration, animation_speed);
            // Within 0.02 the fill snaps, so aiming at 0.5 from 0.49 sets 0.5 and hands over to
            // the aux stage.
            if (Mathf.Abs(main_fill.fillAmount - value) < 0.02f)
            {
                main_fill.fillAmount = value;
                main_fill_animated = true;
                smooth_duration = 0f;
                current_animation_speed = animation_speed;
            }
        }
    }
}
