/*
 * Places this object against an edge, a corner or the centre of the main orthographic camera's
 * view, then shifts it by Offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignScript : MonoBehaviour
{
	public enum VerticalAlign {Bottom = -1, Mid = 0, Top = 1}
	public enum HorizontalAlign {Left = -1, Mid = 0, Right = 1}

	public VerticalAlign VerticalAnchor;
	public HorizontalAlign HorizontalAnchor;

	public Vector2 Offset;

	[ContextMenu("Replace")]
	public void Replace()
	{
		Camera cam = Camera.main;
		float cameraRatio = (float)cam.pixelWidth / (float)cam.pixelHeight;
		float cameraSize = Camera.main.orthographicSize;
		// orthographicSize is half the view height, so these are half-extents: size 5 at 16:9
		// gives (8.89, 5), and a Right anchor (value 1) lands at camera x + 8.89.
		Vector2 cameraWorldSize = new Vector2(cameraRatio * cameraSize, cameraSize);

		transform.position = new Vector3(cam.transform.position.x + cameraWorldSize.x * (int) HorizontalAnchor,
			cam.transform.position.y + cameraWorldSize.y * (int) VerticalAnchor,
			transform.position.z);

		// Translate defaults to local space, so the offset follows the object's rotation.
		transform.Translate(Offset.x, Offset.y, 0);
	}

	void Start ()
	{
		Replace();
	}
}
