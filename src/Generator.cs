/*
 * Keeps the object resting on ground-layer geometry every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Generator : MonoBehaviour {

    public LayerMask ground;
    public bool attach = true;

    void LateUpdate() {
        if (attach) {
            RaycastHit hit;
            // It first casts down from 40 units above, then casts up from the object itself if
            // that finds nothing. Only y changes.
            if (Physics.Raycast(transform.position + Vector3.up * 40, -transform.up, out hit, Mathf.Infinity, ground) ||
                Physics.Raycast(transform.position, Vector3.up, out hit, Mathf.Infinity, ground))
                transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
        }
    }
}
