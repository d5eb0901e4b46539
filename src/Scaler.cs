/*
 * Stretches this object's renderer to the main camera's full width, full height or both, choosing
 * per axis with FillWidth and FillHeight.
 */
using UnityEngine;

/// <summary>
/// Draws Sprite to camera
/// </summary>
public class Scaler : MonoBehaviour
{
	public bool FillWidth, FillHeight;

	Camera cam;

	bool started;

	void Start()
	{
		// The guard lets Fill call Start to set cam even before Unity has run Start, for example
		// from the context menu.
		if (started)
			return;

		cam = Camera.main;
		started = true;
		Fill();
	}

	[ContextMenu("Fill")]
	public void Fill()
	{
		Start();

		Vector3 s = transform.localScale;
		// Filled axes are reset to scale 1 and position 0 so the bounds measure the unscaled size,
		// while other axes keep their values.
		transform.localScale = new Vector3(FillWidth ? 1 : s.x, FillHeight ? 1 : s.y, s.z);

		Vector3 p = transform.position;
		transform.position = new Vector3(FillWidth ? 0 : p.x, FillHeight ? 0 : p.y, p.z);

		Vector2 obj_scale = GetComponent<Renderer>().bounds.size;

		float cameraRatio = (float)cam.pixelWidth / (float)cam.pixelHeight;
		float cameraSize = cam.orthographicSize * 2;
		Vector2 cameraWorldSize = new Vector2(cameraRatio * cameraSize, cameraSize);

		// A 17.78-wide view and a 4-wide sprite give an x scale of 4.44.
		transform.localScale = new Vector3(FillWidth ? cameraWorldSize.x / obj_scale.x : s.x, FillHeight ? cameraWorldSize.y / obj_scale.y : s.y, s.z);
	}

	public void Fill(bool fillWidth, bool fillHeight)
	{
		FillHeight = fillHeight;
		FillWidth = fillWidth;

		Fill();
	}
}
