/*
 * A UI button that points toward a world object. Init must run first to cache the cameras and
 * components, and Set or Show picks the target. Each frame, Update turns the button toward the
 * target's screen position and keeps the icon upright, and it hides the button once the target is
 * gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateInterractionButton : MonoBehaviour
{
    public Image icon;
    Transform io_trans;
    Camera ui_camera;
    Camera main_camera;
    RectTransform icon_trans;
    RectTransform rect_trans;
    Button button;
    Vector3 tmp_vector3 = Vector3.zero;
    Vector3 zero_vect = Vector3.zero;

    public void Init(Camera ui_camera, Camera main_camera) 
    {
        this.ui_camera = ui_camera;
        this.main_camera = main_camera;

        icon_trans = icon.transform as RectTransform;
        rect_trans = transform as RectTransform;
        button = GetComponent<Button>();
    }

    public void Set(Transform io_trans)
    {
        this.io_trans = io_trans;
    }

    void Update()
    {
        if (this.io_trans == null || this.io_trans.Equals(null))
        {
            Hide();
            return;
        }

        // Both points are converted to screen pixels, the button through the UI camera and the
        // target through the main camera, so they compare directly.
        Vector2 pos1 = RectTransformUtility.WorldToScreenPoint(ui_camera, this.transform.position);
        Vector2 pos2 = main_camera.WorldToScreenPoint(this.io_trans.position);
        Vector2 dir  = pos2 - pos1;

        // A direction of (1, 0) gives 90 degrees and (0, 1) gives 180; only z of the reused vector
        // changes.
        tmp_vector3.z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;
        transform.eulerAngles = tmp_vector3;
        // Zeroing the icon's world rotation undoes the parent's spin.
        icon_trans.eulerAngles = zero_vect;
    }

    public RectTransform RectTrans { get { return rect_trans; } }
    public Button ButtonScript { get { return button; } }

    public void Show(Transform io_trans)
    {
        this.Set(io_trans);
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
