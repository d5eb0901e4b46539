/*
 * Scales this object's renderer so that it covers the whole main camera view, centred on the
 * origin, on start and from the context menu.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundScaler : MonoBehaviour
{
	bool started;

	void Start()
	{
		Fill();
	}

	[ContextMenu("Fill")]
	public void Fill()
	{
		Camera cam = Camera.main;
		// Scale and position are reset first so the bounds measure the unscaled sprite. Height is
		// matched, and width is stretched only if the sprite is still too narrow.
		transform.localScale = Vector3.one;
		transform.position = Vector3.zero;


		Vector2 obj_scale = GetComponent<Renderer>().bounds.size;

		float cameraRatio = (float)cam.pixelWidth / (float)cam.pixelHeight;
		float cameraSize = cam.orthographicSize * 2f;
		Vector2 cameraWorldSize = new Vector2(cameraRatio * cameraSize, cameraSize);

		Vector2 scaleDeltas = new Vector2(cameraWorldSize.y / obj_scale.y, cameraWorldSize.y / obj_scale.y);

		if(obj_scale.x * scaleDeltas.x < cameraWorldSize.x)
			scaleDeltas.x = cameraWorldSize.x / obj_scale.x;

		transform.localScale = new Vector3(scaleDeltas.x, scaleDeltas.y, 1f);
	}
}
