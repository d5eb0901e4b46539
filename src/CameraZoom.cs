/*
 * Turns a two-finger pinch into zoom_value, a number from 0 to 1, and every frame places the
 * camera from it. The distance curve gives the height above the target, the offset curve shifts z,
 * and the angle curve sets the pitch. The resulting position is published through the static
 * RecomendedPosition.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
    
    [Range(0,1)]
    public float zoom_value;
    public AnimationCurve distance;
    public AnimationCurve offset, angle;
    public Transform target;
    Vector3 tmp_dist;
    Vector3 tmp_angle;

    bool recording;
    float prev_frame_distance;

    bool starting = true;

    static Vector3 _recomended_position;
    public static Vector3 RecomendedPosition {
        get { return _recomended_position; }
    }

    public float sensetivity = 0.05f;

    void Start() {
        AssignValues();
    }

    void Update() {
        if (Input.touchCount == 2) {
            // The first frame with two touches only records the finger spacing, so the next frame
            // has a baseline to compare against.
            if (!recording) {
                recording = true;
                prev_frame_distance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                return;
            }
            else {
                float this_frame_distance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                // Fingers moving from 500 to 400 pixels apart give (500 - 400) / 2500 = 0.04, so
                // pinching in raises zoom_value and spreading out lowers it.
                float dif = (prev_frame_distance - this_frame_distance)/2500;
                prev_frame_distance = this_frame_distance;
                if (dif != 0)
                    zoom_value = Mathf.Clamp(zoom_value + dif, 0, 1);
            }
        }
        else {
            recording = false;
        }

        AssignValues();
    }

    void AssignValues() {
        tmp_dist = target.position;
        // Height is the target's y plus the curve value, and z gets the offset curve; x follows
        // the target unchanged.
        tmp_dist.y = target.position.y + distance.Evaluate(zoom_value);
        tmp_dist.z += offset.Evaluate(zoom_value);
        transform.position = tmp_dist;

        tmp_angle = transform.eulerAngles;
        // Only the pitch comes from the curve; yaw and roll are kept.
        tmp_angle.x = angle.Evaluate(zoom_value);
        transform.eulerAngles = tmp_angle;

        _recomended_position = transform.position;
    }
}
