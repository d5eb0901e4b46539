/*
 * Fits a row of background sprites to the camera height and lays them end to end, then lets a
 * mouse drag pan this object sideways within the span they cover. FixedUpdate decides when a press
 * has become a drag, and LateUpdate moves the object while that flag is set, clamped to borders
 * that Init computes and SetNewMaxBorder can narrow.
 */
using UnityEngine;

public class BackScript : MonoBehaviour
{
    public float speed = 0.05f;
    public SpriteRenderer[] backs;
    Transform trans;
    Camera cam;
    float camW;

    float xBorderMin, xBorderMax;
	Vector3 minBorder, maxBorder;

	int count = 0;

    bool isMove = false;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		cam = Camera.main;

		float cameraRatio = (float)cam.pixelWidth / (float)cam.pixelHeight;
		float cameraSize = cam.orthographicSize * 2f;
		Vector2 cameraWorldSize = new Vector2(cameraRatio * cameraSize, cameraSize);

		camW = cameraRatio * cameraSize;
		
		foreach (SpriteRenderer background in backs)
		{
			Vector2 obj_scale = background.bounds.size;
			// Each sprite is scaled to fill the view height and widened only if it still falls
			// short: a 17.78 by 10 view gives a 10 by 10 sprite the scale (1.78, 1).
			Vector2 scaleDeltas = new Vector2(cameraWorldSize.y / obj_scale.y, cameraWorldSize.y / obj_scale.y);

			if (obj_scale.x * scaleDeltas.x < cameraWorldSize.x)
				scaleDeltas.x = cameraWorldSize.x / obj_scale.x;
			background.transform.localScale = new Vector3(scaleDeltas.x, scaleDeltas.y, 1f);
		}

		backs[0].transform.position = Vector3.zero;

		for (int i = 1; i < backs.Length; i++)
		{
			// Each later sprite is positioned at the right edge of the one before it.
			backs[i].transform.position = new Vector3(backs[i - 1].bounds.max.x, 0, 0);
		}
		trans = transform;
		// The view centre stays at least half a view width inside the outer edges of the row.
		xBorderMin = backs[0].bounds.min.x + camW/2;
		minBorder = new Vector3(xBorderMin, 0, -10);
		xBorderMax = backs[backs.Length-1].bounds.max.x - camW / 2;
		maxBorder = new Vector3(xBorderMax, 0, -10);

		trans.position = minBorder;
	}


    public void SetNewMaxBorder(float maxX)
    {
		print(xBorderMin);
		print(camW / 2);
		print(maxX);
        float val = maxX - camW / 2;
        // The max border never goes below the min border, so a row that is too short leaves the
        // view fixed at its left end.
        if (val < xBorderMin)
            val = xBorderMin;

        xBorderMax = val;
		print(val);
		maxBorder = new Vector3(xBorderMax, 0, -10);
    }

	void LateUpdate()
	{
		if (Input.GetMouseButton(0) && isMove)
		{
			float move = -Input.GetAxis("Mouse X") * speed;
			// A move that would cross a border snaps the object onto that border, including z -10,
			// rather than stopping partway.
			if (trans.position.x + move > xBorderMax)
				trans.position = maxBorder;
			else if (trans.position.x + move < xBorderMin)
				trans.position = minBorder;
			else
				trans.Translate(move, 0, 0);
		}

	}

	void FixedUpdate()
	{
		if (Input.GetMouseButton(0))
		{
			if (Input.GetAxis("Mouse X") != 0)
			{
				// A drag begins only after more than five fixed steps with the mouse moving while
				// the button is held, and releasing the button resets the count.
				count++;


				if (count > 5)
					isMove = true;

			}
		}
		else
		{
			count = 0;
			isMove = false;
		}
	}
}
